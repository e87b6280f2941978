/*
 * Tests for the card and equipment books, the settings layer and whole runs, all driven through
 * the test host. The books are read by filtering Host.Find results to the cells whose
 * great-grandparent is the book layer. That matches the shown path
 * BookLayer/content/board_img/cell, and it skips the cells of other layers. StartRun, WinBoss and
 * KillEnemies move a run forward by setting map state and dealing damage directly rather than by
 * playing cards. StateInBook turns a book cell's texts back into a lock state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BookTests
{
    [Fact]
    public void TheCardBookShowsItsTabsCardsLockedUnknownOrOpenAndACardsInfo()
    {
        Host host = TestHost.Boot();
        // 奖励里见过的卡牌（AwardLayer也这样记下）
        Game.lockCardModel.SetCardState(11061, eCardLockState.unkonw);
        host.Run("click MainScene card");
        string book = host.Show();
        Assert.Contains("layers: CardBookLayer", book);
        // Each cell's name line is directly followed in the dump by its effect line, so a name and
        // its effect are checked as one string.
        Assert.Contains("name_text: 酷烈·猛击\nGame/LayerRoot/CardBookLayer/content/board_img/PlayCard/effect_text: 造成", book);
        Assert.Contains("name_text: 狠厉·剿劈\nGame/LayerRoot/CardBookLayer/content/board_img/PlayCard/effect_text: ???", book);
        Assert.Contains("name_text: 未知", book);
        // Fifteen cells over the visible rows means five per row, so the scroll that brings in one
        // more row gives 20.
        Assert.Equal(15, TestHost.Count(book, "CardBookLayer/content/board_img/PlayCard/name_text"));   // 屏幕上的3行
        host.Run("scroll 800");
        Assert.Equal(20, TestHost.Count(host.Show(), "CardBookLayer/content/board_img/PlayCard/name_text"));

        host.Run("click PlayCard#" + BookCard(11021));
        Assert.Contains("CardInfoLayer/board_img/PlayCard/infoTextArray0: 易伤：", host.Show());
        host.Run("click CardInfoLayer cancel");
        host.Run("click PlayCard#" + BookCard(11061));
        // A card that has only been seen keeps its effect hidden in the info layer too, and its
        // keyword explanations are left out.
        Assert.Contains("CardInfoLayer/board_img/PlayCard/effect_text: ???", host.Show());
        Assert.DoesNotContain("虚弱：", host.Show());
        host.Run("click CardInfoLayer cancel");

        host.Run("click CardBookLayer zhuangtai");
        Assert.Equal(4, TestHost.Count(host.Show(), "CardBookLayer/content/board_img/PlayCard/name_text"));
        // The tab lists its cards by id; the first of them is still locked and so shows only the
        // locked name.
        Assert.Equal(new[] { 15031, 15051, 15071, 15081 }, BookCards().Take(4).Select(c => c.cardModel.id));
        Assert.Equal("未知", BookCards()[0].name_text.text);
        host.Run("click CardBookLayer zuzhou");
        Assert.Equal(16011, BookCards()[0].cardModel.id);
        host.Run("click CardBookLayer zhanshi");
        // The up button switches the book to the upgraded ids, which end in 2, such as 11012.
        host.Run("click CardBookLayer up");
        Assert.Equal(11012, BookCards()[0].cardModel.id);
        host.Run("click CardBookLayer close");
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void CardsSeenInAnAwardBecomeUnknownInTheBookAndTheChosenOneOpen()
    {
        Host host = StartRun();
        host.Run("click CellMapNode#0");
        KillEnemies(host);
        // Picks the award item that offers a card choice, wherever it sits in the list.
        host.Run("click CellAwardItem#" + Host.Find("CellAwardItem").FindIndex(c => ((CellAwardItem)c).itemMolde.itemType == eAwardItemType.chooseCard));
        // The three offered ids are read before choosing, so each can be looked up in the book
        // afterwards.
        List<int> seen = ((AwardLayer)Game.layerRoot.GetLayer(eLayerTag.AwardLayer)).cardList.Select(c => c.cardModel.id).ToList();
        host.Run("click PlayCard#" + Host.Find("PlayCard").FindIndex(c => ((PlayCard)c).cardModel.id == seen[0]));
        host.Run("click AwardLayer sure");

        host.Run("click TopUi set");
        host.Run("click SetLayer main");
        host.Run("click MainScene card");
        // Only the chosen card opens; the others that were offered stay seen but unknown.
        Assert.Equal(eCardLockState.open, StateInBook(host, seen[0]));
        Assert.Equal(eCardLockState.unkonw, StateInBook(host, seen[1]));
        Assert.Equal(eCardLockState.unkonw, StateInBook(host, seen[2]));
    }

    [Fact]
    public void TheEquipmentBookShowsItsTabsAndAnEquipmentsInfo()
    {
        Host host = TestHost.Boot();
        // 奖励里见过的装备（EquipAwardLayer也这样记下）
        Game.lockEquipModel.SetEquipState(202, eCardLockState.unkonw);
        host.Run("click MainScene equip");
        Assert.Contains("EquipBookLayer/content/board_img/ChooseEquipCell/name_text: 未知", host.Show());
        Assert.Contains("ChooseEquipCell/name_text: 笨重头盔\nGame/LayerRoot/EquipBookLayer/content/board_img/ChooseEquipCell/des_text: ???", host.Show());
        // The opening tab holds only type-2 equipment, and each later tab starts with its own
        // type.
        Assert.All(BookEquips(), e => Assert.Equal(2, e.tableData.type));
        host.Run("click EquipBookLayer xiyou");
        Assert.Equal(3, BookEquips()[0].tableData.type);
        host.Run("click EquipBookLayer shouling");
        Assert.Equal(4, BookEquips()[0].tableData.type);
        host.Run("click EquipBookLayer teshu");
        Assert.Contains("ChooseEquipCell/name_text: 战旗\nGame/LayerRoot/EquipBookLayer/content/board_img/ChooseEquipCell/des_text: 每有1名", host.Show());

        // Opens the first cell of the current tab, whose info layer then names it.
        host.Run("click ChooseEquipCell#0");
        Assert.Contains("EquipInfoLayer/infoCell/name_text: 战旗", host.Show());
        host.Run("click EquipInfoLayer cancel");
        host.Run("click EquipBookLayer close");
        Assert.Contains("layers: none", host.Show());
    }

    [Fact]
    public void MusicAndEffectTurnOffAndOnAreSavedAndReTeachBringsTheTutorialBack()
    {
        string save = TestHost.NewDir();
        Host host = TestHost.Boot(save);
        // Music plays from boot, since nothing saved turns it off.
        Assert.True(MusicPlaying());
        host.Run("click MainScene set");
        host.Run("click SetLayer music");
        host.Run("click SetLayer effect");
        Assert.False(MusicPlaying());
        // The tutorial is marked done so that reTeach has something to reset.
        Game.optionData.FinishTeach(1);
        host.Run("click SetLayer reTeach");
        Assert.False(Game.optionData.CheckTeach(1));

        // A second boot from the same folder reads back the saved switches, so effects and music
        // stay off until music is clicked again.
        host = TestHost.Boot(save);
        Assert.False(Game.optionData.GetEffect());
        Assert.False(MusicPlaying());
        host.Run("click MainScene set");
        host.Run("click SetLayer music");
        Assert.True(MusicPlaying());
    }

    [Fact]
    public void SettingsInARoomGoToTheMainMenuWhereCleanClearsTheSavedRun()
    {
        Host host = StartRun();
        host.Run("click MapLayer back");
        host.Run("click TopUi set");
        host.Run("click SetLayer main");
        Assert.Contains("scene: MainScene", host.Show());
        // The continue button shows because the run is saved.
        Assert.True(((MainScene)Game.sceneMgr.runningScene).continue_Bt.activeSelf);

        host.Run("click MainScene set");
        host.Run("click SetLayer clean");
        Assert.Contains("SureLayer/title_text: 清除数据", host.Show());
        // Confirming the clean deletes the saved run, so HeroData.IsCreate is false and continue
        // hides.
        host.Run("click SureLayer sure");
        Assert.False(HeroData.IsCreate());
        Assert.False(((MainScene)Game.sceneMgr.runningScene).continue_Bt.activeSelf);
    }

    [Fact]
    public void EachBossOpensTheNextSectionAndTheLastEndsTheRunAsAWinThatOffersTheBreakthrough()
    {
        Host host = StartRun();
        WinBoss(host);
        Assert.Equal(2, Game.heroData.section);
        Assert.Contains("layers: AwardListLayer", host.Show());
        host.Run("click AwardListLayer exit");
        // A new section's map opens only row 0 and locks the rest.
        Assert.All(Host.Find("CellMapNode").Cast<CellMapNode>(), n => Assert.Equal(n.nodeModel.row == 0 ? eMapNodeState.open : eMapNodeState.locked, n.nodeModel.state));
        Assert.Equal(17, Game.map.GetLevel());

        WinBoss(host);
        Assert.Equal(3, Game.heroData.section);
        WinBoss(host);
        // After the third boss the end layer shows the win image.
        Assert.Contains("EndLayer/room_text: 48", host.Show());
        Assert.True(((EndLayer)Game.layerRoot.GetLayer(eLayerTag.EndLayer)).win_img.activeSelf);
        host.Run("click EndLayer sure");
        // A win offers the breakthrough; confirming it and going to the hero scene shows the
        // upgrade description at level 1.
        Assert.Contains("LockUpLayer", host.Show());
        host.Run("click LockUpLayer sure");
        host.Run("click MainScene start");
        host.Run("click HeroScene upModel");
        Assert.Contains("HeroScene/des_text: 等级1：", host.Show());
    }

    [Fact]
    public void TheMoveImageFollowsADragToWhereItEnded()
    {
        StringWriter output = new StringWriter();
        MoveImageExample.Run(output);
        // Only the last line of output is checked: the image's final position.
        Assert.EndsWith("image at (200, 100)", output.ToString().Trim());
    }

    static Host StartRun()
    {
        Host host = TestHost.NewRun();
        host.Run("click TopUi leave");
        return host;
    }

    // 走过本层的15个房间后进入BOSS房间，用单位自己的伤害途径打倒敌人
    static void WinBoss(Host host)
    {
        // Marks one node per row as passed, for rows 0 to mapRow-2, so the last row's node can be
        // entered as if reached normally.
        for (int row = 0; row < ConfigData.mapRow - 1; row++)
        {
            Game.map.mapModel.mapNodeList.First(n => n.row == row).state = eMapNodeState.selected;
        }
        // Column 3 of the last row is the node entered as the boss room.
        Game.map.EnterRoom(Game.map.nodeArray[ConfigData.mapRow - 1, 3]);
        host.Wait(3);
        KillEnemies(host);
    }

    static void KillEnemies(Host host)
    {
        // Deals 99999 to every acting enemy through the hero's own damage path, which ends any
        // fight at once.
        Game.player.heroUnit.Act_OtherHurt(99999, Game.battleScene.unitControl.GetActionEnemyList());
        host.Wait(3);
    }

    static bool MusicPlaying()
    {
        // The first AudioSource on the music manager is read as the music track.
        return Game.musicMgr.gameObject.GetComponents<AudioSource>()[0].isPlaying;
    }

    // 图鉴里的卡牌，按摆放顺序（换页后多出的旧卡牌排在最后，透明）
    static List<PlayCard> BookCards()
    {
        // PlayCard sits under board_img, content and then the book layer, so three steps up give
        // the layer's name.
        return Host.Find("PlayCard").Cast<PlayCard>().Where(c => c.transform.parent.parent.parent.name == "CardBookLayer").ToList();
    }

    static int BookCard(int id)
    {
        return Host.Find("PlayCard").FindIndex(c => ((PlayCard)c).cardModel.id == id);
    }

    static List<ChooseEquipCell> BookEquips()
    {
        return Host.Find("ChooseEquipCell").Cast<ChooseEquipCell>().Where(e => e.transform.parent.parent.parent.name == "EquipBookLayer").ToList();
    }

    // 图鉴里显示的状态：未解锁只显示“未知”，见过的显示名字不显示效果
    static eCardLockState StateInBook(Host host, int id)
    {
        // Upgraded ids end in 2. For those, up is clicked before the lookup and clicked again
        // after it, so the book is left on the same view.
        bool up = id % 10 == 2;
        if (up) host.Run("click CardBookLayer up");
        PlayCard card = BookCards().First(c => c.cardModel.id == id);
        // The locked name means locked; a name with the hidden effect means seen; anything else is
        // open.
        eCardLockState state = card.name_text.text == "未知" ? eCardLockState.locked
            : card.effect_text.text == "???" ? eCardLockState.unkonw : eCardLockState.open;
        if (up) host.Run("click CardBookLayer up");
        return state;
    }
}
