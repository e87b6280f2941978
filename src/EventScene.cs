/*
 * Event room: an unfinished room opens the event layer and hides the leave button; a finished one
 * just offers the leave button. The background is a random section variant.
 */
using UnityEngine;

public class EventScene : BaseScene {
	public UnityEngine.UI.Image ground_img;
	// Use this for initialization

	void Start () {

		BeChangeSceneBegin();
		Game.ShowTopUi(true);
		if(Game.heroData.isFinishRoom == 0){
			Game.layerRoot.OpenLayer(eLayerTag.EventLayer,null);

			Game.topUi.HideLeaveBt();
		}else{
			Game.topUi.ShowLeaveBt();
		}



		int theSection = Game.heroData.section;
		int index = Random.Range(1,4);
		ground_img.sprite = Resources.Load("battleGround/bg_"+theSection+index,typeof(Sprite)) as Sprite;
	}

	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick (tag);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
