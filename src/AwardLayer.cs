/*
 * Shows a board of award cards, lets the player select at most one, and adds the selected card to
 * the player's own group when the player confirms. UpdateData fills reused PlayCard objects from
 * the SaveAwardItemModel's card list and clears the selection. ClickCard receives the click_card
 * message registered in AddListener, then updates selectIndex and the highlight. On "sure",
 * OnButtonClick reads selectIndex, grants the card and sends click_sure with the item model's
 * index. AwardListLayer then removes that award entry. ShowAni replaces the base animation and
 * opens a teaching layer while CheckTeach(3) is false.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 选择卡牌窗口
/// </summary>
public class AwardLayer : BaseLayer
{
    public GameObject board;

    public SaveAwardItemModel itemModel;
    /// <summary>
    /// Cards are created once and reused by later UpdateData calls. ClickCard treats the message
    /// value as an index into this list, and UpdateData sets each card's index to match its
    /// position.
    /// </summary>
    [HideInInspector] public List<PlayCard> cardList = new List<PlayCard>();
    /// <summary>
    /// -1 means no card is selected; UpdateData resets it to -1 on every refresh.
    /// </summary>
    [HideInInspector]
    public int selectIndex = -1;

    public override void ShowAni()
    {
        gameObject.SetActive(true);
        // Unlike BaseLayer.ShowAni, the mask is set straight to full alpha with no fade.
        Image floor = gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(floor, 1);


        GameObject go = gameObject.transform.FindChild("board").gameObject;
        Tools.ObjSetScale(go, 0.859f);
        // The board pops from 0.859 to 1.03 scale over 0.25 s, then settles to 1.0 over 0.05 s.
        Sequence oSeq = DOTween.Sequence();
        Tweener tweener1 = go.transform.DOScale(1.03f, 0.25f);
        Tweener tweener2 = go.transform.DOScale(1.0f, 0.05f);

        tweener1.SetEase(Ease.OutSine);
        tweener2.SetEase(Ease.OutSine);
        oSeq.Append(tweener1);
        oSeq.Append(tweener2);


        if (!Game.optionData.CheckTeach(3))
        {
            Game.layerRoot.OpenLayer(eLayerTag.TeachLayer, ValueModel.Create(302));
        }

    }
    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_card, ClickCard);
    }
    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.click_card, ClickCard);
    }

    public void ClickCard(System.EventArgs theArgs)
    {
        ValueArgs val = (ValueArgs)theArgs;

        // Clicking the selected card again deselects it. For example, with selectIndex 1 and value
        // 1 the index becomes -1, and the loop below unhighlights every card.
        if(selectIndex== val.value)
        {
            selectIndex=-1;
        }
        else {
            selectIndex = val.value;        
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            if (i != selectIndex)
            {
                cardList[i].IsShowDes(false);
                cardList[i].SetSelect(false);
            }
            else
            {
                cardList[i].IsShowDes(true);
                // Moving the card to the end of its parent's children draws it over the other
                // cards.
                cardList[i].transform.SetAsLastSibling();
                cardList[i].SetSelect(true);
            }
        }
    }

    public override void UpdateData(BaseModel theModel = null)
    {

        itemModel = (SaveAwardItemModel)theModel;
        selectIndex = -1;

        // Each pass reads itemModel.cardList[i], so the model must hold at least
        // ConfigData.awardCardNum cards. Cards beyond the list's current size are created here.
        for (int i = 0; i < ConfigData.awardCardNum; i++)
        {

            PlayCard card = null;
            if (i >= cardList.Count)
            {
                card = PlayCard.Create();
                card.gameObject.transform.SetParent(board.transform);
                Tools.ObjSetScale(card.gameObject, 1.3f);
                // x = (i - 1) * 400 gives -400, 0 and 400 for i = 0, 1 and 2, so the row is
                // centred on index 1.
                card.gameObject.transform.localPosition = new Vector3((i - 1) * 400, 10, 0);
                cardList.Add(card);
            }
            else
            {
                card = cardList[i];
            }


            CardModel model = CardModel.Create(itemModel.cardList[i].cardID);
            card.SetModel(model);
            card.index = i;
            card.SetState(ePlayCardState.clickCard);



            // Each shown card's lock state is set to unkonw, and the whole lock data is saved
            // again after every card.
            Game.lockCardModel.SetCardState(model.id, eCardLockState.unkonw);
            Game.optionData.SetLockCardData(Game.lockCardModel.ToStringData());  
        }

    }
    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                // In the start scene, confirming clears the boss flag and the award array before
                // the pick is handled.
                if (Game.sceneMgr.nowSceneTag == eSceneTag.start)
                {
                    Game.optionData.SetSeeBoss(false);
                    Game.optionData.ResetAwardArray();
                }
                if (selectIndex >= 0)
                {
                    // The card's id goes into a one-element list for GetCardToOwnGroup. Its name
                    // builds the logged event key "奖励/name".
                    TCard theCardData = cardList[selectIndex].cardModel.tableData;

                    List<int> theList = new List<int>();
                    theList.Add(theCardData.id);

                    string theEvent = "奖励" + "/" + theCardData.name;
                    Obberel.AppLogger.onEvent(theEvent, "@last");

                    Game.player.GetCardToOwnGroup(theList);
                    // The layer hides before sending click_sure. The listening list layer uses
                    // itemModel.index to remove the award it opened this layer for.
                    Hide();
                    Game.msgMgr.SendMsg(MsgEvent.click_sure, ValueArgs.Create(itemModel.index));
                }
                else {
                    // Confirming with no card selected only closes the layer. No click_sure is
                    // sent, so the award entry stays in the list.
                    Hide();
                    if (Game.sceneMgr.nowSceneTag == eSceneTag.start)
                    {
                        Game.topUi.ShowLeaveBt();
                    }
                }
                break;
            case "close":
                Hide();
                if (Game.sceneMgr.nowSceneTag == eSceneTag.start)
                {
                    Game.optionData.SetSeeBoss(false);
                    Game.optionData.ResetAwardArray();
                    Game.topUi.ShowLeaveBt();
                }
                break;
        }
    }
}
