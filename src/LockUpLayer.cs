/*
 * Blocking panel whose "sure" button sends the running scene back to the main scene; it reads no
 * model data.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class LockUpLayer : BaseLayer
{




	public override void OnButtonClick (string tag)
	{
		base.OnButtonClick (tag);
		switch (tag) {
		case "sure":
			Game.sceneMgr.runningScene.ChangeScene (eSceneTag.main);
			break;
		}
	}


	public override void UpdateData (BaseModel theModel = null)
	{

	}
}
