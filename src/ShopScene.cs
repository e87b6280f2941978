/*
 * Runs the shop room. Start marks the room finished and fetches the shop model. Unless this shop's
 * card removal is already used, it computes and shows the removal price, then loads a random
 * background for the current section. The remove button checks gems against that price before
 * opening the card list. RemoveCard charges the price and records the removal on the shop model
 * and in the save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopScene : BaseScene {
    public GameObject removeObj;

    public Text prive_text;
    public Image ground_img;

    private int price;

    // Use this for initialization
    void Start () {
        BeChangeSceneBegin();
        Game.ShowTopUi(true);
        Game.topUi.ShowLeaveBt();

        Game.map.FinishRoom();
        Game.map.GetShopModel();

        if (Game.map.shopModel.isRemove) {
            removeObj.SetActive(false);
        } else {
            // Owning equip 302 sets the price to that equip's first parameter; otherwise the price
            // grows with each past removal, e.g. removeCount 2 gives removeCardPrice + 2 ×
            // removeCardPriceAdd.
            EquipModel equipModel = Game.player.equipControl.GetEquip(302);
            if (equipModel != null) {
                price = equipModel.getParam(0);
            } else {
                price = ConfigData.removeCardPrice + ConfigData.removeCardPriceAdd * Game.heroData.removeCount;
            }
            prive_text.text = price + "";
        }

        int sections = Game.heroData.section;
        // Integer Range excludes its upper bound, so index is 1 to 3; section 2 with index 3 loads
        // "battleGround/bg_23".
        int index = UnityEngine.Random.Range(1, 4);
        ground_img.sprite = Resources.Load("battleGround/bg_" + sections + index, typeof(Sprite)) as Sprite;
    }

    public override void OnButtonClick(string tag) {
        base.OnButtonClick(tag);
        Game.musicMgr.PlaySound("ui_click");
        switch (tag) {
            case "equip":
                Game.topUi.HideLeaveBt();
                Game.layerRoot.OpenLayer(eLayerTag.ShopEquipLayer, Game.map.shopModel);
                break;
            case "card":
                Game.topUi.HideLeaveBt();
                Game.layerRoot.OpenLayer(eLayerTag.ShopCardLayer, Game.map.shopModel);
                break;
            case "remove":
                if (Game.heroData.gemNum >= price) {
                    Game.topUi.HideLeaveBt();
                    CardListModel cardListModel = CardListModel.Create(eCardListType.removeCard, Game.player.ownCardList);
                    Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, cardListModel);
                } else {
                    Game.ShowTips(8);
                }
                break;
        }
    }

    /// <summary>
    /// 移除一张牌
    /// </summary>
    public void RemoveCard() {
        removeObj.SetActive(false);
        Game.player.ChangeGem(-price);
        // Raising the count makes the default price in later shops higher by removeCardPriceAdd.
        Game.heroData.AddRemoveCount();
        Game.map.shopModel.isRemove = true;
        Game.heroData.SetShopData(Game.map.shopModel);
    }
}
