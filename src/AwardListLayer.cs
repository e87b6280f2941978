/*
 * Lists the current battle's award items from Game.map.battleModel in a fixed pool of
 * CellAwardItem slots. Clicking a gem or equip item grants it at once and removes it. Clicking a
 * chooseCard or chooseEquip item opens a picking layer instead. That layer's click_sure message
 * comes back to ClickSure, which removes the item by index. Each removal calls UpdateData, which
 * renumbers the remaining items, refreshes the slots and exit text, and saves the battle model to
 * hero data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 奖励列表窗口
/// </summary>
public class AwardListLayer : BaseLayer
{

    public Text exit_text;

    /// <summary>
    /// UpdateData fills one slot per award item by index, so the battle's item list must not be
    /// longer than this pool.
    /// </summary>
    public List<CellAwardItem> itemList;
    public SaveBattleModel battleModel;

    public override void ShowAni()
    {
        base.ShowAni();
        if (!Game.optionData.CheckTeach(3))
        {
            Game.layerRoot.OpenLayer(eLayerTag.TeachLayer, ValueModel.Create(301));
        }
    }

    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_item, ClickItem);
        Game.msgMgr.AddListener(MsgEvent.click_sure, ClickSure);
    }
    public override void RemoveListener()
    {

        Game.msgMgr.RemoveListener(MsgEvent.click_item, ClickItem);
        Game.msgMgr.RemoveListener(MsgEvent.click_sure, ClickSure);
    }

    public void ClickItem(System.EventArgs theArgs)
    {
        Game.musicMgr.PlaySound("ui_click");
        ValueArgs val = (ValueArgs)theArgs;
        // The message value is the slot index, and it matches the item index written in
        // UpdateData.
        CellAwardItem cell = itemList[val.value];

        switch (cell.itemMolde.itemType)
        {
            case eAwardItemType.gem:
                Game.player.ChangeGem(cell.itemMolde.value);
                battleModel.itemList.Remove(cell.itemMolde);
                UpdateData();
                break;
            case eAwardItemType.chooseCard:
                Game.layerRoot.OpenLayer(eLayerTag.AwardLayer, cell.itemMolde);
                break;
            case eAwardItemType.equip:
                Game.player.GetEquip(cell.itemMolde.value);
                battleModel.itemList.Remove(cell.itemMolde);
                UpdateData();
                break;
            case eAwardItemType.chooseEquip:
                Game.layerRoot.OpenLayer(eLayerTag.EquipAwardLayer, cell.itemMolde);
                break;
        }
    }

    public void ClickSure(System.EventArgs theArgs)
    {
        ValueArgs val = (ValueArgs)theArgs;
        // val.value is the item index that AwardLayer sends back from its model. UpdateData
        // assigned that index.
        CellAwardItem cell = itemList[val.value];
        battleModel.itemList.Remove(cell.itemMolde);
        UpdateData();
    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "exit":
                Game.layerRoot.OpenLayer(eLayerTag.MapLayer, Game.map.mapModel);
                break;
        }
    }

    public override void UpdateData(BaseModel theModel = null)
    {

        battleModel = Game.map.battleModel;
        // All slots are hidden first, so slots past a shrunk item count stay hidden after a
        // removal.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < battleModel.itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(true);
            // Indexes are renumbered on every refresh. For example, after item 0 of three is
            // removed, the old items 1 and 2 become 0 and 1.
            battleModel.itemList[i].index = i;
            itemList[i].SetModel(battleModel.itemList[i]);
        }

        // The exit button text uses content 30 when no awards remain and content 29 otherwise.
        if (battleModel.itemList.Count == 0)
        {
            exit_text.text = Tools.GetContent(30);
        }
        else {
            exit_text.text = Tools.GetContent(29);  
        }
        // The battle model is stored after every refresh, so each grant or removal is saved.
        Game.heroData.SetBattleData(battleModel);
    }

}
