/*
 * Drives the player's hand of cards in battle: it lays the cards out on a fan, raises the card
 * under the pointer or touch, lets the player drag a card to play it, and animates cards arriving,
 * leaving and being discarded. Update polls input each frame, using the mouse in the macOS editor
 * and the first touch on Android and iOS. It tracks a hovered card in checkCard and a dragged one
 * in chooseCard, and passes a release over a target to UseCard. Each layout change goes through
 * GetTargetPos, which rebuilds posList index-for-index with handCardObjList before SetHandCardPos
 * or UpdateHandCardPos tween each card there. A second mode, opened by OpenSelectCardMode and
 * closed by the "sure" button, lets certain cards pick other hand cards and applies their effect
 * on confirm, while unControl blocks input during some animations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class HeroCardControl : MonoBehaviour
{
	public GameObject selectCardMode;
	public UnityEngine.UI.Image cellGetCard;
	public UnityEngine.UI.Image cellDropCard;
	public UnityEngine.UI.Image cellEnergyBall;
	public UnityEngine.UI.Image cellActionEnd;

	[HideInInspector]
	public HeroUnit heroUnit = null;
	/// <summary>
	/// Hand card views in fan order, left to right; index i is placed at posList[i], and
	/// GetTargetPos also gives it sibling index 100 + i from this order.
	/// </summary>
	[HideInInspector]
	public List<PlayCard>			handCardObjList = new List<PlayCard>();
	/// <summary>
	/// Target for each hand card, rebuilt by GetTargetPos: x and y in units that callers divide by
	/// 100, and the fan angle in z, which callers negate for the Z rotation.
	/// </summary>
	[HideInInspector]
	private List<Vector3>			posList = new List<Vector3>();
	/// <summary>
	/// Card under the pointer, which is raised and enlarged; null when nothing is hovered.
	/// </summary>
	[HideInInspector]
	public PlayCard					checkCard = null;
	/// <summary>
	/// Card currently following the pointer; it is taken from checkCard when a press starts and
	/// cleared on release.
	/// </summary>
	[HideInInspector]
	public PlayCard					chooseCard = null;

	/// <summary>
	/// ChuPai is normal play with dragging; XuanPai is the picking mode opened by
	/// OpenSelectCardMode.
	/// </summary>
	private eCardModeType			modeType = eCardModeType.ChuPai;

	[HideInInspector]
	public CardModel selectUseCardModel = null;

	/// <summary>
	/// Cards picked in XuanPai mode, oldest first; while they are here they are out of both hand
	/// lists.
	/// </summary>
	private List<PlayCard> selectList = new List<PlayCard> ();

	/// <summary>
	/// Upper limit on selectList, set per card family in OpenSelectCardMode.
	/// </summary>
	private int selectNum = 0;

	/// <summary>
	/// While true, Update ignores all input.
	/// </summary>
	public bool unControl = false;

	/// <summary>
	/// Must run before any method that reads heroUnit.
	/// </summary>
	public void Init(){
		heroUnit = Game.player.heroUnit;
		ResetSibling ();
	}

	public void OpenSelectCardMode(CardModel theModel){
		// The confirm button stays disabled until ChooseCard adds the first pick.
		UnityEngine.UI.Button sure_button = selectCardMode.transform.FindChild ("sure_bt").gameObject.GetComponent<UnityEngine.UI.Button> ();
		sure_button.interactable = false;
		
		Game.msgMgr.SendMsg (MsgEvent.action_begin);
		this.modeType = eCardModeType.XuanPai;
		selectList.Clear ();
		this.selectCardMode.SetActive (true);
		this.selectUseCardModel = theModel;
		// Groups card ids by dropping the last digit, e.g. 14037 / 10 * 10 = 14030, so ids 14030
		// to 14039 share a case; any other family leaves selectNum at its previous value.
		switch (theModel.tableData.id / 10 * 10) {
		case 14030:
			selectNum = theModel.getNewParam (0);
			break;
		case 14130:
			selectNum = theModel.getNewParam (0);
			break;
		case 12080:
			selectNum = theModel.getNewParam (1);
			break;
		case 12170:
			selectNum = theModel.getNewParam (1);
			break;
		default:
			break;
		} 
	}
	
	/// <summary>
	/// Only records the hovered card; UpdateHandCardPos then opens a gap around it and lifts it.
	/// </summary>
	public void CheckHandCard(PlayCard theCard){
		Game.musicMgr.PlaySound ("ui_checkCard");
		this.checkCard = theCard;
		UpdateHandCardPos ();
	}

	public void UnCheckHandCard(){
		checkCard = null;
		UpdateHandCardPos ();
	}

	public void OnButtonClick(string tag){
		Game.musicMgr.PlaySound ("ui_click");
		switch (tag) {
		case "getCard":
			// Copies the draw list before Tools.ListRandom, so whatever that call does to the
			// order affects only the copy shown in the card list layer.
			List<CardModel> tempList = new List<CardModel>();
			for(int i=0;i<Game.player.heroUnit.unitModel.getCardList.Count;i++){
				tempList.Add(Game.player.heroUnit.unitModel.getCardList[i]);
			}
			Tools.ListRandom(tempList);
			CardListModel getCardModel = CardListModel.Create(eCardListType.getCardList,tempList);
			Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, getCardModel);
			break;
		case "throwCard":
			CardListModel throwCardModel =  CardListModel.Create(eCardListType.ThrowCardList,Game.player.heroUnit.unitModel.throwCardList);
			Game.layerRoot.OpenLayer(eLayerTag.CardListLayer,throwCardModel);
			break;
		// Leaves XuanPai and applies the effect of selectUseCardModel to the picks; ChooseCard
		// already took them out of the hand lists, so here they are only removed or thrown, with
		// no relayout.
		case "sure":
			Game.msgMgr.SendMsg(MsgEvent.can_end_action);
			modeType = eCardModeType.ChuPai;
			this.selectCardMode.SetActive (false);
			switch (selectUseCardModel.tableData.id / 10 * 10) {
			// Removes the picks and then draws getParam(1) cards; the other families below throw
			// or remove the picks and then change energy or add defence on self.
			case 14030:
				for (int i = 0; i < selectList.Count; i++) {
					heroUnit.RemoveCard(selectList[i].cardModel);
				}
				heroUnit.GetCardFromLeft(selectUseCardModel.getParam(1), null);
				heroUnit.Act_CardGetCard(selectUseCardModel.getParam (1),selectUseCardModel, 0f);
				break;
			case 14130:
				for (int i = 0; i < selectList.Count; i++) {
					heroUnit.ThrowCard(selectList[i].cardModel,false);
				}
				heroUnit.ChangeEnergy(selectUseCardModel.getNewParam(1));
				break;
			case 12080:
				for (int i = 0; i < selectList.Count; i++) {
					heroUnit.ThrowCard(selectList[i].cardModel,false);
				}
				heroUnit.Act_CardDefence(selectUseCardModel.getNewParam(0),heroUnit.GetTargetList(eTargetType.self,null), 0f);
				break;
			case 12170:
				for (int i = 0; i < selectList.Count; i++) {
					heroUnit.RemoveCard(selectList[i].cardModel);
				}
				heroUnit.Act_CardDefence(selectUseCardModel.getNewParam(0),heroUnit.GetTargetList(eTargetType.self,null), 0f);
				break;
			default:
				break;
			} 
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// In ChuPai the card snaps to the pointer; in XuanPai the hovered card moves from the hand
	/// into selectList. isChoose is not read.
	/// </summary>
	public void ChooseCard(bool isChoose){
		if (modeType == eCardModeType.ChuPai) {
			Vector3 worldPos = Vector3.zero;
			// On platforms other than the macOS editor, Android and iOS, worldPos stays at the
			// origin.
			if(Application.platform == RuntimePlatform.OSXEditor)
				worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			// Completing running tweens with true, rather than dropping them, lets the 0.05 s move
			// start from the card's settled state.
			chooseCard.transform.DOKill (true);
			this.Ani_ChangeCardTo (chooseCard, new Vector3 (worldPos.x, worldPos.y, 0), 0, 1f, 0.05f);
		} else if (modeType == eCardModeType.XuanPai) {
			UnityEngine.UI.Button sure_button = selectCardMode.transform.FindChild ("sure_bt").gameObject.GetComponent<UnityEngine.UI.Button> ();
			sure_button.interactable = true;

			// Takes the card out of both the view list and the model hand, so the fan closes up
			// and the model matches it.
			handCardObjList.Remove(checkCard);
			Game.player.heroUnit.unitModel.handCardList.Remove(checkCard.cardModel);

			selectList.Add(chooseCard);
			chooseCard.UnSelect(-1);
			PlayCard removeCard = null;
			// Keeps at most selectNum picks by sending back the oldest: with selectNum 2 and picks
			// A and B, picking C returns A to the end of the hand.
			if(selectList.Count > selectNum){
				removeCard = selectList[0];
				selectList.RemoveAt(0);
			}
			if(removeCard != null){
				removeCard.UnSelect(0.3f);
				Game.player.heroUnit.unitModel.handCardList.Add(removeCard.cardModel);
				handCardObjList.Add(removeCard);
			}
			UpdateSelectListPos();
			UpdateHandCardPos();
			chooseCard = null;
		}
	}

	/// <summary>
	/// Centres the picks on selectPos with 300 units between centres: three picks get x -300, 0 and
	/// 300, and two picks get -150 and 150 because even counts add half a step; x is divided by 100
	/// for world space.
	/// </summary>
	public void UpdateSelectListPos(){
		float offestX = 300;
		GameObject selectPos = selectCardMode.transform.FindChild ("selectPos").gameObject;
		int selectNum = (selectList.Count + 1) % 2;
		int index = selectList.Count / 2;
		for (int i = 0; i < selectList.Count; i++) {
			float targetX = (i - index) * offestX + selectNum * offestX / 2f;
			Ani_ChangeCardTo(selectList[i],new Vector3(targetX / 100f,selectPos.transform.position.y,0),0,1,0.3f);
		}
	}

	/// <summary>
	/// The hovered card goes upright to world y -1.8 at scale 1.5; the other cards take their fan
	/// pose.
	/// </summary>
	public void UpdateHandCardPos(){
		GetTargetPos ();
		for (int i = 0; i < posList.Count; i++) {
			if(handCardObjList[i] == checkCard){
				Ani_ChangeCardTo(handCardObjList[i],new Vector3(posList[i].x / 100f, -1.8f, 0),0,1.5f,0.3f);
			}else{
				Ani_ChangeCardTo(handCardObjList[i],new Vector3(posList[i].x / 100f, posList[i].y / 100f, 0),-posList[i].z,1f,0.3f);
			}
		}
	}

	/// <summary>
	/// Input is read only while no layer is open and unControl is false.
	/// </summary>
	void Update(){
		if (Game.layerRoot.GetActiveLayerNum () != 0 || unControl) {
			return;
		}

		bool hasChange = false;

		if(Application.platform == RuntimePlatform.OSXEditor){
			// Release: plays the dragged card if this object's y is at least 0 and the battle
			// scene has a target, then clears both selections either way; hasChange forces the
			// unhover below even when no card is under the mouse.
			if(chooseCard != null && Input.GetMouseButtonUp(0)){
				if(modeType == eCardModeType.ChuPai){
					if(this.transform.position.y >= 0 && Game.battleScene.targetList.Count > 0){
						Game.battleScene.GiveUpChooseCard();
						Game.battleScene.heroCardControl.UseCard(chooseCard);
					}
					chooseCard = null;
					checkCard = null;
					Game.battleScene.GiveUpChooseCard();
					hasChange = true;
				}
			}else if(chooseCard != null && Input.GetMouseButton(0)){
				Game.battleScene.ChooseCardToUse(chooseCard);
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				chooseCard.gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, 0);
			}else if(checkCard != null && Input.GetMouseButtonDown(0)){
				
				if(modeType == eCardModeType.ChuPai){
					if(Game.player.heroUnit.CheckUseCard(checkCard.cardModel,true)){
						checkCard.IsShowDes(false);
						chooseCard = checkCard;
						ChooseCard(true);
					}
				}else{
					checkCard.IsShowDes(false);
					chooseCard = checkCard;
					ChooseCard(true);
				}
			}
			if(chooseCard == null){
				// A zero-length 2D ray returns every collider at the point. The card with the
				// highest sibling index wins, which is the one drawn last and on top. Cards
				// flagged unSelect or without ownUnit are skipped.
				RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				GameObject tempCard = null;
				for(int i=0;i<hits.Length;i++){
					GameObject card = hits[i].collider.gameObject.transform.parent.gameObject;
					if(card.GetComponent<PlayCard>().unSelect == true){
						continue;
					}
					if(card.GetComponent<PlayCard>().ownUnit == null){
						continue;
					}
					if(hits[i].collider != null && hits[i].collider.gameObject.tag == "card"){
						if(tempCard == null){
							tempCard = card;
						}else if(tempCard.transform.GetSiblingIndex() < card.transform.GetSiblingIndex()){
							tempCard = card;
						}
					}
				}

				if(tempCard != null){
					PlayCard newCard = tempCard.GetComponent<PlayCard>();
					if(checkCard == null){
						CheckHandCard(newCard);
					}else{
						if(checkCard != newCard){
							CheckHandCard(newCard);
						}
					}

				}else{
					// Nothing under the pointer drops the hover.
					if(checkCard != null || hasChange){
						UnCheckHandCard();
					}
				}
			}
		}else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			// checkCard is tested first, so a lifted finger with both cards set only drops the
			// hover, and the drag release happens on the next frame.
			if(checkCard != null && Input.touchCount == 0){
				UnCheckHandCard();
			}else if(chooseCard != null && Input.touchCount == 0){
				if(modeType == eCardModeType.ChuPai){
					if(this.transform.position.y >= 0 && Game.battleScene.targetList.Count > 0){
						Game.battleScene.GiveUpChooseCard();
						Game.battleScene.heroCardControl.UseCard(chooseCard);
					}
					chooseCard = null;
					checkCard = null;
					Game.battleScene.GiveUpChooseCard();
					hasChange = true;
				}
			}else if(chooseCard != null && Input.touchCount > 0){
				Game.battleScene.ChooseCardToUse(chooseCard);
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				chooseCard.gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, 0);
			}else if(checkCard != null && chooseCard == null && Input.touchCount > 0){
				// A touch starts a drag only from 26% of the screen height upward in ChuPai, or
				// above 320 pixels in XuanPai; lower touches just move the hover.
				if(modeType == eCardModeType.ChuPai){
					if(chooseCard == null){
						if(Input.GetTouch(0).position.y >= Screen.height * 0.26f){
							if(Game.player.heroUnit.CheckUseCard(checkCard.cardModel,true)){
								checkCard.IsShowDes(false);
								chooseCard = checkCard;
								ChooseCard(true);
							}
						}
					}
				}else{
					if(chooseCard == null){
						if(Input.GetTouch(0).position.y > 320){
							checkCard.IsShowDes(false);
							chooseCard = checkCard;
							ChooseCard(true);
						}
					}
				}
			}
			// With no drag, any touch picks the hover again from what lies under the finger, as
			// the mouse path does.
			if(chooseCard == null && Input.touchCount > 0){
				RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
				GameObject tempCard = null;
				for(int i=0;i<hits.Length;i++){
					GameObject card = hits[i].collider.gameObject.transform.parent.gameObject;
					if(card.GetComponent<PlayCard>().unSelect == true){
						continue;
					}
					if(card.GetComponent<PlayCard>().ownUnit == null){
						continue;
					}
					if(hits[i].collider != null && hits[i].collider.gameObject.tag == "card"){
						if(tempCard == null){
							tempCard = card;
						}else if(tempCard.transform.GetSiblingIndex() < card.transform.GetSiblingIndex()){
							tempCard = card;
						}
					}
				}
				
				if(tempCard != null){
					PlayCard newCard = tempCard.GetComponent<PlayCard>();
					if(checkCard == null){
						CheckHandCard(newCard);
					}else{
						if(checkCard != newCard){
							CheckHandCard(newCard);
						}
					}
				}else{
					if(checkCard != null || hasChange){
						UnCheckHandCard();
					}
				}
			}
		}

		// Sibling index 200 sits above every hand card's 100 + i, so the hovered card is drawn on
		// top once it grows to within 0.2 of ConfigData.cardSelectScale; its description shows
		// only then, and only when nothing is dragged.
		if(checkCard != null && checkCard.gameObject.transform.GetSiblingIndex() != 200){
			if(checkCard.gameObject.transform.localScale.x >= ConfigData.cardSelectScale - 0.2f){
				checkCard.gameObject.transform.SetSiblingIndex(200);
				if(chooseCard == null){
					checkCard.IsShowDes(true);
				}
				// Returning here skips the loop below, which otherwise hides the description of
				// every hand card each frame.
				return;
			}
			checkCard.IsShowDes(false);
		}
		for(int i=0;i<handCardObjList.Count;i++){
			handCardObjList[i].IsShowDes(false);
		}
	}

	/// <summary>
	/// Needs the new card model to be the last entry of heroUnit.unitModel.handCardList already. It
	/// spawns a small view at the draw cell, appends it, and tweens every card to the new fan in
	/// 0.5 s.
	/// </summary>
	public void GetCardToHand(){
		checkCard = null;
		// Input stays blocked until a scale tween completes; each card's tween clears the flag,
		// and they all share the same duration.
		unControl = true;
		
		int num = heroUnit.unitModel.handCardList.Count;
		
		PlayCard tempCard = PlayCard.Create(Game.battleScene.unitControl.GetUnit(0));
		tempCard.gameObject.transform.SetParent(this.gameObject.transform);
		tempCard.gameObject.transform.position = cellGetCard.transform.position;
		handCardObjList.Add(tempCard);
		tempCard.gameObject.transform.localScale = new Vector3(0.2f,0.2f,1f);
		tempCard.SetModel(heroUnit.unitModel.handCardList[num-1]);		
		tempCard.SetState(ePlayCardState.playCard);		

		GetTargetPos();

		float theMoveTime = 0.5f;

		for(int i=0;i<posList.Count;i++){
			handCardObjList[i].transform.DOKill (false);
			handCardObjList[i].transform.DOMove (new Vector3(posList[i].x / 100f,posList[i].y / 100f,0),theMoveTime).SetEase(Ease.OutQuad);
			handCardObjList[i].transform.DORotate (new Vector3 (0,0,-posList[i].z),theMoveTime).SetEase(Ease.OutQuad);
			handCardObjList[i].transform.DOScale (Vector3.one, theMoveTime).SetEase(Ease.OutQuad).OnComplete(()=>{
				this.unControl = false;
			});
		}
	}

	/// <summary>
	/// Links the model back to its view before handing it to the hero unit, and kills tweens on
	/// every hand card so the relayout starts from their current poses.
	/// </summary>
	public void UseCard(PlayCard theCard){
		theCard.cardModel.theCard = theCard;
		theCard.UnSelect (-1);
		for (int i = 0; i < this.handCardObjList.Count; i++) {
			handCardObjList [i].transform.DOKill (false);
		}
		this.handCardObjList.Remove (theCard);
		Game.player.heroUnit.UseHandCard (theCard.cardModel, 0f);
		SetHandCardPos ();
	}

	/// <summary>
	/// RemoveCard and AbsorbCard behave the same: they fade and grow the card out, then close the
	/// fan.
	/// </summary>
	public void RemoveCard(PlayCard theCard){
		theCard.UnSelect (-1);
		this.handCardObjList.Remove (theCard);
		Ani_RemoveCard (theCard);	
		SetHandCardPos ();
	}

	public void AbsorbCard(PlayCard theCard){
		theCard.UnSelect (-1);
		this.handCardObjList.Remove (theCard);
		Ani_RemoveCard (theCard);	
		SetHandCardPos ();
	}

	/// <summary>
	/// Unlike ThrowCard, this does not lay out the remaining hand again.
	/// </summary>
	public void RecycleCard(PlayCard theCard){
		theCard.UnSelect (-1f);
		this.handCardObjList.Remove (theCard);
		Ani_ThrowCard(theCard);	
	}

	public void ThrowCard(PlayCard theCard){
		theCard.UnSelect (-1);
		this.handCardObjList.Remove (theCard);
		Ani_ThrowCard (theCard);
		SetHandCardPos ();
	}

	/// <summary>
	/// Only eGetCardType.getCard does anything. It shows num cards from cardList in a row at x -3,
	/// 0, 3 and so on, pulses each one, flies it to the draw cell, destroys it there and sends
	/// card_to_left per card. cardList needs at least num entries.
	/// </summary>
	public void GiveCard(List<CardModel> cardList,int num,eGetCardType type){
		if (type == eGetCardType.getCard) {
			for(int i=0;i<num;i++){
				
				PlayCard tempCard = PlayCard.Create(Game.battleScene.unitControl.GetUnit(0));
				tempCard.gameObject.transform.SetParent(this.gameObject.transform);
				tempCard.gameObject.transform.position = new Vector3(-3f + i * 3f,0,0);
				Tools.ObjSetScale(tempCard.gameObject,0.7f);
				tempCard.UnSelect(-1);
				tempCard.light_img.gameObject.SetActive(false);
				tempCard.SetModel(cardList[i]);
				Sequence mySequence = DOTween.Sequence();
				Tweener scaleTween1 = tempCard.transform.DOScale(1.1f,0.25f).SetEase(Ease.InSine);
				Tweener scaleTween2 = tempCard.transform.DOScale(1f,0.05f).SetEase(Ease.InSine);
				Tweener getTween = tempCard.transform.DOMove(this.cellGetCard.transform.position,0.5f).SetDelay(0.2f).SetEase(Ease.InSine).OnComplete(()=>{
					Destroy(tempCard.gameObject);
					Game.msgMgr.SendMsg(MsgEvent.card_to_left);
				});
				mySequence.Append(scaleTween1);
				mySequence.Append(scaleTween2);
				mySequence.Append(getTween);
				// Runs alongside the sequence and shrinks the card to nothing from 0.5 s on while
				// it flies.
				tempCard.transform.DOScale(0f,0.5f).SetDelay(0.5f).SetEase(Ease.InSine);
			}
		}

	}

	/// <summary>
	/// Same fan layout as UpdateHandCardPos, but without the raised-card pose.
	/// </summary>
	public void SetHandCardPos(){
		GetTargetPos ();
		for(int i=0;i<posList.Count;i++){
			this.Ani_ChangeCardTo(handCardObjList[i],new Vector3(posList[i].x / 100f,posList[i].y / 100f,0),-posList[i].z,1,0.3f);
		}
	}

	/// <summary>
	/// Destroys the view only when the 0.4 s grow finishes, so the card must not be reused after
	/// this call.
	/// </summary>
	public void Ani_RemoveCard(PlayCard theCard){
		theCard.GetComponent<CanvasGroup>().DOFade (0f, 0.4f).SetEase (Ease.OutQuad);
		theCard.transform.DOScale (1.3f, 0.4f).SetEase (Ease.OutQuad).OnComplete (() => {
			UnityEngine.Object.Destroy (theCard.gameObject);
		});
	}

	/// <summary>
	/// After 0.5 s the card is destroyed at the drop cell and card_to_right is sent.
	/// </summary>
	public void Ani_ThrowCard(PlayCard theCard){
		float moveTime = 0.5f;
		theCard.transform.DOMove (cellDropCard.gameObject.transform.position, moveTime,false).SetEase (Ease.OutSine);
		theCard.transform.DORotate (new Vector3(0,0,0), moveTime, RotateMode.Fast).SetEase (Ease.OutSine);
		theCard.transform.DOScale (new Vector3(0.2f,0.2f,1), moveTime).SetEase (Ease.OutSine).OnComplete (() => {
			UnityEngine.Object.Destroy (theCard.gameObject);
			Game.msgMgr.SendMsg (MsgEvent.card_to_right);
		});
	}

	/// <summary>
	/// The move eases with OutQuad, rotation and scale with OutSine; running tweens are not killed
	/// here, so callers kill them first where needed.
	/// </summary>
	public void Ani_ChangeCardTo(PlayCard theCard,Vector3 pos, float angle = 0,float scale = 1,float theTime = 0.3f){
		theCard.transform.DOMove (pos, theTime,false).SetEase (Ease.OutQuad);
		theCard.transform.DORotate (new Vector3(0,0,angle),theTime,RotateMode.Fast).SetEase (Ease.OutSine);
		theCard.transform.DOScale (new Vector3(scale,scale,scale),theTime).SetEase (Ease.OutSine);
	}

	/// <summary>
	/// Angles in degrees are spread from minAngle to -minAngle, which is -15 to 15. With fewer than
	/// six cards the step is fixed at 6, so small hands stay centred: 3 cards get -6, 0, 6, 4 cards
	/// get -9, -3, 3, 9, and 5 cards -12 to 12. Six or more cards spread over the full 30.
	/// </summary>
	public void GetTargetPos(){
		posList.Clear ();
		//圆心Y位置
		float circlePosY = -480f;
		//扇形最大Y位置
		float maxY = 500f;
		//扇形最小Y位置
		float minY = -500f;
		//单个牌宽度
		float cardWidth = 224;
		//圆心对牌对的距离
		float moveDis = 312f;
		//最小角度
		float minAngle = -15f;
		//半径长度
		float cellRadius = maxY / Mathf.Sin(-minAngle * ConfigData.radian);
		//牌偏转角度
		float cellMaxAngle = Mathf.Atan(cardWidth / (cellRadius - moveDis)) / ConfigData.radian;
		float addAngle = Mathf.Atan(cardWidth / 2 / (cellRadius - moveDis / 2)) / ConfigData.radian / 5 * 0;
		
		for(int i=0;i<handCardObjList.Count;i++){
			// Sibling order follows list order, so cards further right draw over those on their
			// left, and the raycast pick in Update prefers them.
			handCardObjList[i].transform.SetSiblingIndex(i + 100);
		}
		
		float offestAngle = 0f;
		int maxNum  = 6;

		if(handCardObjList.Count < maxNum){
			offestAngle = -minAngle * 2  / (maxNum - 1);
		}else{
			offestAngle = -minAngle * 2 / (handCardObjList.Count - 1);
		}

		// 1 for an odd count; odd hands get an extra half step, so the middle card lands on 0.
		int selectNum = handCardObjList.Count % 2;

		List<float> angleList = new List<float>();
		if(selectNum > 0){
			float theAngle = minAngle ;
			int LeNum = (maxNum - handCardObjList.Count) / 2;
			for(int i=0;i<handCardObjList.Count;i++){
				if(handCardObjList.Count < maxNum){
					theAngle = minAngle + offestAngle * i + offestAngle * LeNum + offestAngle / 2;
				}else{
					theAngle = minAngle + offestAngle * i;
				}
				angleList.Add(theAngle);
			}
			// Opens a gap around the hovered card. If the angle to its left neighbour, or its
			// right neighbour for the first card, is below cellMaxAngle + addAngle, every card
			// left of it shifts left and every card right of it shifts right by the shortfall.
			if(checkCard != null){
				int index = 0;
				for(int i=0;i<handCardObjList.Count;i++){
					if(checkCard == handCardObjList[i]){
						index = i;
						break;
					}
				}
				float theAngle1 = 0;
				float theOffestAngle = 0;
				if(index > 0){
					theAngle1 = angleList[index] - angleList[index - 1];
					if(theAngle1 < (cellMaxAngle + addAngle)){
						theOffestAngle = cellMaxAngle + addAngle - theAngle1;
					}
				}else{
					if(handCardObjList.Count > 1){
						theAngle1 =  angleList[index + 1] - angleList[index];
						if(theAngle1 < (cellMaxAngle + addAngle)){
							theOffestAngle = cellMaxAngle + addAngle - theAngle1;
						}
					}
				}
				for(int i=0;i<angleList.Count;i++){
					if(i < index){
						angleList[i] -= theOffestAngle;
					}else if(i > index){
						angleList[i] += theOffestAngle;
					}
				}
			}

		}else{
			float theAngle = minAngle;
			int LeNum = (maxNum - handCardObjList.Count) / 2;
			for(int i=0;i<handCardObjList.Count;i++){
				if(handCardObjList.Count < maxNum){
					theAngle = minAngle + offestAngle * i + offestAngle * LeNum;
				}else{
					theAngle = minAngle + offestAngle * i;
				}
				angleList.Add(theAngle);
			}
			if(checkCard != null){
				int index = 0;
				for(int i=0;i<handCardObjList.Count;i++){
					if(checkCard == handCardObjList[i]){
						index = i;
						break;
					}
				}
				float theAngle1 = 0;
				float theOffestAngle = 0;
				if(index > 0){
					theAngle1 = angleList[index] - angleList[index - 1];
					if(theAngle1 < (cellMaxAngle + addAngle)){
						theOffestAngle = cellMaxAngle + addAngle - theAngle1;
					}
				}else{
					if(handCardObjList.Count > 1){
						theAngle1 =  angleList[index + 1] - angleList[index];
						if(theAngle1 < cellMaxAngle + addAngle){
							theOffestAngle = cellMaxAngle + addAngle - theAngle1;
						}
					}
				}
				for(int i=0;i<angleList.Count;i++){
					if(i < index){
						angleList[i] -= theOffestAngle;
					}else if(i > index){
						angleList[i] += theOffestAngle;
					}
				}
			}
		}
		
		// Maps each angle to a point with x = cellRadius·sin(angle), which is ±maxY at ±15 because
		// cellRadius was derived that way. newAngleC reduces to 7.5 + |angle| / 2, so y is
		// circlePosY at the ends and -480 + 500·tan(7.5°) at angle 0. Both parity branches compute
		// the same values.
		for(int i=0;i<handCardObjList.Count;i++){
			if(selectNum > 0){
				Vector3 targetPos = Vector3.zero;
				if(angleList[i] <= 0){
					float lastAngle = - angleList[i];
					float lastCircleX = - cellRadius * Mathf.Sin(lastAngle * ConfigData.radian);
					float newCircleX = lastCircleX - minY;
					float lastAngleB = - (lastAngle + minAngle);
					float newAngleD = 90 + minAngle;
					float newAngleC = (180 - lastAngleB) / 2 - newAngleD;
					float newY = newCircleX * Mathf.Tan(newAngleC * ConfigData.radian);
					float posY = circlePosY + newY;
					targetPos.x = lastCircleX;
					targetPos.y = posY;
					// Stores the signed angle in z; callers rotate by its negative, so left and
					// right cards lean opposite ways.
					targetPos.z = angleList[i];
				}else{
					float lastAngle = angleList[i];
					float lastCircleX = + cellRadius * Mathf.Sin(lastAngle * ConfigData.radian);
					float newCircleX = maxY - lastCircleX;
					float lastAngleB = - (lastAngle + minAngle);
					float newAngleD = 90 + minAngle;
					float newAngleC = (180 - lastAngleB) / 2 - newAngleD;
					float newY = newCircleX * Mathf.Tan(newAngleC * ConfigData.radian);
					float posY = circlePosY + newY;
					targetPos.x = lastCircleX;
					targetPos.y = posY;
					targetPos.z = angleList[i];
				}

				posList.Add(targetPos);
			}else{
				Vector3 targetPos = Vector3.zero;
				if(angleList[i] <= 0){
					float lastAngle = - angleList[i];
					float lastCircleX = - cellRadius * Mathf.Sin(lastAngle * ConfigData.radian);
					float newCircleX = lastCircleX - minY;
					float lastAngleB = - (lastAngle + minAngle);
					float newAngleD = 90 + minAngle;
					float newAngleC = (180 - lastAngleB) / 2 - newAngleD;
					float newY = newCircleX * Mathf.Tan(newAngleC * ConfigData.radian);
					float posY = circlePosY + newY;
					targetPos.x = lastCircleX;
					targetPos.y = posY;
					targetPos.z = angleList[i];
				}else{
					float lastAngle = angleList[i];
					float lastCircleX = + cellRadius * Mathf.Sin(lastAngle * ConfigData.radian);
					float newCircleX = maxY - lastCircleX;
					float lastAngleB = - (lastAngle + minAngle);
					float newAngleD = 90 + minAngle;
					float newAngleC = (180 - lastAngleB) / 2 - newAngleD;
					float newY = newCircleX * Mathf.Tan(newAngleC * ConfigData.radian);
					float posY = circlePosY + newY;
					targetPos.x = lastCircleX;
					targetPos.y = posY;
					targetPos.z = angleList[i];
				}

				posList.Add(targetPos);
			}


		}
		
	}

	/// <summary>
	/// Each call moves its cell to the end of its siblings, past the card indices 100 + i and 200,
	/// so the energy ball ends up last.
	/// </summary>
	public void ResetSibling(){
		this.cellDropCard.transform.SetSiblingIndex (1000);
		this.cellGetCard.transform.SetSiblingIndex (1000);
		this.cellEnergyBall.transform.SetSiblingIndex (1000);
	}

	/// <summary>
	/// Slides the four cells 280 units relative to where they are, each in the opposite direction
	/// to MoveOut, so a MoveIn after a MoveOut puts them back.
	/// </summary>
	public void MoveIn(){
		float moveTime = 0.8f;
		this.cellGetCard.transform.DOLocalMoveX (280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellDropCard.transform.DOLocalMoveX (-280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellEnergyBall.transform.DOLocalMoveX (280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellActionEnd.transform.DOLocalMoveX (-280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
	}

	public void MoveOut(){
		// Within this class, only the tween callback in GetCardToHand clears unControl again after
		// this.
		unControl = true;
		float moveTime = 0.5f;
		this.cellGetCard.transform.DOLocalMoveX (-280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellDropCard.transform.DOLocalMoveX (280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellEnergyBall.transform.DOLocalMoveX (-280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		this.cellActionEnd.transform.DOLocalMoveX (280f, moveTime).SetRelative ().SetEase (Ease.OutCubic);
		for (int i = 0; i < handCardObjList.Count; i++) {
			// Stops both iTween and DOTween animations on each card before dropping it to local y
			// -741.
			iTween.Stop(handCardObjList[i].gameObject);
			handCardObjList[i].transform.DOKill (false);
			handCardObjList [i].transform.DOLocalMoveY (-741f, moveTime).SetEase (Ease.OutCubic);
		}
	}
}
