/*
 * Shows a paged card catalogue that is split into three tabs. Opening the layer calls UpdateData,
 * which resets the tab and the upgrade toggle and leads through ChangeUp into ChangePage.
 * ChangePage rebuilds cardIdList from TableData.TCardData, sizes the scroll content and restarts
 * loading. LoadCard then binds at most 15 pooled PlayCards per call: ChangePage calls it once and
 * Update calls it again on every frame until LoadCount reaches the list size. ReSetShow hides
 * loaded cards whose world y lies outside -7..6. Clicking a card opens CardInfoLayer in show mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardBookLayer : BaseLayer
{
    /// <summary>
    /// Scroll content; ChangePage resets its anchored position and sets its height to fit the card
    /// rows.
    /// </summary>
    public GameObject content;
    public GameObject board_img;
    public GameObject point_img;
    /// <summary>
    /// Tab buttons, where each index matches a pageIndex value (0, 1 or 2).
    /// </summary>
    public List<Button> buttonList;

    private int pageIndex;
    private bool isUp;
    /// <summary>
    /// Pooled card views reused across page changes; entry i shows cardIdList[i] once LoadCard has
    /// reached it.
    /// </summary>
    List<PlayCard> cardList = new List<PlayCard>();
    List<CardModel> cardIdList = new List<CardModel>();
    /// <summary>
    /// Number of entries of cardIdList already bound to views; it goes back to 0 on each page
    /// change so LoadCard rebinds from the start.
    /// </summary>
    int LoadCount;
    public override void ShowAni() {
        this.gameObject.SetActive(true);
    }
    public override void HideAni(bool isAni = true) {
        this.gameObject.SetActive(false);
    }
    public override void AddListener() {
        Game.msgMgr.AddListener(MsgEvent.click_card, ClickCard);
    }
    public override void RemoveListener() {
        Game.msgMgr.RemoveListener(MsgEvent.click_card, ClickCard);
    }
    /// <summary>
    /// value.value is the PlayCard.index that LoadCard assigned, so it indexes cardIdList for the
    /// page now shown.
    /// </summary>
    public void ClickCard(EventArgs theArgs) {
        ValueArgs value = (ValueArgs)theArgs;
        CardInfoModel infoModel = CardInfoModel.Create(eCardInfoType.showCard, value.value, cardIdList[value.value].id);
        Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, infoModel);
    }
    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "close":
                Hide();
                break;
            case "zhanshi":
                pageIndex = 0;
                ChangePage();
                break;
            case "zhuangtai":
                pageIndex = 1;
                ChangePage();
                break;
            case "zuzhou":
                pageIndex = 2;
                ChangePage();
                break;
            case "up":
                // The toggle keeps the current tab; ChangeUp passes true on to ChangePage, so the
                // scroll position is kept.
                isUp = !isUp;
                ChangeUp();
                break;
        }
    }
    public override void UpdateData(BaseModel theModel = null) {
        this.pageIndex = 0;
        this.isUp = false;
        // Passing false makes ChangePage reset the scroll position when the layer opens.
        ChangeUp(false);
    }

    public void ChangeUp(bool islast = true)
    {
        if (isUp)
        {
            point_img.SetActive(true);
        }
        else
        {
            point_img.SetActive(false);
        }
        ChangePage(islast);
    }
    /// <summary>
    /// touchUp true keeps the current scroll offset, and false scrolls back to the top.
    /// </summary>
    public void ChangePage(bool touchUp = false){
        if (!touchUp)
        {
            content.gameObject.GetComponent<Image>().rectTransform.anchoredPosition = Vector3.zero;
        }
        for (int i = 0; i < buttonList.Count; i++) {
            if (i == pageIndex) {
                buttonList[i].interactable = false;
                buttonList[i].gameObject.transform.FindChild("Image").gameObject.SetActive(true);
            } else {
                buttonList[i].interactable = true;
                buttonList[i].gameObject.transform.FindChild("Image").gameObject.SetActive(false);
            }
        }
        cardIdList.Clear();
        switch (pageIndex) {
            case 0:
                foreach (var v in TableData.TCardData)
                {
                    // On the first tab, ids ending in 1 are listed when isUp is false and ids
                    // ending in 2 when it is true. Only cards whose owner equals 10001 plus
                    // pageIndex are kept.
                    if (!isUp)
                    {
                        if (v.Value.owner == 10001 + pageIndex && v.Key % 10 == 1)
                        {
                            CardModel model = CardModel.Create(v.Key);
                            cardIdList.Add(model);
                        }
                    }
                    else
                    {
                        if (v.Value.owner == 10001 + pageIndex && v.Key % 10 == 2)
                        {
                            CardModel model = CardModel.Create(v.Key);
                            cardIdList.Add(model);
                        }
                    }
                }
                cardIdList.Sort(Tools.CompareCardModel);
                break;
            // The other two tabs filter by card type only, ignore isUp and keep the table's order
            // without sorting.
            case 1:
                foreach (var v in TableData.TCardData)
                {
                    if (v.Value.type == (int)eHeroCardType.ZhuangTai)
                    {
                        CardModel model = CardModel.Create(v.Key);
                        cardIdList.Add(model);
                    }
                }
                break;
            case 2:
                foreach (var v in TableData.TCardData)
                {
                    if (v.Value.type == (int)eHeroCardType.ZuZhou)
                    {
                        CardModel model = CardModel.Create(v.Key);
                        cardIdList.Add(model);
                    }
                }
                break;
        }
        int cardNum = cardIdList.Count;
        // Five cards fit in a row. For 12 cards, (11)/5+1 gives 3 rows and a height of
        // 100+1200=1300. With 0 cards, integer division truncates -1/5 to 0, so one row (height
        // 500) is still reserved.
        int num = (cardNum - 1) / 5 + 1;
        int height = 100 + 400 * num;
        Vector2 v2 = content.GetComponent<GridLayoutGroup>().cellSize;
        content.GetComponent<RectTransform>().sizeDelta =
            new Vector2(v2.x, height);
        // When the pool holds more views than the new page needs, every pooled view is made
        // invisible. The reload and ReSetShow(true) below then make the first batch visible again,
        // while views past cardNum stay hidden.
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList.Count > cardNum)
            {
                cardList[i].group.alpha = 0;
            }
        }
        LoadCount = 0;
        this.LoadCard();
        // isFirst forces alpha 1 on the batch just loaded, before the position check runs in the
        // next Update.
        ReSetShow(true);
    }
    void ReSetShow(bool isFirst = false) {
        for (int i = 0; i < LoadCount; i++) {
            if(isFirst){
                 cardList[i].group.alpha = 1;
                continue;
            }
            // Loaded cards are shown only while their world-space y lies within -7..6; outside
            // that band their alpha is set to 0.
            if (cardList[i].transform.position.y > 6 || cardList[i].transform.position.y < -7)
            {
                cardList[i].group.alpha = 0;
            }
            else
            {
                cardList[i].group.alpha = 1;
            }
        }
    }

    void LoadCard()
    {
        // Binds at most 15 cards per call. With 37 cards, successive calls bind indices 0-14,
        // 15-29 and then 30-36; after that LoadCount equals the count and later calls do nothing.
        int begin = LoadCount;
        int end = begin + 15;
        if (end > cardIdList.Count) {
            end = cardIdList.Count;
        }
        if (LoadCount < cardIdList.Count) {
            for (int i = begin; i < end; i++)
            {
                int x_index = i % 5;
                int y_index = i / 5;
                PlayCard card = null;
                // The pool only grows: a new view is created only when index i has no view yet.
                if (cardList.Count <= i)
                {
                    card = PlayCard.Create();
                    card.gameObject.transform.SetParent(board_img.transform);
                    Tools.ObjSetScale(card.gameObject, 1.1f);
                    cardList.Add(card);
                }
                cardList[i].SetLockState(Game.lockCardModel.GetCardState(cardIdList[i].id));
                cardList[i].SetModel(cardIdList[i]);
                cardList[i].index = i;
                cardList[i].SetState(ePlayCardState.clickCard);
                // Grid of 305-pixel columns and 400-pixel rows. For example, i=7 gives column 2
                // and row 1, which places the card at (0, -200).
                cardList[i].gameObject.transform.localPosition = new Vector3(-610 + x_index * 305, 200 - 400 * y_index, 0);
                LoadCount++;
            }
        }
    }
    void Update() {
        LoadCard();
        ReSetShow();
    }
}
