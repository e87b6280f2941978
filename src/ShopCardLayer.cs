/*
 * Shows the shop's card offers from a ShopModel as rows of CellCard cells, each with a price
 * label, and handles buying them. UpdateData reuses the existing cells when the same shop (same
 * section and index) is shown again, and destroys them for a different shop so they can be
 * rebuilt. Clicking a card opens CardInfoLayer with the cell's slot index. The click_sure reply
 * carries the same index back, and ClickSure then adds the card, takes the gems, marks the offer
 * as bought and saves the shop. UpdateSell redraws the sold-out overlays from the isBuy flags.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ShopCardLayer : BaseLayer
{
    public GameObject content;
    public GameObject board;
    public ShopModel shopModel;
    [HideInInspector]
    public List<CellCard> cardList = new List<CellCard>();
    [HideInInspector]
    public List<GameObject> priceList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> itemList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> sellList = new List<GameObject>();
    private int index = -1;

    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_card, ClickCard);
        Game.msgMgr.AddListener(MsgEvent.click_sure, ClickSure);
    }

    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.click_card, ClickCard);
        Game.msgMgr.RemoveListener(MsgEvent.click_sure, ClickSure);
    }

    public override void UpdateData(BaseModel theModel = null)
    {

        // The model must be a ShopModel. On the first call shopModel is still null, so nothing is
        // torn down.
        ShopModel model = (ShopModel)theModel;
        if (shopModel != null)
        {
            // The card and price lists are destroyed together, by index, so they must always have
            // the same length.
            if (shopModel.section != model.section || shopModel.index != model.index)
            {
                if (cardList.Count > 0)
                {
                    for (int i = 0; i < cardList.Count; i++)
                    {
                        Destroy(cardList[i].gameObject);
                        Destroy(priceList[i].gameObject);
                    }
                    cardList.Clear();
                    priceList.Clear();
                }
            }
        }
        shopModel = model;
        // determine the number of items that will be displayed
        if (itemList.Count == 0)
        {
            // The two row containers are made only once, and the content height is set to two cell
            // heights. With three cards per row this holds up to six offers, because itemIndex = i
            // / 3 picks the row (offer 4 goes to row 1).
            int itemCount = 2;
            for (int i = 0; i < itemCount; i++)
            {
                GameObject item = Instantiate(Resources.Load("ui/cell/cardItem")) as GameObject;
                item.transform.SetParent(content.transform);
                item.transform.localScale = Vector3.one;
                itemList.Add(item);
            }
            Vector2 cellSize = content.GetComponent<GridLayoutGroup>().cellSize;
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize.x, cellSize.y * itemCount);
        }
        // The count is read before the loop, so cells are created only when the list was empty at
        // the start. When cells are reused, the model must have no more offers than there are
        // cells.
        int cardListCount = cardList.Count;
        Tools.ListRandom<int>(Game.player.AllCardList);
        for (int i = 0; i < shopModel.cardObjList.Count; i++)
        {
            ShopObjModel obj = shopModel.cardObjList[i];
            int itemPosY = i % 3;
            int itemIndex = i / 3;
            CellCard card = null;
            GameObject price = null;
            if (cardListCount == 0)
            {
                card = CellCard.Create();
                card.gameObject.transform.SetParent(itemList[itemIndex].transform);
                Tools.ObjSetScale(card.gameObject, 1.15f);
                // i % 3 gives x = -370, 0, 370 within a row, and each price label sits 210 units
                // below its card.
                card.gameObject.transform.localPosition = new Vector3(-370 + 370 * (i % 3), 0, 0);
                cardList.Add(card);
                price = Instantiate(Resources.Load("ui/cell/price_text")) as GameObject;
                price.transform.SetParent(itemList[itemIndex].transform);
                price.transform.localPosition = new Vector3(-370 + 370 * (i % 3), -210, 0);
                Tools.ObjSetScale(price, 0.85f);
                priceList.Add(price);
            }
            // A bought offer is shown but cannot be clicked.
            if (obj.isBuy)
            {
                cardList[i].SetClick(false);
            }
            cardList[i].UpdateInfo(obj.objID);
            cardList[i].index = i;
            // Each offered card's lock state is set to the "unkonw" state, and the lock model is
            // stored in option data again for every card.
            Game.lockCardModel.SetCardState(obj.objID, eCardLockState.unkonw);
            Game.optionData.SetLockCardData(Game.lockCardModel.ToStringData());
            Text price_text = priceList[i].GetComponent<Text>();
            price_text.text = obj.price + string.Empty;
            // A price equal to the gem count counts as affordable: 60 gems and a price of 60 shows
            // green. These colors are only updated here, not after a purchase.
            if (obj.price > Game.heroData.gemNum)
            {
                price_text.color = Color.red;
            }
            else
            {
                price_text.color = Color.green;
            }
        }
        UpdateSell();
    }

    public void ClickCard(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        // args.value is the slot index set on the cell, so it picks both the offer and its price.
        CardInfoModel model = CardInfoModel.Create(eCardInfoType.buyCard, args.value, shopModel.cardObjList[args.value].objID);
        model.price = shopModel.cardObjList[args.value].price;
        Game.layerRoot.OpenLayer(eLayerTag.CardInfoLayer, model);
    }

    public void UpdateSell()
    {
        // All overlays are destroyed and rebuilt each time. Each one is parented to its card, so
        // it keeps the card's position and scale.
        for (int i = 0; i < sellList.Count; i++)
        {
            Destroy(sellList[i].gameObject);
        }
        sellList.Clear();
        for (int i = 0; i < shopModel.cardObjList.Count; i++)
        {
            if (shopModel.cardObjList[i].isBuy)
            {
                GameObject sell = Instantiate(Resources.Load("ui/cell/Cell_sellOut")) as GameObject;
                sell.transform.SetParent(cardList[i].transform);
                sell.transform.localScale = Vector3.one;
                sell.transform.localPosition = Vector3.zero;
                sellList.Add(sell);
            }
        }
    }

    public void ClickSure(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        // The cell is disabled first, so it cannot be bought again while the shop stays open.
        cardList[args.value].SetClick(false);
        List<int> tempList = new List<int>();
        // The card id comes from the cell's tableData, which UpdateInfo filled from the offer's
        // objID.
        tempList.Add(cardList[args.value].tableData.id);
        Game.player.GetCardToOwnGroup(tempList);
        // The price is charged as a negative gem change. No gem check is made here.
        Game.player.ChangeGem(-shopModel.cardObjList[args.value].price);
        shopModel.cardObjList[args.value].isBuy = true;
        // Saving the shop writes hero.dat, so the isBuy flag survives a reload.
        Game.heroData.SetShopData(shopModel);
        UpdateSell();
        string str = "购买/" + cardList[args.value].tableData.name;
        Obberel.AppLogger.onEvent(str, "@last");

        Game.player.equipControl.CheckEquip(305, null);

    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            // Closing hides the layer and shows the top bar's leave button again.
            case "close":
                Hide(true);
                Game.topUi.ShowLeaveBt();
                break;
            default:
                break;
        }
    }

    private void Update()
    {
       
    }
}
