/*
 * Shows one or two cards in a dialog whose layout and confirm action depend on CardInfoModel.type.
 * Layers such as CardBookLayer and CardListLayer open it for a clicked card. UpdateData resets a
 * pool of two PlayCards and the buttons, then arranges them for the requested mode. In change
 * mode, a repeating invoke keeps replacing the second card at random. On "sure", OnButtonClick
 * applies the mode's effect through Game.player, Game.map and GetCardLayer, hides itself and
 * broadcasts click_sure with the model's index; CardListLayer closes in response.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardInfoLayer : BaseLayer
{
    public GameObject board_img;
    public Text title_text;
    public GameObject arrow_img;
    public Button sure_bt;
    public Button cancel_bt;
    public Text price_text;
    public PlayCard cardTwo;

    /// <summary>
    /// The model passed to the last UpdateData call; OnButtonClick reads its type, cardID, price
    /// and index.
    /// </summary>
    CardInfoModel theModel;
    public List<PlayCard> cardList =
        new List<PlayCard>();
    public override void UpdateData(BaseModel model = null)
    {
        this.theModel = (CardInfoModel)model;
        // Moves the dialog to the end of its parent's children so it draws above the layer that
        // opened it.
        this.gameObject.transform.SetAsLastSibling();
        // Two views are created on the first open only, then reused. Each call hides both and puts
        // them back at x=-425 and x=0, so every case below starts from the same state and turns on
        // only the views it needs.
        for (int i = 0; i < 2; i++)
        {
            PlayCard card = null;
            if (cardList.Count <= i)
            {
                card = PlayCard.Create();
                card.gameObject.transform.SetParent(board_img.transform);
                Tools.ObjSetScale(card.gameObject, 1.3f);
                cardList.Add(card);
            }
            cardList[i].SetState(ePlayCardState.showCard);
            cardList[i].gameObject.SetActive(false);
            cardList[i].gameObject.transform.localPosition = new Vector3((i - 1) * 425, 50, 0);
        }

        // Shared defaults that the cases below override: arrow hidden, both buttons visible 140
        // pixels either side of centre, descriptions and price hidden.
        arrow_img.SetActive(false);
        sure_bt.gameObject.SetActive(true);
        sure_bt.gameObject.transform.localPosition = new Vector3(140, -330, 0);
        cancel_bt.gameObject.SetActive(true);
        cancel_bt.gameObject.transform.localPosition = new Vector3(-140, -330, 0);
        cardList[0].IsShowDes(false);
        cardList[1].IsShowDes(false);
        price_text.gameObject.SetActive(false);

        switch (theModel.type)
        {
            case eCardInfoType.showCard:
                //不可用操作
                title_text.text = Tools.GetContent(12);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(0, 50, 0);
                eCardLockState state = Game.lockCardModel.GetCardState(theModel.cardID);
                cardList[0].SetLockState(state);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                // Show mode has no confirm action, so only cancel stays, moved to the centre.
                sure_bt.gameObject.SetActive(false);
                cancel_bt.gameObject.transform.localPosition = new Vector3(0, -330, 0);
                // The description is shown only for cards whose lock state is open.
                if (state == eCardLockState.open)
                {
                    cardList[0].IsShowDes(true);
                }
                break;
            case eCardInfoType.destoryCard:
                title_text.text = Tools.GetContent(4);
                cardList[0].gameObject.SetActive(true);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].gameObject.transform.localPosition = new Vector3(0, 50, 0);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[0].IsShowDes(true);
                break;
            case eCardInfoType.upLvCard:
                title_text.text = Tools.GetContent(5);
                arrow_img.SetActive(true);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(-250, 50, 0);
                cardList[1].gameObject.SetActive(true);
                cardList[1].gameObject.transform.localPosition = new Vector3(250, 50, 0);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[1].SetLockState(eCardLockState.open);
                // The right-hand card is the table entry with the next id, which is also the id
                // that the sure branch passes to GetCardLayer after UpLvCard.
                cardList[1].SetModel(CardModel.Create(theModel.cardID + 1));
                cardList[1].IsShowDes(true);
                break;
            case eCardInfoType.copyCard:
                title_text.text = Tools.GetContent(6);
                arrow_img.SetActive(true);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(-250, 50, 0);
                cardList[1].gameObject.SetActive(true);
                cardList[1].gameObject.transform.localPosition = new Vector3(250, 50, 0);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[1].SetLockState(eCardLockState.open);
                cardList[1].SetModel(CardModel.Create(theModel.cardID));
                cardList[1].IsShowDes(true);
                break;
            case eCardInfoType.buyCard:
                title_text.text = Tools.GetContent(13);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(0, 50, 0);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[0].IsShowDes(true);
                price_text.gameObject.SetActive(true);
                price_text.text = theModel.price + string.Empty;
                // The price turns red when the player's gems cannot cover it; the sure branch
                // repeats this check before it accepts.
                if (theModel.price > Game.heroData.gemNum)
                {
                    price_text.color = Color.red;
                }
                else {
                    price_text.color = Color.green;
                }
                break;
            case eCardInfoType.changeCard:
                title_text.text = Tools.GetContent(18);
                arrow_img.SetActive(true);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(-250, 50, 0);
                cardList[1].gameObject.SetActive(true);
                cardList[1].gameObject.transform.localPosition = new Vector3(250, 50, 0);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[1].SetLockState(eCardLockState.open);
                cardList[1].SetModel(CardModel.Create(theModel.cardID));
                // Every 0.15 seconds changeCard swaps the right-hand card for a random one. Both
                // buttons call CancelInvoke to stop it.
                this.InvokeRepeating("changeCard",0.15f,0.15f);
                break;
            case eCardInfoType.chooseCard:
                title_text.text = Tools.GetContent(44);
                cardList[0].gameObject.SetActive(true);
                cardList[0].gameObject.transform.localPosition = new Vector3(0, 50, 0);
                cardList[0].SetLockState(eCardLockState.open);
                cardList[0].SetModel(CardModel.Create(theModel.cardID));
                cardList[0].IsShowDes(true);
                break;
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so every index is valid as long as
    /// Game.player.AllCardList has at least one entry.
    /// </summary>
    void changeCard()
    {
        int radom = UnityEngine.Random.Range(0, Game.player.AllCardList.Count);
        cardList[1].SetModel(CardModel.Create(Game.player.AllCardList[radom]));
    }


    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        switch (tag) {
            case "sure":
                switch (theModel.type)
                {
                    // Destroy mode finishes the room, removes the card and, inside the shop scene,
                    // also calls the shop's RemoveCard before it shows the removal in
                    // GetCardLayer.
                    case eCardInfoType.destoryCard:
                        Game.map.FinishRoom();
                        Game.player.RemoveCard(theModel.cardID);
                        //在商店销毁卡牌
                        if (Game.sceneMgr.nowSceneTag == eSceneTag.shop)
                        {
                            ShopScene scene = (ShopScene)Game.sceneMgr.runningScene;
                            scene.RemoveCard();
                        }
                        GetCardListModel model = GetCardListModel.Create(eGetType.removeCard);
                        model.AddCard(theModel.cardID);
                        Game.layerRoot.OpenLayer(eLayerTag.GetCardLayer, model);
                        break;
                    case eCardInfoType.upLvCard:
                        Game.map.FinishRoom();
                        Game.player.UpLvCard(theModel.cardID);
                        GetCardListModel model1 = GetCardListModel.Create(eGetType.uplvCard);
                        model1.AddCard(theModel.cardID + 1);
                        Game.layerRoot.OpenLayer(eLayerTag.GetCardLayer, model1);
                        break;
                    case eCardInfoType.copyCard:
                    // Copy and choose both add the shown card id to the player's own group; the
                    // list holds just that one id.
                    case eCardInfoType.chooseCard:
                        List<int> chooseList = new List<int>();
                        chooseList.Add(theModel.cardID);
                        Game.player.GetCardToOwnGroup(chooseList);
                        break;
                    case eCardInfoType.buyCard:
                        if (theModel.price > Game.heroData.gemNum)
                        {
                            Game.ShowTips(8);
                            // With too few gems the method returns before Hide, so the dialog
                            // stays open and click_sure is not sent.
                            return;
                        }
                        GetCardListModel model2 = GetCardListModel.Create(eGetType.getCard);
                        model2.AddCard(theModel.cardID);
                        Game.layerRoot.OpenLayer(eLayerTag.GetCardLayer, model2);
                        break;
                    case eCardInfoType.changeCard:
                        //交换卡牌
                        Game.player.RemoveCard(theModel.cardID, false);
                        List<int> changeList = new List<int>();
                        // The card gained is whichever id the right-hand view shows when sure is
                        // pressed, which is the last random pick of changeCard.
                        changeList.Add(cardList[1].cardModel.tableData.id);
                        Game.player.GetCardToOwnGroup(changeList);
                        Game.map.FinishRoom();
                        break;
                }
                // Stops the changeCard repeat before hiding; other modes have nothing scheduled,
                // so the call changes nothing there.
                this.CancelInvoke();
                Hide();
                ValueArgs theArgs = new ValueArgs();
                // Passes the index from CardInfoModel on to click_sure listeners such as
                // CardListLayer.ClickSure.
                theArgs.value = theModel.index;
                if (Game.sceneMgr.nowSceneTag == eSceneTag.fire)
                {
                    //先计算升级
                    Game.heroData.SetFireData(true);
                    FireScene scene = (FireScene)Game.sceneMgr.runningScene;
                    scene.checkState();
                }
                Game.msgMgr.SendMsg(MsgEvent.click_sure, theArgs);
                Game.topUi.ShowLeaveBt();
                break;
            case "cancel":
                this.CancelInvoke();
                Hide();
                break;
        }
    }



    void Update() { }
}
