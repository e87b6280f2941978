/*
 * Shows the end-of-run summary for a win or a loss and leaves the run when "sure" is pressed.
 * UpdateData takes a TypeModel and logs an analytics event. It then fills in the statistics from
 * the hero, map and player data. The button handler calls Game.CleanPlayer before it moves on,
 * either to the unlock layer or to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndLayer : BaseLayer
{
    public GameObject win_img;
    public GameObject lose_img;
    public Text time_text;
    public Text room_text;
    public Text elite_text;
    public Text card_text;
    public Text equip_text;
    public Text damage_text;
    public Text hurt_text;
    public Text word_text;

    /// <summary>
    /// Stored by UpdateData so the button handler can branch on the result.
    /// </summary>
    eEndLayerType type;

    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                Game.CleanPlayer();
                // Only a win with Game.upLevel equal to 0 opens LockUpLayer; every other result
                // goes straight back to the main scene.
                if (type == eEndLayerType.win)
                {
                    //判断显示解锁面板
                    if (Game.upLevel == 0)
                    {
                        Game.layerRoot.OpenLayer(eLayerTag.LockUpLayer);
                    }
                    else
                    {
                        Game.sceneMgr.runningScene.ChangeScene(eSceneTag.main);
                    }
                }
                else
                {
                    Game.sceneMgr.runningScene.ChangeScene(eSceneTag.main);
                }
                break;
        }
    }
    public override void UpdateData(BaseModel theModel = null) {
        TypeModel model = (TypeModel)theModel;
        this.type = (eEndLayerType)model.type;
        if (type == eEndLayerType.win)
        {
            win_img.SetActive(true);
            lose_img.SetActive(false);
            // A win reports the full number of rooms: sections multiplied by rooms per section.
            room_text.text = ConfigData.totalSection * ConfigData.maxRoomNum + string.Empty;
            string ss = "通关/" + Game.heroData.upLevel;
            Obberel.AppLogger.onEvent(ss, "@last");
        }
        else if (type == eEndLayerType.lose)
        {
            win_img.SetActive(false);
            lose_img.SetActive(true);
            // A loss reports the map level minus one.
            room_text.text = (Game.map.GetLevel()-1) + string.Empty;
            // The event name joins a fixed prefix with the battle group ID the player died in; a
            // win uses the hero's upLevel instead.
            string ss = "死亡/" + Game.map.battleModel.groupID;
            Obberel.AppLogger.onEvent(ss, "@last");
        }
        elite_text.text = Game.heroData.GetKillEliteNum() + string.Empty;
        card_text.text = Game.player.ownCardList.Count + string.Empty;
        equip_text.text = Game.player.equipControl.equipDic.Count + string.Empty;
        damage_text.text = Game.heroData.GetMaxDamage() + string.Empty;
        hurt_text.text = Game.heroData.GetMaxHurt() + string.Empty;
        word_text.gameObject.SetActive(false);
    }
}
