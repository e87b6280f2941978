/*
 * A panel whose sure button clears the player through Game.CleanPlayer and then switches to the
 * main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLayer : BaseLayer
{
    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                // The player is cleared before the scene change, so the main scene loads with no
                // run in progress.
                Game.CleanPlayer();
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.main);
                break;
            default:
                break;
        }
    }

    public override void UpdateData(BaseModel theModel = null)
    {
    }

    private void Update()
    {

    }

}
