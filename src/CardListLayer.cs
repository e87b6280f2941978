/*
 * Shows a scrolling list of the cards in a CardListModel and decides what clicking a card does,
 * based on the model's listType. UpdateData stores the model, scrolls to the top, sets the title
 * from the type and lays out pooled PlayCards in rows of five. A click opens CardInfoLayer in the
 * mode that matches the list type. When that dialog confirms, its click_sure broadcast reaches
 * ClickSure and this layer closes. ShowAni and HideAni fade the mask and content and slide the
 * back button, using DOTween.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CardListLayer : BaseLayer
{
    public GameObject content;
    public GameObject board_img;
    public CanvasGroup theGroup;
    public GameObject back_bt;
    public Text title_text;

    /// <summary>
    /// Set by UpdateData; both ClickCard and UpdateCardList read its cardList, so it must be
    /// assigned before any card is clicked.
    /// </summary>
    public CardListModel listModel;
    [HideInInspector]
    public int selectIndex;
    [HideInInspector]
    public List<PlayCard> cardList =
        new List<PlayCard>();

    public override void ShowAni()
    {
        this.gameObject.SetActive(true);
        Image img =
            this.gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(img, 0.0f);
        // The mask fades from 0 to 0.8 and the content group from 0 to 1, both over 0.5 seconds.
        img.DOFade(0.8f, 0.5f).SetEase(Ease.OutQuad);
        theGroup.alpha = 0;
        theGroup.DOFade(1.0f, 0.5f).SetEase(Ease.OutQuad);
        // The back button starts at x=-1250 and moves a relative +450 to x=-800, which is the
        // point HideAni starts from.
        back_bt.transform.localPosition = new Vector3(-1250, -400, 0);
        back_bt.transform.DOLocalMoveX(450, 0.6f).SetRelative().SetEase(Ease.OutQuad);
    }
    public override void HideAni(bool isAni = true)
    {
        // Passing false skips the animation and deactivates the layer at once.
        if (!isAni)
        {
            this.gameObject.SetActive(false);
            return;
        }
        Image img =
            this.gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(img, 0.8f);
        img.DOFade(0.0f, 0.4f).SetEase(Ease.OutQuad);
        theGroup.alpha = 1;
        theGroup.DOFade(0.0f, 0.4f).SetEase(Ease.OutQuad);
        back_bt.transform.localPosition = new Vector3(-800, -400, 0);
        // Moves from -800 by -450 back to -1250. The layer is deactivated only when this tween
        // completes, so the fades finish first.
        back_bt.transform.DOLocalMoveX(-450, 0.5f).SetRelative().SetEase(Ease.OutQuad).
            OnComplete(() =>
                {
                    this.gameObject.SetActive(false);
                });
    }

    public override void AddListener() {
        Game.msgMgr.AddListener(MsgEvent.click_card, ClickCard);
        Game.msgMgr.AddListener(MsgEvent.click_sure, ClickSure);
    }
    public override void RemoveListener() {
        Game.msgMgr.RemoveListener(MsgEvent.click_card, ClickCard);
        Game.msgMgr.RemoveListener(MsgEvent.click_sure, ClickSure);
    }
    /// <summary>
    /// Raised when CardInfoLayer confirms any action, so the list closes together with the dialog.
    /// </summary>
    public void ClickSure(EventArgs theArgs) {
        Hide();
    }
    public void ClickCard(EventArgs theArgs) {
        ValueArgs value = (ValueArgs)theArgs;
        CardInfoModel infoModel = null;
        // Each list type opens CardInfoLayer with the matching info type, and view-only lists open
        // it in show mode. The allCard type has no case here, so clicks in that list open nothing.
        switch (listModel.listType) {
            case eCardListType.getCardList:
            case eCardListType.ThrowCardList:
            case eCardListType.ownCardList:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.showCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
            case eCardListType.removeCard:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.destoryCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
            case eCardListType.uplvCard:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.upLvCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
            case eCardListType.copyCard:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.copyCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
            case eCardListType.changeCard:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.changeCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
            case eCardListType.chooseCard:
                infoModel =
                    CardInfoModel.Create(eCardInfoType.chooseCard, value.value, listModel.cardList[value.value].id);
                Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
                break;
        }
    }
    public override void UpdateData(BaseModel model = null) {
        this.listModel = (CardListModel)model;
        content.gameObject.GetComponent<Image>().rectTransform.anchoredPosition = Vector3.zero;
        UpdateTitle();
        UpdateCardList();
    }

    public void UpdateTitle() {
        switch (listModel.listType) {
            case eCardListType.removeCard:
                title_text.text = Tools.GetContent(1);
                break;
            case eCardListType.uplvCard:
                title_text.text = Tools.GetContent(2);
                break;
            case eCardListType.copyCard:
                title_text.text = Tools.GetContent(3);
                break;
            case eCardListType.changeCard:
                title_text.text = Tools.GetContent(17);
                break;
            case eCardListType.ownCardList:
                title_text.text = Tools.GetContent(9);
                break;
            case eCardListType.getCardList:
                title_text.text = Tools.GetContent(10);
                break;
            case eCardListType.ThrowCardList:
                title_text.text = Tools.GetContent(11);
                break;
            case eCardListType.allCard:
                title_text.text = Tools.GetContent(101);
                break;
            case eCardListType.chooseCard:
                title_text.text = Tools.GetContent(27);
                break;
        }
    }
    public void UpdateCardList() {
        int cardNum = listModel.cardList.Count;
        // Five cards fit in a row. For 6 cards, 5/5+1 gives 2 rows and a height of 280+800=1080.
        // An empty list still gets one row, because -1/5 truncates to 0.
        int num = (cardNum - 1) / 5 + 1;
        int height = 280 + 400 * num;
        Vector2 v2 = content.GetComponent<GridLayoutGroup>().cellSize;
        content.GetComponent<RectTransform>().sizeDelta =
            new Vector2(v2.x, height);
        for (int i = 0; i < cardList.Count; i++) {
            // If the pool is larger than the new list, all views are deactivated first; the loop
            // below reactivates the first cardNum views.
            if (cardList.Count > cardNum) {
                cardList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < cardNum; i++) {
            int x_index = i % 5;
            int y_index = i / 5;
            PlayCard card = null;
            if (cardList.Count <= i) {
                card = PlayCard.Create();
                card.gameObject.transform.SetParent(board_img.transform);
                Tools.ObjSetScale(card.gameObject, 1.1f);
                cardList.Add(card);
            }

            cardList[i].gameObject.SetActive(true);
            cardList[i].SetModel(listModel.cardList[i]);
            cardList[i].index = i;
            cardList[i].SetState(ePlayCardState.clickCard);

            // Columns are 320 pixels apart, centred from x=-640 to x=640, and rows step down 400
            // pixels from y=100.
            cardList[i].gameObject.transform.localPosition = new Vector3(-640 + x_index * 320, 100 - 400 * y_index, 0);
        }
    }
    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        switch (tag) {
			case "close":
                Hide();
                Game.topUi.ShowLeaveBt();
				break;
        }
    }
    void Update() { }
}
