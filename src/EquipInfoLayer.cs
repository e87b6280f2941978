/*
 * Shows a single equipment card in one of two modes chosen by the model's type. In shop mode it
 * shows the gem price, red when the price exceeds the player's gems, along with confirm and cancel
 * buttons. Any other type hides the price and confirm, centres cancel, and shows the description
 * only when the lock model reports the equipment open. Confirming rechecks the price, then closes
 * the layer and broadcasts click_sure with the model's index.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EquipInfoLayer : BaseLayer {

    public Text title_text;
    public Button sure_bt;
    public Button cancel_bt;
    public Text price_text;
    public ChooseEquipCell infoCell;

    public EquipInfoModel theModel;

    public override void UpdateData(BaseModel model = null)
    {
        theModel = (EquipInfoModel)model;
        if (theModel.type == eEquipInfoType.shopEquip)
        {
            title_text.text = Tools.GetContent(412);
            price_text.gameObject.SetActive(true);
            // Appending string.Empty turns the integer price into text.
            price_text.text = theModel.price + string.Empty;
            sure_bt.gameObject.SetActive(true);
            sure_bt.gameObject.transform.localPosition = new Vector3(140,-330,0);
            cancel_bt.gameObject.SetActive(true);
            cancel_bt.gameObject.transform.localPosition = new Vector3(-140, -330, 0);
            if (theModel.price > Game.heroData.gemNum)
            {
                price_text.color = Color.red;
            }
            else
            {
                price_text.color = Color.green;
            }
            // In shop mode the card is always shown unlocked, whatever the lock model holds.
            infoCell.SetLockState(eCardLockState.open);
            infoCell.UpdateInfo(theModel.equipID);
            infoCell.IsShowDes(false);
            infoCell.IsShowDes(true);
        }
        else {
            title_text.text = Tools.GetContent(413);
            price_text.gameObject.SetActive(false);
            sure_bt.gameObject.SetActive(false);
            cancel_bt.gameObject.SetActive(true);
            cancel_bt.gameObject.transform.localPosition = new Vector3(0, -330, 0);
            eCardLockState st = Game.lockEquipModel.GetEquipState(theModel.equipID);
            infoCell.SetLockState(st);
            infoCell.UpdateInfo(theModel.equipID);
            infoCell.IsShowDes(false);
            if (st == eCardLockState.open)
            {
                infoCell.IsShowDes(true);
            }
        }
    }


    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                // The price is checked again on confirm. When the gems fall short a tip is shown
                // and the layer stays open.
                if (theModel.price > Game.heroData.gemNum)
                {
                    Game.ShowTips(8);
                    return;
                }
                Hide(true);
                ValueArgs args = new ValueArgs();
                // The listener receives the index the model was created with.
                args.value = theModel.index;
                Game.msgMgr.SendMsg(MsgEvent.click_sure, args);
                Game.topUi.ShowLeaveBt();
                break;
            case "cancel":
                Hide(true);
                break;
        }
    }
}
