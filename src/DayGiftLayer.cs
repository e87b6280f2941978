/*
 * Offers one piece of equipment per daily gift and lets the player take it or decline. The offered
 * id is kept in option data, so reopening before an answer shows the same item. Either answer uses
 * up a gift, clears the stored id and saves hero data.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayGiftLayer : BaseLayer
{
    public Text count_text;
    public ChooseEquipCell equipCell;

    public override void UpdateData(BaseModel theModel = null)
    {
        int num = Game.optionData.GetDayGiftNum();
        // The label shows one less than the count that GetDayGiftNum returns.
        count_text.text = Tools.GetContent(409) + (num - 1);
        int equipID = Game.optionData.GetDayEquip();
        // 0 means no item has been rolled yet. When nothing in the list matches, equipID stays 0,
        // nothing is stored and the next open rolls again.
        if (equipID == 0)
        {
            //随机配装
            int type = 2;
            int value = Random.Range(0, 100);
            // The roll 0-99 picks the first index whose threshold is above it, which gives type
            // 2+i; for example, thresholds {60, 90, 100} and a roll of 75 give type 3. When no
            // threshold is above the roll, type stays 2.
            for (int i = 0; i < ConfigData.dayEquipPer.Length; i++)
            {
                if (value < ConfigData.dayEquipPer[i])
                {
                    type = 2 + i;
                    break;
                }
            }
            Tools.ListRandom(Game.player.AllEquipList);
            for (int i = 0; i < Game.player.AllEquipList.Count; i++)
            {
                TEquip tableData = TableData.TEquipData[Game.player.AllEquipList[i]];
                if (tableData.type == type)
                {
                    equipID = tableData.id;
                    Game.optionData.SetDayEquip(equipID);
                    break;
                }
            }
        }
        equipCell.UpdateInfo(equipID);
    }

    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                // The id is read before SetDayEquip(0) clears it; GetEquip receives that saved
                // value.
                int theEquipID = Game.optionData.GetDayEquip();
                Game.optionData.ReduceDayGiftNum();
                Game.optionData.SetDayEquip(0);
                Game.heroData.isGetDayGift = true;
                Game.heroData.Save();
                Game.player.GetEquip(theEquipID);
                Hide();
                Game.topUi.ShowLeaveBt();
                break;
            case "cancel":
                Game.optionData.ReduceDayGiftNum();
                Game.optionData.SetDayEquip(0);
                Game.heroData.isGetDayGift = true;
                Game.heroData.Save();
                Hide();
                Game.topUi.ShowLeaveBt();
                break;
        }
    }
    void Update() { }
}
