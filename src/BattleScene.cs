/*
 * Runs a turn-based card battle as a stage machine driven by a timed queue of acts. OnStageChanged
 * sets state and, for each start stage, queues a wait act. Update counts down the head of
 * actionList, runs it through BeginAction and removes it. Once the queue is empty, Update calls
 * FinishStage, which moves the stage to its matching end stage. End stages chain straight into the
 * next start stage, so each round walks the unit slots with the hero in slot 0 first. Unit deaths
 * set BattleEnd, which blocks every stage except the two battle-end ones.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BattleScene : BaseScene {

	public GameObject unitRoot;
	public  GameObject fightTextRoot;
	public UnityEngine.UI.Image ground_img;
	public HeroCardControl heroCardControl;
	public GameObject actRoot;
	public GameObject buffInfoRoot;
	public UnityEngine.UI.Text round_text;
	public BattleBanner banner;

	[HideInInspector]
	public int BattleEnd;
	[HideInInspector]
	public eStageType state;
	[HideInInspector]
	public  List<BattleUnit> unitList;
	public UnitControl unitControl;
	[HideInInspector]
	public  List<BattleUnit> targetList;
	[HideInInspector]
	public bool isShow;
	/// <summary>
	/// Enemy positions decoded from the group's poslist; entry i belongs to unit slot i+1, since
	/// InitBattleUnit puts the hero in slot 0.
	/// </summary>
	public List<Vector3> enemyPosList = new List<Vector3>();
	public List<ActModel> actList = new List<ActModel>();
	[HideInInspector]
	public bool isFinishStage;
	/// <summary>
	/// Queue of timed acts consumed head-first by Update; while it holds anything, the current
	/// stage cannot finish.
	/// </summary>
	public List<ActModel> actionList = new List<ActModel>();
	[HideInInspector]
	public  bool isFinishPlayCard;
	[HideInInspector]
	public  bool isTouchEnd;
	[HideInInspector]
	public  int roundCount = 1;
	[HideInInspector]
	public  int actionCount;
	[HideInInspector]
	public List<BuffInfoCell> buffInfoCellList = new List<BuffInfoCell>();
	[HideInInspector]
	public List<ActModel> removeList = new List<ActModel>();

	/// <summary>
	/// Publishes the scene through Game.battleScene before Start runs.
	/// </summary>
	void Awake(){
		
		Game.battleScene = this;
	}

	void Start(){

		BeChangeSceneBegin();

		Game.ShowTopUi(true);

		// Paired with RemoveListener in OnDestroy.
		Game.msgMgr.AddListener (MsgEvent.action_end, Event_ActionEnd);
	}

	void OnDestroy(){
		Game.msgMgr.RemoveListener (MsgEvent.action_end, Event_ActionEnd);
	}

	/// <summary>
	/// Hero pressed end-turn: locks card control and sets the flag that FinishStage polls during
	/// PlayCardStart.
	/// </summary>
	public void Event_ActionEnd(System.EventArgs theArgs){
		heroCardControl.unControl = true;
		isTouchEnd = true;
	}

	public override void BeChangeSceneBegin(){
		base.BeChangeSceneBegin ();
		roundCount = 1;

		InitBackGround();
		Game.map.GetBattleRoomData();

		InitBattleUnit();


		// A room already won (isFinishRoom != 0) skips the fight and reopens the award list
		// instead of dealing cards.
		if (Game.heroData.isFinishRoom == 0) {
			Game.topUi.HideLeaveBt();
			heroCardControl.Init();
		}else{
			Game.layerRoot.OpenLayer(eLayerTag.AwardListLayer,TypeModel.Create(1));
		}


		// Boss rooms switch to boss music; other rooms restart battle music only if boss music was
		// last playing, so regular battle music is not restarted between fights.
		if (Game.heroData.roomType == (int)eRoomType.boss) {
			Game.musicMgr.isBossMusic = true;
			Game.musicMgr.PlayMusic(eMusicType.boss);
		}else{
			if (Game.musicMgr.isBossMusic) {
				Game.musicMgr.isBossMusic = false;
				Game.musicMgr.PlayMusic(eMusicType.battle);
			}
		}
	}


	public override void BeChangeSceneEnd(){
		base.BeChangeSceneEnd ();

		if(Game.heroData.isFinishRoom == 0){
			// Starts the stage machine after the scene transition, only for an unfinished room.
			OnStageChanged (eStageType.BattlePreparesStart);
		}
		
	}

	public override void OnChangeSceneBegin(){
		base.OnChangeSceneBegin ();

		// Equipment is reset when leaving the battle scene.
		Game.player.equipControl.ReSetAllEquip();
	}



	public void InitBackGround(){
		int theSection = Game.heroData.section;
		// Random.Range with ints excludes the top, so index is 1 to 3; section 2 with index 3
		// loads battleGround/bg_23.
		int index = Random.Range(1,4);
		ground_img.sprite = Resources.Load("battleGround/bg_"+theSection+index,typeof(Sprite)) as Sprite;
	}

	public void InitBattleUnit(){

		// A fresh UnitControl each time; the hero is added first, so it occupies slot 0, which
		// ChooseCardToUse and FinishStage rely on.
		unitControl = new UnitControl ();

		GameObject heroPos = unitRoot.transform.FindChild ("heroPos").gameObject;
		HeroUnit heroUnit = HeroUnit.Create (Game.player.heroID);
		heroUnit.gameObject.transform.SetParent (unitRoot.transform);
		heroUnit.transform.position = new Vector3(heroPos.transform.position.x,heroPos.transform.position.y,0f);

		Game.player.heroUnit = heroUnit;
		heroUnit.pos = heroPos.transform.position;
		unitControl.AddUnit (heroUnit);


		if (Game.heroData.isFinishRoom == 0) {
			GameObject enemyPos = unitRoot.transform.FindChild ("enemyPos").gameObject;
			
			TEnemyGroup groupData = null;
			
			List<int> enemyList = new List<int>();
			int theGroupID = Game.map.GetEnemyGroup();
			
			groupData = TableData.TEnemyGroupData[theGroupID];
			
			string[] strList = groupData.enemylist.Split(';');
			for(int i = 0 ; i < strList.Length;i ++){
				// Ids are parsed as float then truncated to int, so a table value written like
				// 20001.0 still reads as 20001.
				int unitID = (int)float.Parse(strList[i]);
				enemyList.Add(unitID);
			}
			
			string[] posStrList = groupData.poslist.Split(';');
			enemyPosList.Clear();
			
			for(int i = 0 ; i < posStrList.Length;i ++){
				int posID = (int)float.Parse(posStrList[i]);
				
				// Each position packs x and y: integer division by 1000 gives x, the remainder
				// gives y, both scaled by 1/100 and y negated. For 150230, x = 150/100f = 1.5 and
				// y = -230/100f = -2.3.
				float x = posID / 1000 /100f ;
				float y = -posID % 1000 /100f;
				
				enemyPosList.Add(new Vector3(x,y,0));
			}
			
			
			// Loops over positions and indexes enemyList by the same i, so enemylist needs at
			// least as many entries as poslist. A zero id adds a null slot, keeping later slot
			// numbers aligned with enemyPosList.
			for(int i = 0; i < enemyPosList.Count; i ++){
				if(enemyList[i] != 0){
					float x = enemyPosList[i].x;
					EnemyUnit enemyUnit = EnemyUnit.Create(enemyList[i]);
					
					enemyUnit.gameObject.transform.SetParent (unitRoot.transform);
					enemyUnit.pos = enemyPosList[i];
					unitControl.AddUnit (enemyUnit);
					
					enemyUnit.transform.position = enemyPosList[i];
				}else{
					unitControl.AddUnit (null);
				}
				
			}
		}
	}


	public void OnStageChanged(eStageType type){

		// Once BattleEnd is set, every stage except the two battle-end ones is ignored, which
		// halts the round loop.
		if(BattleEnd != 0 && type != eStageType.battleEndStart && type != eStageType.battleEndFinish)
			return;

		// Nested calls below overwrite state, so after a chained transition it holds the last
		// stage entered.
		state = type;
		//本阶段所属的单位（行动结束时actionCount会先轮到下一个单位）
		int actionIndex = actionCount;

		switch (type) {
		case eStageType.BattlePreparesStart:
			isFinishStage = false;

			// Start stages queue a wait act; when Update has drained the queue, FinishStage moves
			// on to the matching end stage.
			AddAct(ActModel.CreateWaitModel(0.5f));
			break;
		case eStageType.BattlePreparesEnd:
			OnStageChanged(eStageType.battleBeginStart);
			break;
		case eStageType.battleBeginStart:
			roundCount = 1;
			

			ShowBeginBanner();

			heroCardControl.MoveIn();

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0.5f));

			break;
		case eStageType.battleBeginFinish:
			OnStageChanged(eStageType.RoundBeginStart);
			break;
		case eStageType.battleEndStart:
			targetList.Clear();

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0.5f));
			break;
		case eStageType.battleEndFinish:
			// A loss opens the lose end screen. A win marks the room finished, then opens the
			// award list, or for a boss when section equals totalSection+1, the win end screen.
			if(BattleEnd < 0){
				Game.musicMgr.PlaySound("ui_click");
				Game.layerRoot.OpenLayer(eLayerTag.EndLayer,TypeModel.Create((int)eEndLayerType.lose));
			}else if(BattleEnd > 0){
				Game.musicMgr.PlaySound("ui_click");
				Game.map.FinishRoom();
				if(Game.heroData.roomType == (int)eRoomType.enemy){
					Game.layerRoot.OpenLayer(eLayerTag.AwardListLayer,null);
				}else if(Game.heroData.roomType == (int)eRoomType.elite){
					Game.layerRoot.OpenLayer(eLayerTag.AwardListLayer,null);
				}else if(Game.heroData.roomType == (int)eRoomType.boss){
					Game.musicMgr.StopMusic();
					if(Game.heroData.section == ConfigData.totalSection+1){
						Game.layerRoot.OpenLayer(eLayerTag.EndLayer,TypeModel.Create((int)eEndLayerType.win));
					}else{
						Game.layerRoot.OpenLayer(eLayerTag.AwardListLayer,null);
					}
				}
			}		
			break;
		case eStageType.RoundBeginStart:
			actionCount = 0;

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0.5f));
			break;
		case eStageType.RoundBeginFinish:
			OnStageChanged(eStageType.ActionBeginStart);
			break;
		case eStageType.RoundEndStart:
			isShow = false;

			actionCount = 0;

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0.3f));
			break;
		case eStageType.RoundEndFinish:

			// The round number selects the tutorial pages in ActionBeginFinish.
			roundCount ++;

			OnStageChanged(eStageType.RoundBeginStart);
			break;
		case eStageType.ActionBeginStart:
			ShowRoundBanner();

			isTouchEnd = false;

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0.1f));
			break;
		case eStageType.ActionBeginFinish:
			// Only at the hero's turn (slot 0): end-turn is enabled. In section 1 at map level 2,
			// a tutorial page opens on rounds 1 to 3 until teach step 1 is recorded.
			if(actionCount == 0){
				Game.msgMgr.SendMsg(MsgEvent.can_end_action);

				if(Game.heroData.section == 1 && Game.map.GetLevel()-1 == 1 && !Game.optionData.CheckTeach(1)){
					if(roundCount == 1){
						Game.layerRoot.OpenLayer(eLayerTag.TeachLayer,ValueModel.Create(101));
					}else if(roundCount == 2){
						Game.layerRoot.OpenLayer(eLayerTag.TeachLayer,ValueModel.Create(103));
					}else if(roundCount == 3){
						Game.layerRoot.OpenLayer(eLayerTag.TeachLayer,ValueModel.Create(105));
					}
				}
			}

			OnStageChanged(eStageType.PlayCardStart);
			break;		
		// No act is queued here, so the empty queue makes Update call FinishStage every frame,
		// polling for the turn to end.
		case eStageType.PlayCardStart:
			break;
		case eStageType.PlayCardEnd:
			OnStageChanged(eStageType.ActionEndStart);
			break;
		case eStageType.ActionEndStart:

			isFinishStage = false;

			AddAct(ActModel.CreateWaitModel(0f));
			break;
		case eStageType.ActionEndFinish:
			// Skips null and sleeping slots. With slots [hero, null, sleeping enemy, enemy],
			// finishing the hero moves 1, 2, then stops at 3; running past the list ends the
			// round.
			actionCount ++;

			unitList = unitControl.GetUnitList();
			if(actionCount < unitList.Count){
				for(int i=actionCount;i < unitList.Count;i ++){
					if(!unitList[i] || unitList[i].isSleep){
						actionCount ++;
						continue;
					}
					break;
				}

				if(actionCount < unitList.Count){
					OnStageChanged(eStageType.ActionBeginStart);
				}else{
					OnStageChanged(eStageType.RoundEndStart);
				}
			}else{
				OnStageChanged(eStageType.RoundEndStart);
			}
			break;
		}

		// Turn-level stages go only to the unit at actionIndex, the one whose turn the stage
		// belongs to; all other stages go to every unit in the action list. Because chaining
		// recurses inside the switch, a nested stage is dispatched before the stage that triggered
		// it.
		if(type==eStageType.ActionBeginStart 
			|| type==eStageType.ActionBeginFinish 
			|| type==eStageType.ActionEndStart 
			|| type==eStageType.ActionEndFinish 
			|| type==eStageType.PlayCardStart 
			|| type==eStageType.PlayCardEnd ){
			if(unitControl.GetUnit(actionIndex)){
				unitControl.GetUnit(actionIndex).OnStageChanged(type);
			}
		}else{
			unitList = unitControl.GetActionList();

			for(int i=0;i < unitList.Count;i ++){
				unitList[i].OnStageChanged(type);
			}
		}
	}
	
	public void ShowBeginBanner(){
		Game.musicMgr.PlaySound("ui_battleBegin");
		banner.Show(eBannerType.battleBegin);
	}

	/// <summary>
	/// Hero banner at slot 0. The enemy banner shows once per round, when the turn reaches the
	/// first acting enemy's slot.
	/// </summary>
	public void ShowRoundBanner(){
		if(actionCount == 0){
			banner.Show(eBannerType.heroRound);
		}else {
			if(isShow)
				return;

			int theIndex = unitControl.GetFirshActionEnemyIndex();
			if(actionCount == theIndex){
				isShow = true;
				banner.Show(eBannerType.enemyRound);
			}
		}
	}

	/// <summary>
	/// Closes the buff info panel if it belongs to the dying unit and removes the unit. The battle
	/// ends as a loss when the hero dies, or as a win when no enemies are left.
	/// </summary>
	public void OnUnitDie(BattleUnit unit){

		if(buffInfoCellList.Count > 0){
			if(unit == buffInfoCellList[0].ownUnit){
				unit.uiInfo.PointExit(null);
			}
		}

		unitControl.RemoveUnit (unit);
		if(unit.isHero){
			BattleEnd = -1;
			heroCardControl.MoveOut();
			OnStageChanged(eStageType.battleEndStart);
		}else{
			unitList = unitControl.GetEnemyList();
			if(unitList.Count == 0){
				BattleEnd = 1;
				heroCardControl.MoveOut();
				OnStageChanged(eStageType.battleEndStart);
			}
		}
	}

	/// <summary>
	/// Called while a card is dragged: rebuilds targetList and the arrows from the card's position.
	/// At or below y = -2 the card counts as not aimed and all arrows are cleared.
	/// </summary>
	public void ChooseCardToUse(PlayCard theCard){
		targetList.Clear();

		if(theCard.transform.position.y > - 2f){

			switch((eTargetType)theCard.cardModel.tableData.targetType){
			case eTargetType.self:
				targetList.Add(unitControl.GetUnit(0));
				unitControl.GetUnit(0).uiInfo.ControlArrow(true);
				break;
			case eTargetType.other:
				unitList = unitControl.GetActionEnemyList();
				for(int i=0;i < unitList.Count;i ++){
					// With one enemy left, any position right of x = 0 targets it; otherwise the
					// hit test below applies, where a unit is hit when the card's x lies within
					// unit_width/200 of the unit's x.
					if(unitList.Count == 1){
						if(theCard.transform.position.x > 0){
							unitList[i].uiInfo.ControlArrow(true);
							targetList.Add(unitList[i]);
							break;
						}
					}

					unitList[i].uiInfo.ControlArrow(false);
					if(theCard.transform.position.x > unitList[i].transform.position.x - unitList[i].uiInfo.unit_width/200){
						if(theCard.transform.position.x < unitList[i].transform.position.x + unitList[i].uiInfo.unit_width/200){
							unitList[i].uiInfo.ControlArrow(true);
							targetList.Add(unitList[i]);
						}
					}
				}
				break;
			case eTargetType.allOther:
				unitList = unitControl.GetActionEnemyList();
				for(int i=0;i < unitList.Count;i ++){
					unitList[i].uiInfo.ControlArrow(true);
					targetList.Add(unitList[i]);
				}			
				break;
			}



		}else{
			GiveUpChooseCard();
		}
	}

	

	public void GiveUpChooseCard(){
		unitList = unitControl.GetActionList();
		for(int i=0;i < unitList.Count;i ++){
			unitList[i].uiInfo.ControlArrow(false);
		}
	}

	/// <summary>
	/// Fight text and the effects below are placed at the unit's x, raised by unit_height/200 above
	/// its position.
	/// </summary>
	public void CreateFightText(BattleUnit unit, int value, eFightTextType type){
		Vector3 pos = new Vector3 (unit.gameObject.transform.position.x, unit.gameObject.transform.position.y + unit.uiInfo.unit_height / 200, 0);
		FightTextModel theModel = FightTextModel.Create(pos,value,type);
		FightText clone = FightText.Create(theModel);
		clone.transform.SetParent(fightTextRoot.transform);
	}

	public void CreateActAni(string aniName, float delayTime,BattleUnit theUnit){
		GameObject preAni = Instantiate(Resources.Load("actAni/" + aniName)) as GameObject;
		preAni.transform.SetParent(actRoot.transform);
		preAni.transform.localScale = Vector3.one;
		preAni.transform.position = new Vector3(theUnit.gameObject.transform.position.x,theUnit.gameObject.transform.position.y + theUnit.uiInfo.unit_height / 200,preAni.transform.position.z);

		ActAnimation ani = preAni.GetComponent<ActAnimation>();
		ani.AniStart(delayTime);
	}

	public void CreateBuffAni(int buffID,float delayTime,BattleUnit theUnit){
		GameObject preAni = Instantiate(Resources.Load("actAni/buff_ani")) as GameObject;
		preAni.transform.SetParent(actRoot.transform);
		preAni.transform.localScale = Vector3.one;
		preAni.transform.position = new Vector3(theUnit.gameObject.transform.position.x,theUnit.gameObject.transform.position.y + theUnit.uiInfo.unit_height / 200,preAni.transform.position.z);

		BuffAni ani = preAni.GetComponent<BuffAni>();
		ani.AniStart(buffID,delayTime);
	}

	public void CreateHitEffect(BattleUnit theUnit,bool isShield = false){
		GameObject preAni = Instantiate(Resources.Load("actAni/hitEffect")) as GameObject;
		preAni.transform.SetParent(actRoot.transform);
		preAni.transform.localScale = Vector3.one;
		preAni.transform.position = new Vector3(theUnit.gameObject.transform.position.x,theUnit.gameObject.transform.position.y + theUnit.uiInfo.unit_height / 200,preAni.transform.position.z);

		HitEffect ani = preAni.GetComponent<HitEffect>();
		ani.AniBegin(isShield);
	}

	public int GetEnemyUnitNum(){
		unitList = unitControl.GetActionEnemyList();
		return unitList.Count;
	}

	/// <summary>
	/// Spawns an enemy from an act. A nonzero pos uses the same packed x/y encoding as
	/// InitBattleUnit and appends a slot. A zero pos takes an empty slot, and the new unit is
	/// destroyed if GetEnptyIndex reports none.
	/// </summary>
	public void AddUnit(ActModel theModel){
		float x = 0;
		float y = 0;
		int index = -1;

		EnemyUnit enemyUnit = EnemyUnit.Create(theModel.unitID);
		enemyUnit.gameObject.transform.SetParent (unitRoot.transform);

		if(theModel.pos != 0){
			x = theModel.pos / 1000 /100f ;
			y = -theModel.pos % 1000 /100f;
			
			enemyUnit.pos = new Vector3(x,y,0);
			
			unitControl.AddUnit(enemyUnit);
		}else{
			index = unitControl.GetEnptyIndex();
			if(index == -1){
				Destroy(enemyUnit.gameObject);
				return;
			}

			// The slot index is one above its enemyPosList entry because slot 0 is the hero.
			enemyUnit.pos = enemyPosList[index - 1];

			unitControl.SetUnit(index,enemyUnit);
		}
		enemyUnit.transform.position = enemyUnit.pos;

		enemyUnit.GetTalentBuff (false);

		// For the three listed card ids, the spawned unit's hp is set from the act's value and its
		// info refreshed.
		if(theModel.cardModel != null){
			int regenrateID = theModel.cardModel.tableData.id;

			if(regenrateID == 36101  || regenrateID == 36104 || regenrateID == 36105){
				enemyUnit.unitModel.SetHp(theModel.value,theModel.value);
				enemyUnit.uiInfo.UpdateInfo();
			}
		}
	}

	public void RemoveUnit(ActModel theModel){

		theModel.fromUnit.OnRemove();
	}

	public void AwakeUnit(ActModel theModel){
		unitList = unitControl.GetEnemyList();
		for(int i = 0; i < unitList.Count; i ++){
			unitList[i].OnAwake();
		}
	}

	/// <summary>
	/// Priority acts go to index 1, right behind the head act that Update may already be running;
	/// List.Insert(1) needs at least one act in the queue.
	/// </summary>
	public void AddAct(ActModel theModel){
		if(theModel.isPriority){
			actionList.Insert(1,theModel);
		}else{
			actionList.Add(theModel);
		}
	}

	/// <summary>
	/// The hero can act until the battle ends; an enemy also has to be alive with cards in hand.
	/// </summary>
	public bool IsCanAction(BattleUnit unit){
		if(unit.isHero){
			if(BattleEnd != 0){
				return false;
			}
		}else{
			if(BattleEnd != 0){
				return false;
			}
			if(unit.isDie){
				return false;
			}
			if(unit.unitModel.handCardList.Count == 0){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs an act once its trigger delay expires. For effect acts the source's OnActBegin runs
	/// unless it is dead, and targets are filtered to non-null, live, awake units. Then every fit
	/// unit is hit, or a single random one when isRandTarget is set.
	/// </summary>
	public void BeginAction(ActModel actModel){

		switch(actModel.actType){
		case eActType.wait:
			break;
		case eActType.attack:
		case eActType.hurt:
		case eActType.defence:
		case eActType.recover:
		case eActType.buff:
		case eActType.getCard:

			if(!actModel.fromUnit.isDie){
				actModel.fromUnit.OnActBegin(actModel);
			}

			List<BattleUnit> fitUnitList = new List<BattleUnit>();
			for(int i = 0;i < actModel.toUnitList.Count;i ++){
				BattleUnit unit = actModel.toUnitList[i];

				if(unit != null && !unit.isDie && !unit.isSleep)
					fitUnitList.Add(unit);
			}

			
			// The random branch picks once and breaks, so it hits at most one unit; with no fit
			// targets nothing is hit.
			for(int i = 0;i < fitUnitList.Count;i ++){
				BattleUnit unit = null;

				if(actModel.isRandTarget){
					int index = Random.Range(0,fitUnitList.Count);
					unit = fitUnitList[index];
					unit.BeActTarget(actModel);
					break;
				}else{
					unit = fitUnitList[i];
					unit.BeActTarget(actModel);
				}
			
			}
			break;
		case eActType.giveCard:
			if(!Game.player.heroUnit.isDie){
				Game.player.heroUnit.BeActTarget(actModel);
			}
			break;
		case eActType.useCard:
			actModel.fromUnit.OnUseHandCard(actModel.cardModel);
			break;
		case eActType.actEndDropCard:
			Game.player.heroUnit.Pai_ShouPai(actModel);
			break;
		case eActType.addUnit:
			AddUnit(actModel);
			break;
		case eActType.removeUnit:
			RemoveUnit(actModel);
			break;
		case eActType.awakeUnit:
			AwakeUnit(actModel);
			break;
		case eActType.dieUnit:
			actModel.fromUnit.OnDie();
			break;
		}
	}

	/// <summary>
	/// Called by Update on each frame the queue is empty. Each start stage moves to its end stage,
	/// except PlayCardStart, which advances only once the current unit is done.
	/// </summary>
	public void FinishStage(){

		switch(state){
		case eStageType.BattlePreparesStart:
			isFinishStage = true;
			OnStageChanged(eStageType.BattlePreparesEnd);
			break;
		case eStageType.battleBeginStart:
			isFinishStage = true;
			OnStageChanged(eStageType.battleBeginFinish);
			break;
		case eStageType.battleEndStart:
			isFinishStage = true;
			OnStageChanged(eStageType.battleEndFinish);
			break;
		case eStageType.RoundBeginStart:
			isFinishStage = true;
			OnStageChanged(eStageType.RoundBeginFinish);
			break;
		case eStageType.ActionBeginStart:
			isFinishStage = true;
			OnStageChanged(eStageType.ActionBeginFinish);
			break;
		case eStageType.PlayCardStart:
			// The hero's turn ends on the end-turn message; an enemy's turn ends once it is not
			// mid-card and its hand is empty.
			if(actionCount == 0){
				if(isTouchEnd){

					OnStageChanged(eStageType.PlayCardEnd);

				}
			}else{
				unitList = unitControl.GetUnitList();
				if(unitList[actionCount] && 
				   !unitList[actionCount].isUseCard && 
				   (
				    	unitList[actionCount].unitModel.handCardList.Count == 0
				   )
				   ){
					OnStageChanged(eStageType.PlayCardEnd);
				}
			}
			
			break;		
		case eStageType.ActionEndStart:
			isFinishStage = true;
			OnStageChanged(eStageType.ActionEndFinish);
			break;
		case eStageType.RoundEndStart:
			isFinishStage = true;
			OnStageChanged(eStageType.RoundEndFinish);
			break;
		}
	}

	/// <summary>
	/// Only the head act progresses: triggerTime counts down to BeginAction, then finishTime counts
	/// down to its removal, so acts run one after another.
	/// </summary>
	void Update(){
		if(actionList.Count > 0){
			if(!actionList[0].isTrigger){
				actionList[0].triggerTime -= Time.deltaTime;
				if(actionList[0].triggerTime <= 0){
					actionList[0].isTrigger = true;
					BeginAction(actionList[0]);
				}
			}else{
				actionList[0].finishTime -= Time.deltaTime;
				if(actionList[0].finishTime <= 0){
					actionList.RemoveAt(0);
				}
			}
		}else{
			FinishStage();
		}
	}
}
