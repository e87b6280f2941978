/*
 * Drives whole runs through the console host with text commands and checks the screen text that
 * Show prints: starting a new run, a returning player's start, clicks on hidden buttons, entering
 * rooms from the map, and saving, continuing and resetting a run. All tests share the static Game
 * state, which is why test parallelism is switched off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class RunTests
{
    [Fact]
    public void ANewRunReachesTheStartRoomWithTheHerosDeck()
    {
        Host host = TestHost.Boot();
        host.Run("click MainScene start");
        Assert.Contains("HeroScene/hp_text: 90/90", host.Show());
        host.Run("click HeroScene choose");
        string screen = host.Show();
        Assert.Contains("scene: StartScene", screen);
        Assert.Contains("Game/TopUi/hp_text: 90/90", screen);
        Assert.Contains("Game/TopUi/gem_text: 120", screen);
        Assert.Contains("Game/TopUi/cardNum_text: 11", screen);
        Assert.Contains("StartScene/word_text: " + Tools.GetContent(404), screen);
        // Pointing at the equipment cell opens its info panel without clicking.
        host.Run("point EquipCell");
        Assert.Contains("TopUi/equipInfo/name_text: 战旗", host.Show());

        host.Run("click TopUi deck");
        // Each card in the deck list prints one name line, so the count is the deck size.
        Assert.Equal(11, TestHost.Count(host.Show(), "CardListLayer/board_img/PlayCard/name_text"));
        host.Run("click PlayCard#5");
        Assert.Contains("CardInfoLayer/board_img/PlayCard/name_text: " + TableData.TCardData[11021].name, host.Show());
        host.Run("click CardInfoLayer cancel");
        host.Run("click CardListLayer close");
        Assert.Contains("layers: none", host.Show());

        // 刚进入下一个房间就打开牌库：换场景时收起它的动画不再把它关掉
        Game.map.mapModel.mapNodeList[0].type = eRoomType.fire;
        host.Run("click TopUi leave");
        host.Click("CellMapNode#0", null);
        // Steps up to 90 frames, stopping as soon as the FireScene exists, so the deck is opened
        // right as the scene changes.
        for (int frame = 0; frame < 90 && Host.Find("FireScene").Count == 0; frame++) host.Frames(1);
        host.Click("TopUi", "deck");
        host.Wait(1);
        Assert.Equal(11, TestHost.Count(host.Show(), "CardListLayer/board_img/PlayCard/name_text"));
    }

    [Fact]
    public void AReturningPlayerGetsTheUpLevelTheDailyGiftAndOneStartCard()
    {
        Host host = TestHost.Boot();
        // 上一局通关过、见过首领、走完了第一个教学
        Game.optionData.SetFinishLevel(10001);
        Game.optionData.SetSeeBoss(true);
        Game.optionData.FinishTeach(1);
        host.Run("click MainScene start");
        host.Run("click HeroScene upModel");
        Assert.Contains("HeroScene/des_text: " + Tools.GetContent(301), host.Show());
        host.Run("click HeroScene choose");
        // Pressing up before choosing the hero gives up level 1.
        Assert.Equal(1, Game.heroData.upLevel);
        string screen = host.Show();
        Assert.Contains("layers: DayGiftLayer", screen);
        Assert.Contains("StartScene/word_text: " + Tools.GetContent(405), screen);

        int gift = Game.optionData.GetDayEquip();
        host.Run("click DayGiftLayer sure");
        Assert.NotNull(Game.player.equipControl.GetEquip(gift));

        host.Run("click StartScene award");
        // A TeachLayer page is clicked through before the award cards show.
        host.Run("click TeachLayer next");
        Assert.Equal(3, TestHost.Count(host.Show(), "AwardLayer/board/PlayCard/name_text"));
        host.Run("click PlayCard#1");
        // The id is read from the open award layer before sure closes it.
        int card = ((AwardLayer)Game.layerRoot.GetLayer(eLayerTag.AwardLayer)).cardList[1].cardModel.id;
        host.Run("click AwardLayer sure");
        Assert.Equal(card, Game.player.ownCardList.Last().id);
        // One card more than the 11 of a new run.
        Assert.Contains("Game/TopUi/cardNum_text: 12", host.Show());
        // The award is taken once, so a second click opens no layer.
        host.Run("click StartScene award");
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void AClickIsRefusedWhenTheButtonItPressesIsHidden()
    {
        // Output goes to a StringWriter, so the host's refusal messages can be read back.
        StringWriter output = new StringWriter();
        Host host = new Host(TestHost.NewDir(), output);
        host.Run("click MainScene continue");   // 没有存档：继续按钮隐藏
        host.Run("click MainScene start");
        host.Run("click HeroScene upModel");   // 没有通关过：突破按钮隐藏
        host.Run("click HeroScene choose");
        Assert.Contains("MainScene continue cannot be clicked", output.ToString());
        Assert.Contains("HeroScene upModel cannot be clicked", output.ToString());
        // The refused up click left the up level at 0.
        Assert.Equal(0, Game.heroData.upLevel);
    }

    [Fact]
    public void AMapNodeEntersItsRoom()
    {
        Host host = TestHost.NewRun();
        host.Run("click TopUi leave");
        Assert.Contains("layers: MapLayer", host.Show());
        var nodes = Game.map.mapModel.mapNodeList;
        // Only row 0 is open at the start, and every other node is locked.
        Assert.All(nodes, n => Assert.Equal(n.row == 0 ? eMapNodeState.open : eMapNodeState.locked, n.state));
        Assert.Equal(new[] { 15, 3, (int)eRoomType.boss }, new[] { nodes.Last().row, nodes.Last().col, (int)nodes.Last().type });
        MapLayer layer = (MapLayer)Game.layerRoot.GetLayer(eLayerTag.MapLayer);
        // Every node has a view, and there are at least as many lines as nodes less one.
        Assert.True(layer.mapNodeList.Count == nodes.Count && layer.mapLineList.Count >= nodes.Count - 1);

        // Index Count(row 0) is the first node past row 0, which is locked, so the click leaves
        // the start scene in place.
        host.Run("click CellMapNode#" + nodes.Count(n => n.row == 0));
        Assert.Contains("scene: StartScene", host.Show());
        host.Run("click CellMapNode#0");
        Assert.Contains("scene: BattleScene", host.Show());
        Assert.Equal(eMapNodeState.selected, nodes[0].state);
        Assert.Equal((int)eRoomType.enemy, Game.heroData.roomType);
    }

    [Fact]
    public void ASavedRunContinuesWhereItWasUntilItIsReset()
    {
        string dir = TestHost.NewDir();
        Host host = TestHost.NewRun(dir);
        host.Run("click TopUi leave");
        host.Run("click CellMapNode#0");
        string map = Game.heroData.mapData;
        host.Run("quit");

        // Booting on the same folder reads back the save written before quit.
        host = TestHost.Boot(dir);
        MainScene main = (MainScene)Game.sceneMgr.runningScene;
        Assert.True(main.continue_Bt.activeSelf && !main.start_Bt.activeSelf);
        host.Run("click MainScene continue");
        string screen = host.Show();
        Assert.Contains("scene: BattleScene", screen);
        Assert.Contains("Game/TopUi/gem_text: 120", screen);
        Assert.Contains("Game/TopUi/cardNum_text: 11", screen);
        // The map is compared through its save string, which the continued run must rebuild
        // unchanged.
        Assert.Equal(map, Game.map.mapModel.ToStringData());

        host.Run("click TopUi set");
        host.Run("click SetLayer main");
        host.Run("click MainScene info");
        // Confirming here deletes the save, so the main menu shows start again and no hero data
        // remains.
        host.Run("click SureLayer sure");
        main = (MainScene)Game.sceneMgr.runningScene;
        Assert.True(main.start_Bt.activeSelf && !main.continue_Bt.activeSelf);
        Assert.False(HeroData.IsCreate());
    }
}
