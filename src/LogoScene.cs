/*
 * Hides the top UI, then after logoWaitTime seconds switches to the main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LogoScene : BaseScene {

	void Start () {
		Game.ShowTopUi(false);
		InvokeRepeating("onWaitFinish", ConfigData.logoWaitTime, 0.0f);	
	}
	
	void onWaitFinish() {
		ChangeScene (eSceneTag.main);
	}
}
