/*
 * Shows the shop's equipment offers from a ShopModel as ChooseEquipCell cells in one row, each
 * with a price label, and handles buying them. UpdateData reuses the cells when the same shop
 * (same section and index) comes back, and destroys them for a different shop. A click_Cell opens
 * EquipInfoLayer in shop mode with the slot index. The click_sure reply gives the item to the
 * player, takes its price, marks it as bought, saves the shop and redraws the sold-out overlays.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Obberel;

public class ShopEquipLayer : BaseLayer
{
    public GameObject content;
    public GameObject board;
    public ShopModel shopModel;
    [HideInInspector]
    public List<ChooseEquipCell> equipList = new List<ChooseEquipCell>();
    [HideInInspector]
    public List<GameObject> priceList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> itemList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> sellList = new List<GameObject>();
    private int index = -1;

    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_Cell, ClickCell);
        Game.msgMgr.AddListener(MsgEvent.click_sure, ClickSure);
    }

    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.click_Cell, ClickCell);
        Game.msgMgr.RemoveListener(MsgEvent.click_sure, ClickSure);
    }

    public override void UpdateData(BaseModel theModel = null)
    {
        // The model must be a ShopModel. On the first call there is no previous shop, so nothing
        // is destroyed.
        ShopModel model = (ShopModel)theModel;
        if (shopModel != null)
        {
            // The equipment cells and price labels are destroyed together, by index, so both lists
            // must have the same length.
            if (shopModel.section != model.section || shopModel.index != model.index)
            {
                if (equipList.Count > 0)
                {
                    for (int i = 0; i < equipList.Count; i++)
                    {
                        Destroy(equipList[i].gameObject);
                        Destroy(priceList[i].gameObject);
                    }
                    equipList.Clear();
                    priceList.Clear();
                }
            }
        }
        shopModel = model;
        // determine the number of items that will be displayed
        if (itemList.Count == 0)
        {
            // Only one row container is created, once. All equipment cells go into itemList[0],
            // and the content height is set to one cell.
            int itemCount = 1;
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
        // Cells are created only when the list was empty before the loop. When cells are reused,
        // the model must have no more offers than there are cells.
        int equipListCount = equipList.Count;
        Tools.ListRandom<int>(Game.player.AllEquipList);
        for (int i = 0; i < shopModel.equipObjList.Count; i++)
        {
            ShopObjModel obj = shopModel.equipObjList[i];
            ChooseEquipCell equip = null;
            GameObject price = null;
            if (equipListCount == 0)
            {
                equip = ChooseEquipCell.Create();
                equip.gameObject.transform.SetParent(itemList[0].transform);
				Tools.ObjSetScale(equip.gameObject, 1.4f);
                // Cells are spaced 390 apart (x = -390, 0, 390) and raised 26. Their price labels
                // use a 370 spacing and sit at -230, so the labels are placed on their own grid.
                equip.gameObject.transform.localPosition = new Vector3(-390 + 390 * i, 26, 0);
                equipList.Add(equip);
                price = Instantiate(Resources.Load("ui/cell/price_text")) as GameObject;
                price.transform.SetParent(itemList[0].transform);
                price.transform.localPosition = new Vector3(-370 + 370 * (i % 3), -230, 0);
                Tools.ObjSetScale(price, 0.85f);
                priceList.Add(price);
            }
            // A bought offer stays on display but cannot be clicked.
            if (obj.isBuy)
            {
                equipList[i].SetClick(false);
            }
            equipList[i].UpdateInfo(obj.objID);
            equipList[i].index = i;
            // Each offered item's lock state is set to "unkonw", and the equipment lock model is
            // stored in option data for every item.
            Game.lockEquipModel.SetEquipState(obj.objID, eCardLockState.unkonw);
            Game.optionData.SetLockEquipData(Game.lockEquipModel.ToStringData());
            Text price_text = priceList[i].GetComponent<Text>();
            price_text.text = obj.price + string.Empty;
            // A price equal to the gem count shows green. The colors are not updated after a
            // purchase.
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

    public void ClickCell(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        // The info layer gets the slot index and is set to shopEquip, so its confirmation comes
        // back here as click_sure.
        EquipInfoModel model = EquipInfoModel.Create(args.value, shopModel.equipObjList[args.value].objID);
        model.price = shopModel.equipObjList[args.value].price;
        model.type = eEquipInfoType.shopEquip;
        Game.layerRoot.OpenLayer(eLayerTag.EquipInfoLayer, model);
    }

    public void ClickSure(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        // The item is granted from the cell's tableData id, then the price is taken as a negative
        // gem change. No gem check is made here.
        Game.player.GetEquip(equipList[args.value].tableData.id);
        Game.player.ChangeGem(-shopModel.equipObjList[args.value].price);
        // The flag is set before SetShopData so that the saved shop and UpdateSell both see this
        // item as sold.
        shopModel.equipObjList[args.value].isBuy = true;
        equipList[args.value].SetClick(false);
        Game.heroData.SetShopData(shopModel);
        UpdateSell();
        string str = "购买/" + equipList[args.value].tableData.name;
        AppLogger.onEvent(str, "@last");

        Game.player.equipControl.CheckEquip(305, null);

    }

    public void UpdateSell()
    {
        // All overlays are removed and then recreated under each sold cell, centred on it.
        for (int i = 0; i < sellList.Count; i++)
        {
            Destroy(sellList[i].gameObject);
        }
        sellList.Clear();
        for (int i = 0; i < shopModel.equipObjList.Count; i++)
        {
            if (shopModel.equipObjList[i].isBuy)
            {
                GameObject sell = Instantiate(Resources.Load("ui/cell/Cell_sellOut")) as GameObject;
                sell.transform.SetParent(equipList[i].transform);
                sell.transform.localScale = Vector3.one;
                sell.transform.localPosition = Vector3.zero;
                sellList.Add(sell);
            }
        }
    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            // Closing hides the layer and shows the leave button again.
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
