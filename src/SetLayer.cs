/*
 * Settings panel that shows the music, sound effect and shake toggles from Game.optionData. It
 * offers a return-to-main button outside the main scene and a clear-data button inside it.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SetLayer : BaseLayer
{
	public Button main_bt;
	public Button clean_bt;

	public Button music_bt;
	public Image music_img;

	public Button effect_bt;
	public Image effect_img;

	public Button shake_bt;
	public Image shake_img;

	public override void UpdateData(BaseModel theModel = null)
	{

		if (Game.sceneMgr.nowSceneTag == eSceneTag.main) {
			main_bt.gameObject.SetActive (false);
			clean_bt.gameObject.SetActive (true);
		} else {
			main_bt.gameObject.SetActive (true);
			clean_bt.gameObject.SetActive (false);
		}
        UpdateMusic();

	}


	/// <summary>
	/// Each check image is visible while its setting is on.
	/// </summary>
	public void UpdateMusic()
    {
        music_img.gameObject.SetActive(Game.optionData.GetMusic());
        effect_img.gameObject.SetActive(Game.optionData.GetEffect());
        shake_img.gameObject.SetActive(Game.optionData.isShake);
	}

	public override void OnButtonClick (string tag)
	{
		base.OnButtonClick (tag);
		switch (tag) {
		case "close":
			Hide (true);	
			// The leave button is not restored in the main scene.
			if (Game.sceneMgr.nowSceneTag != eSceneTag.main) {
				Game.topUi.ShowLeaveBt();
			}	
			break;
		case "main":
			Game.sceneMgr.runningScene.ChangeScene (eSceneTag.main);
			break;
		case "clean":
			// Clearing goes through a SureLayer confirmation with the clearData type instead of
			// acting here.
			Game.layerRoot.OpenLayer (eLayerTag.SureLayer, TypeModel.Create ((int)eSureLayerType.clearData));
			break;
		case "reTeach":
			Game.optionData.ReSetTeach ();
			break;
		case "music":
			// The old value is read first, so playback is stopped or resumed before the stored
			// flag is flipped.
			bool muscBool = Game.optionData.GetMusic ();		
			if (muscBool) {
				Game.musicMgr.StopMusic ();
			} else {
				Game.musicMgr.PlayMusic (eMusicType.resume);
			}
			Game.optionData.SetMusic (!muscBool);
			UpdateMusic ();
			break;
		case "effect":
			bool effectBool = Game.optionData.GetEffect ();		
			Game.optionData.SetEffect (!effectBool);
			UpdateMusic ();
			break;
		case "shake":
			break;
		}
	}


}
