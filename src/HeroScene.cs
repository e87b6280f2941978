/*
 * Hero selection screen: shows the chosen unit's hp and, once its level is finished, an
 * upgrade-mode toggle. Choosing the hero creates the player, refreshes the daily gift count on a
 * new day and starts the run.
 */
using UnityEngine;

public class HeroScene : BaseScene {

	public UnityEngine.UI.Button left_bt;
	public UnityEngine.UI.Button right_bt;
	public UnityEngine.UI.Image head_img;
	public UnityEngine.UI.Text hp_text;
	public GameObject upModel_obj;
	public UnityEngine.UI.Image choose_img;
	public UnityEngine.UI.Text des_text;

	TUnit unit;
	int chooseIndex;

	bool isUp;
	void Start () {
		BeChangeSceneBegin();
		UpdateHero();
	}

	void UpdateHero(){
		// chooseIndex 0 maps to unit id 10001.
		unit = TableData.TUnitData[chooseIndex + 10001];

		hp_text.text = unit.hp + "/" + unit.hp; 

		UpdateUpModel();
	}

	void UpdateUpModel(){
		bool isOpen = Game.optionData.GetFinishLevel(unit.id);
		if(!isOpen){
			upModel_obj.SetActive(false);
		}else{
			upModel_obj.SetActive(true);

			isUp = Game.optionData.GetOpenUp(unit.id);

			if(isUp){
				choose_img.gameObject.SetActive(true);
				des_text.gameObject.SetActive(true);

				// Shows the text for the next upgrade level, or for the current one when already
				// at MaxUpLevel; level 2 shows content 303.
				int level = Game.optionData.GetUpLevel(unit.id);
				if(level == ConfigData.MaxUpLevel){
					des_text.text = Tools.GetContent(300+level);
				}else{
					des_text.text = Tools.GetContent(300+level+1);
				}

			}else{
				choose_img.gameObject.SetActive(false);
				des_text.gameObject.SetActive(false);
			}
		}
	}

	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick (tag);
		
		Game.musicMgr.PlaySound ("ui_click");
		switch (tag) {
		case "choose":
			// The run's upgrade level is one above the stored level, capped at MaxUpLevel, or 0
			// when upgrade mode is off.
			if(isUp){
				int level = Game.optionData.GetUpLevel(unit.id);
				if(level == ConfigData.MaxUpLevel){
					Game.upLevel = level;
				}else{
					Game.upLevel = level + 1;
				}
			}else{
				Game.upLevel = 0;
			}

			Game.CreatePlayer (10001);

			int curDay = Game.optionData.GetDayNum ();
			// Whole days since DateTime.MinValue; a new day refills the daily gift count before
			// the day is stored.
			int newDay = (System.DateTime.Now - System.DateTime.MinValue).Days;
			if(curDay != newDay){
				Game.optionData.SetDayGiftNum(ConfigData.maxDayGiftNum);
			}
			Game.optionData.SetDayNum(newDay);

			ChangeScene(eSceneTag.start);


			break;
		case "back":
			ChangeScene (eSceneTag.main);
			break;
		case "left":
			chooseIndex --;
			break;
		case "right":
			chooseIndex ++;
			break;
		case "upModel":
			isUp = !isUp;
			Game.optionData.SetOpenUp(unit.id,isUp);
			UpdateUpModel();
			break;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
