/*
 * Treasure-box room: entering marks the room finished and shows the leave button, the box sprite
 * follows GetBoxData, and clicking the box opens the award list while GetBoxData is false.
 */
using UnityEngine;

public class BoxScene : BaseScene {
	public UnityEngine.UI.Image ground_img;
	public UnityEngine.UI.Text word_text;
	public GameObject boxObj;
	public ObjListModel boxModel;
	// Use this for initialization
	void Start () {
		BeChangeSceneBegin();
		Game.map.FinishRoom();
		Game.ShowTopUi(true);
		Game.topUi.ShowLeaveBt ();
		Game.map.GetBattleRoomData();
		checkState ();

		// Same background pick as the battle scene: a random variant 1 to 3 of the section's
		// ground.
		int theSection = Game.heroData.section;
		int index = Random.Range(1,4);
		ground_img.sprite = Resources.Load("battleGround/bg_"+theSection+index,typeof(Sprite)) as Sprite;
	}

	public void checkState()
	{
		UnityEngine.UI.Image imgObj = boxObj.GetComponent<UnityEngine.UI.Image> ();
		if (!Game.heroData.GetBoxData()){
			imgObj.sprite = Resources.Load("ui/normal/box_1",typeof(Sprite)) as Sprite;
		}else{
			imgObj.sprite = Resources.Load("ui/normal/box_2",typeof(Sprite)) as Sprite;
		}
	}

	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick (tag);

		Game.musicMgr.PlaySound ("ui_click");
		switch (tag) {
		case "box":
			// The leave button is hidden while the award list is open.
			if(!Game.heroData.GetBoxData()){
				Game.topUi.HideLeaveBt();
				Game.layerRoot.OpenLayer(eLayerTag.AwardListLayer,null);
			}
			break;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
