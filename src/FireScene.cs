/*
 * Campsite room: entering marks it finished and shows the leave button. While GetFireData is
 * false, it offers rest through the rest layer or upgrading a card. Once GetFireData is true, the
 * campsite shows its second sprite and both options are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireScene : BaseScene {
	public UnityEngine.UI.Image bubble_img;
	public UnityEngine.UI.Text word_text;
	public GameObject fireObj;
	public GameObject restObj;
	public GameObject upObj;
	public UnityEngine.UI.Image ground_img;
	public ObjListModel boxModel;

	// Use this for initialization
	void Start () {
		BeChangeSceneBegin();
		Game.map.FinishRoom();
		Game.ShowTopUi(true);
		Game.topUi.ShowLeaveBt ();
		checkState ();

		int theSection = Game.heroData.section;
		int index = Random.Range(1,4);
		ground_img.sprite = Resources.Load("battleGround/bg_"+theSection+index,typeof(Sprite)) as Sprite;
	}
	
	public void checkState()
	{
		UnityEngine.UI.Image imgObj = fireObj.GetComponent<UnityEngine.UI.Image> ();
		if (!Game.heroData.GetFireData()) {
			imgObj.sprite = Resources.Load ("ui/normal/campsite_1",typeof(Sprite)) as Sprite;
		} else {
			imgObj.sprite = Resources.Load ("ui/normal/campsite_2",typeof(Sprite)) as Sprite;
			restObj.SetActive(false);
			upObj.SetActive(false);
		}
	}

	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick (tag);
		
		Game.musicMgr.PlaySound ("ui_click");
		switch (tag) {
		case "rest":
			// Both options hide the leave button while their layer is open.
			if(!Game.heroData.GetFireData()){
				Game.topUi.HideLeaveBt();
				Game.layerRoot.OpenLayer(eLayerTag.RestLayer,null);
			}

			break;	
		case "up":
			if(!Game.heroData.GetFireData()){
				Game.topUi.HideLeaveBt();
				List<CardModel> itemList = new List<CardModel>();
				// Offers every owned card except type 6 and those whose last id digit equals
				// cardMaxLv, so cards at that level are left out of the upgrade list.
				for(int i = 0; i < Game.player.ownCardList.Count;i ++){
					if(Game.player.ownCardList[i].tableData.type == 6 || Game.player.ownCardList[i].id%10 == ConfigData.cardMaxLv)
						continue;

					itemList.Add(Game.player.ownCardList[i]);
				}
				CardListModel theModel = CardListModel.Create(eCardListType.uplvCard,itemList);
				Game.layerRoot.OpenLayer(eLayerTag.CardListLayer,theModel);
			}
			break;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
