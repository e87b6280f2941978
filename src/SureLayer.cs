/*
 * Shows a confirm dialog for resetting the run, clearing saved data or quitting. UpdateData stores
 * the type from a TypeModel and fills the title and text from content ids. OnButtonClick then runs
 * the action that matches that stored type, so UpdateData must be called before the buttons are
 * used.
 */
using UnityEngine;
using UnityEngine.UI;

public class SureLayer : BaseLayer
{
    public Text title_text;
    public Text des_text;
    public eSureLayerType type;

    public override void UpdateData(BaseModel theModel = null)
    {
        // Each type uses a pair of content ids, from 201/202 to 205/206. Any other type leaves the
        // text as it was.
        TypeModel model = (TypeModel)theModel;
        type = (eSureLayerType)model.type;
        switch (type)
        {
            case eSureLayerType.resetGame:
                title_text.text = Tools.GetContent(201);
                des_text.text = Tools.GetContent(202);
                break;
            case eSureLayerType.clearData:
                title_text.text = Tools.GetContent(203);
                des_text.text = Tools.GetContent(204);
                break;
            case eSureLayerType.exitGame:
                title_text.text = Tools.GetContent(205);
                des_text.text = Tools.GetContent(206);
                break;
            default:
                break;
        }
    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            // The cast to MainScene means these actions expect the main scene to be running.
            case "sure":
                switch (type)
                {
                    case eSureLayerType.resetGame:
                        Game.CleanPlayer();
                        MainScene scene = (MainScene)Game.sceneMgr.runningScene;
                        scene.UpdateInfo();
                        {
                            // The award array and the seen-boss flag are reset only when its first
                            // entry is not 0.
                            int[] awardArray = Game.optionData.GetStartAwardArray();
                            if (awardArray[0] != 0)
                            {
                                Game.optionData.ResetAwardArray();
                                Game.optionData.SetSeeBoss(false);
                            }
                        }
                        Hide(true);
                        break;
                    case eSureLayerType.clearData:
                        Game.CleanPlayer();
                        MainScene scene2 = (MainScene)Game.sceneMgr.runningScene;
                        scene2.UpdateInfo();
                        // Clearing data also calls ReSetHeroData on option data, which a reset
                        // does not do.
                        Game.optionData.ReSetHeroData();
                        Hide(true);
                        break;
                    case eSureLayerType.exitGame:
                        // Quit does not hide the dialog, and it has no effect inside the Unity
                        // editor.
                        Application.Quit();
                        break;
                    default:
                        break;
                }
                
                break;
            case "cancel":
                Hide(true);
                break;
            default:
                break;
        }
    }

    private void Update()
    {

    }
}
