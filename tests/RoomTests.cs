/*
 * Room tests reach a room in one of two ways. FromMap rewrites the first map node's type in a new
 * run, saves it and clicks it. SavedEvent writes a save that already stands in an event room,
 * boots from that folder and continues from the main menu. Tests then click through the room's
 * layers and check the hero's hp, gems, deck order, equipment and saved room flags. Some boot
 * again from the same folder to show that purchases and used rooms persist. Deck joins the owned
 * ids in order, so index clicks such as PlayCard#6 can be traced in it.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The event, shop, rest and treasure rooms, reached from the map or from a saved run, played through the host.</summary>
public class RoomTests
{
    /// <summary>A new run whose first map node (first row, open) is a room of the given type, entered from the map.</summary>
    static Host FromMap(eRoomType type, int gems = -1, int hp = -1, string dir = null)
    {
        Host host = TestHost.NewRun(dir);
        // SetMapData copies the changed node into the hero data; without it the saved map would
        // keep the old room type.
        Game.map.mapModel.mapNodeList[0].type = type;
        Game.heroData.SetMapData(Game.map.mapModel);
        // A value of -1 leaves the run's own gems or hp unchanged.
        if (gems >= 0) Game.heroData.gemNum = gems;
        if (hp >= 0) Game.heroData.nowHp = hp;
        // Saved before leaving, so the room is entered with these values.
        Game.heroData.Save();
        host.Run("click TopUi leave");
        host.Run("click CellMapNode#0");
        return host;
    }

    /// <summary>A saved run standing in an event room (the map's first node), continued from the main menu.</summary>
    static Host SavedEvent(int eventID, int gems = -1)
    {
        string dir = TestHost.NewDir();
        TestHost.NewRun(dir);
        // The node is marked selected, and chooseIndex 0 points at it, so continuing resumes
        // inside that node.
        Game.map.mapModel.mapNodeList[0].type = eRoomType.unknow;
        Game.map.mapModel.mapNodeList[0].state = eMapNodeState.selected;
        Game.heroData.SetMapData(Game.map.mapModel);
        Game.heroData.chooseIndex = 0;
        Game.heroData.SetRoomType((int)eRoomType.unknow);
        // The event id is set directly, so the event shown is fixed rather than rolled.
        Game.heroData.eventID = eventID;
        if (gems >= 0) Game.heroData.gemNum = gems;
        Game.heroData.Save();
        // Booting from the same folder loads this save, so the test starts from the main menu as a
        // player would.
        Host host = TestHost.Boot(dir);
        host.Run("click MainScene continue");
        return host;
    }

    static string Deck()
    {
        // Ids joined in deck order, which is the order the card list's #n clicks count in.
        return string.Join(";", Game.player.ownCardList.Select(c => c.id));
    }

    [Fact]
    public void AnEventShowsItsTextAndOptionsAndTheChosenOneDoesWhatItSays()
    {
        Host host = SavedEvent(101);
        string screen = host.Show();
        Assert.Contains("scene: EventScene", screen);
        Assert.Contains("layers: EventLayer", screen);
        Assert.Contains("EventLayer/name_text: 发光的水池", screen);
        Assert.Contains("EventLayer/textArray0: 【饮用】", screen);
        Assert.Contains("EventLayer/textArray1: 【清洗】", screen);
        Assert.DoesNotContain("textArray2", screen);

        host.Run("click EventLayer ChooseOne");
        screen = host.Show();
        // Hp stays at 90 while the maximum rises from the usual 90 to 96.
        Assert.Contains("TopUi/hp_text: 90/96", screen);
        Assert.Contains("layers: none", screen);
        // A finished room flag lets the leave button return to the map.
        Assert.Equal(1, Game.heroData.isFinishRoom);
        host.Run("click TopUi leave");
        Assert.Contains("layers: MapLayer", host.Show());
    }

    [Fact]
    public void PointingAtAnEventOptionThatGivesACardShowsTheCard()
    {
        Host host = SavedEvent(202);
        // The first option gives no card, so no preview appears; the second shows its card inside
        // its own button.
        host.Run("point TouchCell#0");
        Assert.DoesNotContain("Cell_Card", host.Show());
        host.Run("point TouchCell#1");
        Assert.Contains("EventLayer/choosBtArray1/Cell_Card/name_text: 疲惫", host.Show());
        host.Run("point");
        Assert.DoesNotContain("Cell_Card", host.Show());
    }

    [Fact]
    public void AnEventOptionTradesHpForGems()
    {
        Host host = SavedEvent(201);
        host.Run("click EventLayer ChooseTwo");
        // The trade takes 12 hp, 90 to 78, and raises the gems to 210.
        Assert.Contains("TopUi/hp_text: 78/90", host.Show());
        Assert.Contains("TopUi/gem_text: 210", host.Show());
    }

    [Fact]
    public void AnEventOptionCostingMoreGemsThanTheHeroHasIsRefused()
    {
        Host host = SavedEvent(301, 50);
        // Only three frames pass after the click, so the tip can be read before the later Wait.
        host.Click("EventLayer", "ChooseTwo");
        host.Frames(3);
        Assert.Contains("TipsCell/tips_text: 晶石不足", host.Show());
        host.Wait(3);
        Assert.Contains("layers: EventLayer", host.Show());
        Assert.Equal(50, Game.heroData.gemNum);
        // Nothing is bought: the gems stay 50 and only the starting equipment remains.
        Assert.Single(Game.player.equipControl.equipDic);
    }

    [Fact]
    public void AnEventCanGiveEquipmentForHp()
    {
        Host host = SavedEvent(303);
        host.Run("click EventLayer ChooseTwo");
        // 25 hp is paid, 90 to 65, and a second equipment is added.
        Assert.Contains("TopUi/hp_text: 65/90", host.Show());
        Assert.Equal(2, Game.player.equipControl.equipDic.Count);
    }

    [Fact]
    public void AnEventUpgradesTwoRandomCardsAndShowsThemGained()
    {
        Host host = SavedEvent(401);
        host.Click("EventLayer", "ChooseTwo");
        host.Frames(3);
        Assert.Contains("GetCardLayer", host.Show());
        host.Wait(3);
        Assert.Equal(60, Game.heroData.gemNum);
        // Upgrading turns an id ending in 1 into one ending in 2, as 11011 becomes 11012, so
        // exactly two cards should end in 2.
        Assert.Equal(2, Game.player.ownCardList.Count(c => c.id % 10 == 2));
        Assert.Contains("layers: none", host.Show());

        // 只有一张牌能升级：升级它，事件照样结束
        host = SavedEvent(401);
        // Cuts the deck to its first card, so only one card can be upgraded.
        Game.player.ownCardList.RemoveRange(1, Game.player.ownCardList.Count - 1);
        host.Run("click EventLayer ChooseTwo");
        Assert.Equal(new[] { 11012 }, Game.player.ownCardList.Select(c => c.id));
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void AnEventRemovesTheCardChosenFromTheDeck()
    {
        Host host = SavedEvent(404);
        host.Run("click EventLayer ChooseOne");
        Assert.Contains("layers: EventLayer, CardListLayer", host.Show());
        // Index 6 is the first 12011, after five 11011 and one 11021. Removing it leaves four
        // 12011 and ten cards in all.
        host.Run("click PlayCard#6");
        Assert.Contains("CardInfoLayer/title_text: 确认移除", host.Show());
        host.Run("click CardInfoLayer sure");
        Assert.Equal("11011;11011;11011;11011;11011;11021;12011;12011;12011;12011", Deck());
        Assert.Contains("layers: none", host.Show());
        Assert.Equal(1, Game.heroData.isFinishRoom);
    }

    [Fact]
    public void AnEventCopiesOrUpgradesTheCardChosen()
    {
        Host host = SavedEvent(406);
        host.Run("click EventLayer ChooseOne");
        // Index 5 is the single 11021, so copying it makes two.
        host.Run("click PlayCard#5");
        Assert.Contains("CardInfoLayer/title_text: 确认复制", host.Show());
        host.Run("click CardInfoLayer sure");
        Assert.Equal(2, Game.player.ownCardList.Count(c => c.id == 11021));
        Assert.Contains("layers: none", host.Show());

        host = SavedEvent(406);
        host.Run("click EventLayer ChooseTwo");
        host.Run("click PlayCard#5");
        host.Run("click CardInfoLayer sure");
        // The upgrade option turns that same 11021 into 11022 in place, keeping the deck order.
        Assert.Equal("11011;11011;11011;11011;11011;11022;12011;12011;12011;12011;12011", Deck());
    }

    [Fact]
    public void AnEventChangesTheCardChosenIntoAnotherOfTheHeros()
    {
        Host host = SavedEvent(403);
        host.Run("click EventLayer ChooseTwo");
        host.Run("click PlayCard#0");
        host.Run("click CardInfoLayer sure");
        Assert.Equal(11, Game.player.ownCardList.Count);
        // The first 11011 is changed, leaving four; the deck still has 11 cards.
        Assert.Equal(4, Game.player.ownCardList.Count(c => c.id == 11011));
        Assert.Contains(Game.player.ownCardList, c => Game.player.AllCardList.Contains(c.id));
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void AnUnknownRoomCanTurnOutAFight()
    {
        // The percentages are static and shared, so they are saved here and restored in finally
        // for the other tests.
        int other = ConfigData.eventOtherPer, enemy = ConfigData.eventEnemyPer;
        ConfigData.eventOtherPer = 100;
        ConfigData.eventEnemyPer = 100;
        try
        {
            Host host = FromMap(eRoomType.unknow);
            Assert.Contains("scene: BattleScene", host.Show());
            // The saved room type changes from unknown to enemy once the fight is rolled.
            Assert.Equal((int)eRoomType.enemy, Game.heroData.roomType);
        }
        finally
        {
            ConfigData.eventOtherPer = other;
            ConfigData.eventEnemyPer = enemy;
        }
    }

    [Fact]
    public void TheShopSellsCardsAndEquipmentAndKeepsThemSold()
    {
        string dir = TestHost.NewDir();
        Host host = FromMap(eRoomType.shop, 300, dir: dir);
        Assert.Contains("scene: ShopScene", host.Show());
        // The shelf entry is read before buying, so its price and id can be compared afterwards.
        ShopObjModel card = Game.map.shopModel.cardObjList[0];
        host.Run("click ShopScene card");
        host.Run("click CellCard#0");
        Assert.Contains("CardInfoLayer/title_text: 购买卡牌", host.Show());
        host.Run("click CardInfoLayer sure");
        Assert.Equal(300 - card.price, Game.heroData.gemNum);
        // The bought card is added at the end of the deck.
        Assert.Equal(card.objID, Game.player.ownCardList.Last().id);
        // The sold flag is written into the saved shop data, which is what a later reboot reads
        // back.
        Assert.True(Game.heroData.GetShopData().cardObjList[0].isBuy);
        Assert.Single(((ShopCardLayer)Game.layerRoot.GetLayer(eLayerTag.ShopCardLayer)).sellList);
        // A sold cell opens nothing.
        host.Run("click CellCard#0");
        Assert.DoesNotContain("CardInfoLayer", host.Show());

        host.Run("click ShopCardLayer close");
        ShopObjModel equip = Game.map.shopModel.equipObjList[1];
        host.Run("click ShopScene equip");
        host.Run("click ChooseEquipCell#1");
        Assert.Contains("EquipInfoLayer/title_text: 购买遗物", host.Show());
        host.Run("click EquipInfoLayer sure");
        // Both prices are taken from the same 300 gems.
        Assert.Equal(300 - card.price - equip.price, Game.heroData.gemNum);
        Assert.NotNull(Game.player.equipControl.GetEquip(equip.objID));
        Assert.True(Game.heroData.GetShopData().equipObjList[1].isBuy);

        // 读取存档回到这个商店：同样的货架，已售出的仍然售出
        host = TestHost.Boot(dir);
        host.Run("click MainScene continue");
        host.Run("click ShopScene card");
        // After the reboot the shelf holds the same card, and it is still sold.
        Assert.Equal(card.objID, Game.map.shopModel.cardObjList[0].objID);
        host.Run("click CellCard#0");
        Assert.DoesNotContain("CardInfoLayer", host.Show());
    }

    [Fact]
    public void AShopPurchaseWithTooFewGemsShowsATipAndChangesNothing()
    {
        Host host = FromMap(eRoomType.shop, 10);
        // The deck and the saved shop string are captured, so any change from the refused purchase
        // shows up.
        string deck = Deck();
        string shop = Game.heroData.shopData;
        host.Run("click ShopScene card");
        host.Run("click CellCard#0");
        host.Click("CardInfoLayer", "sure");
        host.Frames(3);
        Assert.Contains("TipsCell/tips_text: 晶石不足", host.Show());
        host.Wait(3);
        Assert.Equal(10, Game.heroData.gemNum);
        Assert.Equal(deck, Deck());
        Assert.Equal(shop, Game.heroData.shopData);
        // The refused purchase leaves both layers open.
        Assert.Contains("layers: ShopCardLayer, CardInfoLayer", host.Show());

        host.Run("click CardInfoLayer cancel");
        host.Run("click ShopCardLayer close");
        host.Run("click ShopScene equip");
        host.Run("click ChooseEquipCell#0");
        host.Run("click EquipInfoLayer sure");
        // With 10 gems the equipment purchase and the removal are refused as well; removal does
        // not even open the card list.
        host.Run("click ShopScene remove");
        Assert.Equal(10, Game.heroData.gemNum);
        Assert.Single(Game.player.equipControl.equipDic);
        Assert.Equal(shop, Game.heroData.shopData);
        Assert.DoesNotContain("CardListLayer", host.Show());
    }

    [Fact]
    public void TheShopRemovesACardAtAPriceThatRisesEachTime()
    {
        Host host = FromMap(eRoomType.shop, 300);
        // The first removal costs 75, and 300 - 75 leaves 225.
        Assert.Contains("ShopScene/removeObj/prive_text: 75", host.Show());
        host.Run("click ShopScene remove");
        host.Run("click PlayCard#0");
        Assert.Contains("CardInfoLayer/title_text: 确认移除", host.Show());
        host.Run("click CardInfoLayer sure");
        Assert.Equal(225, Game.heroData.gemNum);
        Assert.Equal(10, Game.player.ownCardList.Count);
        // removeCount carries the rising price across shops; isRemove marks this shop as used.
        Assert.Equal(1, Game.heroData.removeCount);
        Assert.True(Game.heroData.GetShopData().isRemove);
        host.Run("click ShopScene remove");   // 每个商店只移除一次：移除按钮已隐藏
        Assert.Contains("layers: none", host.Show());
        Assert.DoesNotContain("prive_text", host.Show());

        // 下一个房间也是商店：移除的价格涨了
        MapNodeModel next = Game.map.mapModel.mapNodeList.First(n => n.state == eMapNodeState.open && n.row == 1);
        next.type = eRoomType.shop;
        host.Run("click TopUi leave");
        host.Run("click CellMapNode#" + next.index);
        // The second removal costs 100, 25 more than the first.
        Assert.Contains("ShopScene/removeObj/prive_text: 100", host.Show());
    }

    [Fact]
    public void TheRestSiteHealsOnce()
    {
        Host host = FromMap(eRoomType.fire, hp: 40);
        Assert.Contains("scene: FireScene", host.Show());
        host.Run("click FireScene rest");
        Assert.Contains("RestLayer/fun_text: （恢复30%生命）", host.Show());
        host.Run("click RestLayer sure");
        // Resting heals 30% of the 90 maximum: 40 + 27 = 67.
        Assert.Contains("TopUi/hp_text: 67/90", host.Show());
        // The saved rest flag makes the site used, so neither up nor rest opens anything
        // afterwards.
        Assert.True(Game.heroData.GetFireData());

        host.Run("click FireScene up");
        host.Run("click FireScene rest");
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void TheRestSiteUpgradesTheCardChosenInsteadOfResting()
    {
        Host host = FromMap(eRoomType.fire);
        host.Run("click FireScene up");
        Assert.Contains("CardListLayer/title_text: 升级卡牌", host.Show());
        // Index 6 is the first 12011, and it becomes 12012 at the same place in the deck.
        host.Run("click PlayCard#6");
        Assert.Contains("CardInfoLayer/title_text: 确认升级", host.Show());
        host.Run("click CardInfoLayer sure");
        Assert.Equal("11011;11011;11011;11011;11011;11021;12012;12011;12011;12011;12011", Deck());
        // Upgrading uses up the rest site just as resting does.
        Assert.True(Game.heroData.GetFireData());
        host.Run("click FireScene rest");
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void TheTreasureBoxGivesAChoiceOfEquipmentAndStaysOpen()
    {
        string dir = TestHost.NewDir();
        Host host = FromMap(eRoomType.box, dir: dir);
        Assert.Contains("scene: BoxScene", host.Show());
        host.Run("click BoxScene box");
        Assert.Contains("AwardListLayer/itemList0/word_text: 选择一件宝物", host.Show());
        host.Run("click CellAwardItem#0");
        Assert.Contains("EquipAwardLayer", host.Show());
        // The offer's second entry is the one that ChooseEquipCell#1 picks.
        int choice = Game.map.battleModel.itemList[0].cardList[1].cardID;
        host.Run("click ChooseEquipCell#1");
        host.Run("click EquipAwardLayer sure");
        Assert.NotNull(Game.player.equipControl.GetEquip(choice));
        Assert.Contains("AwardListLayer/exit_text: 继续", host.Show());
        // The opened box is saved, so the reboot below finds it used and clicking it opens
        // nothing.
        Assert.True(Game.heroData.GetBoxData());

        host = TestHost.Boot(dir);
        host.Run("click MainScene continue");
        Assert.Contains("scene: BoxScene", host.Show());
        host.Run("click BoxScene box");
        Assert.Contains("layers: none", host.Show());
    }
}
