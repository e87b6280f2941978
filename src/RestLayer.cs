/*
 * Offers a rest that heals the hero, with texts chosen by upgrade level. Confirming applies the
 * heal, marks the fire as used, saves and refreshes the FireScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestLayer : BaseLayer
{
	

	public Text fun_text;
	public Text des_text;

 
	public override void UpdateData(BaseModel theModel = null)
	{
		des_text.text = Tools.GetContent (401);
        
		int level = Game.heroData.GetUpLevel ();
		if (level > 18) {
			fun_text.text = Tools.GetContent (403);
		} else {
			fun_text.text = Tools.GetContent (402);
		}
		

	}

	public override void OnButtonClick (string tag)
	{
		base.OnButtonClick (tag);
		switch (tag) {
		case "sure":
			{
				int upHp = 0;
				int level = Game.heroData.GetUpLevel ();
				EquipModel equipModel = Game.player.equipControl.GetEquip (413);
				if (equipModel != null) {					
					equipModel.cell.AniTrigger ();
					// Heals an integer percent of max HP. Equipment 413's parameter overrides the
					// default; otherwise the heal is 20% above level 18, or ConfigData.restHpBack.
					// E.g. maxHp 75 at 20% heals 15.
					upHp = Game.heroData.maxHp * equipModel.getParam (1) / 100;
				} else {
					if (level > 18) {
						upHp = Game.heroData.maxHp * 20 / 100;
					} else {
						upHp = Game.heroData.maxHp * ConfigData.restHpBack / 100;
					}
				}
				EquipModel equipModel1 = Game.player.equipControl.GetEquip (225);
				if (equipModel1 != null) {				
					equipModel1.cell.AniTrigger ();
					upHp += equipModel1.getParam (0);
				} 
				Game.player.ChangeHp (upHp);
				Hide (true);
				Game.heroData.SetFireData (true);
				Game.heroData.Save ();
				Game.topUi.ShowLeaveBt();
				// Assumes the running scene is a FireScene; otherwise the cast throws
				// InvalidCastException.
				FireScene fireScene = (FireScene)Game.sceneMgr.runningScene;
				fireScene.checkState ();
			}
			break;
		case "cancel":
			Hide (true);	
			Game.topUi.ShowLeaveBt();
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
