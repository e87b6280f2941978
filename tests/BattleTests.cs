/*
 * Tests that fight battles through the test host. Battle starts a fresh run, sets the enemy group
 * and runs the optional setup, which is usually Deck. It then leaves the starting room, clicks the
 * first open enemy node and pages through any tutorial. Tests then send text commands (click,
 * point, and play with a card id and a target) and check either the host's screen dump or the Game
 * models. Hero and Enemy re-read the live battle each time they are called, so they are only
 * meaningful after Battle has entered a fight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static UnitModel Hero { get { return Game.player.heroUnit.unitModel; } }

    /// <summary>
    /// Re-reads the acting enemy list on every call, so the index refers to the list as it stands
    /// at that moment.
    /// </summary>
    static UnitModel Enemy(int index) { return Game.battleScene.unitControl.GetActionEnemyList()[index].unitModel; }

    /// <summary>A new run (setup, if given, changes it first) enters the map's first open battle room, against enemy group group (0: the game's choice).</summary>
    static Host Battle(int group, System.Action setup = null)
    {
        Host host = TestHost.NewRun();
        // Set before setup and before the room is entered, so the battle built on entering uses
        // this group.
        Game.gmControl.enemyGroup = group;
        if (setup != null) setup();
        // The run starts inside a room; leaving it first makes the map's nodes clickable.
        host.Run("click TopUi leave");
        List<MonoBehaviour> nodes = Host.Find("CellMapNode");
        // Picks the first node that is both open and an enemy room; its position in the Host.Find
        // list becomes the #n of the click.
        host.Run("click CellMapNode#" + nodes.FindIndex(n => ((CellMapNode)n).nodeModel.state == eMapNodeState.open
            && ((CellMapNode)n).nodeModel.type == eRoomType.enemy));
        // Entering the fight can open the tutorial, which has to be closed before any card can be
        // played.
        Next(host);
        return host;
    }

    static void Deck(params int[] cards)
    {
        // Clearing first leaves only the given ids. A five-card deck then becomes exactly the
        // opening hand of five.
        Game.player.ownCardList.Clear();
        Game.player.GetCardToOwnGroup(cards.ToList());
    }

    /// <summary>
    /// A layer that GetLayer does not return counts as closed.
    /// </summary>
    static bool Open(eLayerTag tag) { return Game.layerRoot.GetLayer(tag) != null && Game.layerRoot.GetLayer(tag).isShow; }

    /// <summary>Turns the tutorial pages, if one is open.</summary>
    static void Next(Host host)
    {
        while (Open(eLayerTag.TeachLayer))
        {
            host.Run("click TeachLayer next");
        }
    }

    [Fact]
    public void ABattleFromTheMapIsFoughtToItsAwardsAndBackToTheMap()
    {
        Host host = Battle(0);
        string screen = host.Show();
        Assert.Contains("scene: BattleScene", screen);
        Assert.Contains("enemyUnitObj/uiInfo/intentCell/value_text", screen);
        // Energy starts full at 4. The 11 owned cards less the 5 drawn leave 6 in the draw pile.
        Assert.Contains("cellEnergyBall/energy_text: 4/4", screen);
        Assert.Contains("cellGetCard/cardNum_text: 6", screen);
        Assert.Equal(5, Hero.handCardList.Count);
        // Pointing at the second unit's info shows the intent tip. A bare point moves off
        // everything, and the tip must go.
        host.Run("point UnitUiInfo#1");
        Assert.Contains("buffInfo_cell/des_text: 敌人打算", host.Show());
        host.Run("point");
        Assert.DoesNotContain("buffInfo_cell", host.Show());

        // The fight is capped at ten turns, and BattleEnd stays 0 while it is under way. Each turn
        // plays every affordable type-1 card at enemy0 and then ends the turn.
        for (int turn = 0; turn < 10 && Game.battleScene.BattleEnd == 0; turn++)
        {
            CardModel card;
            while (Game.battleScene.BattleEnd == 0
                && (card = Hero.handCardList.FirstOrDefault(c => c.tableData.type == 1 && c.energyCost <= Hero.nowEnergy)) != null)
            {
                host.Run("play " + card.id + " enemy0");
                Next(host);
            }
            if (Game.battleScene.BattleEnd == 0) host.Run("click CellActionEnd");
            Next(host);
        }
        screen = host.Show();
        Assert.True(Open(eLayerTag.AwardListLayer));
        Assert.Contains("晶石", screen);
        Assert.DoesNotContain("fight_text", screen);

        int gems = Game.heroData.gemNum;
        // Once the gems are collected, slot 0 is expected to hold the card award that the next
        // click opens.
        host.Run("click CellAwardItem#0");
        Assert.True(Game.heroData.gemNum > gems);
        host.Run("click CellAwardItem#0");
        Next(host);
        host.Run("click PlayCard#0");
        host.Run("click AwardLayer sure");
        // The 11 starting cards plus the one chosen give 12.
        Assert.Equal(12, Game.player.ownCardList.Count);
        host.Run("click AwardListLayer exit");
        Assert.True(Open(eLayerTag.MapLayer));
    }

    [Fact]
    public void AnAttackCardLowersItsTargetsHpByItsValueAsTheBuffsChangeIt()
    {
        Host host = Battle(1007, () => Deck(11021, 11011, 11011, 11011, 11011));
        int hp = Enemy(1).nowHp;
        int otherHp = Enemy(0).nowHp;
        int heroHp = Hero.nowHp;
        // 屠斩：8点伤害，再使目标获得2层易伤（受到的攻击伤害增加35%）
        host.Run("play 11021 enemy1");
        Assert.Equal(hp - 8, Enemy(1).nowHp);
        host.Run("play 11011 enemy1");
        // The vulnerability raises the 6-point attack by 35%: 6 × 1.35 = 8.1, and the expected 8
        // shows that the fraction is dropped.
        Assert.Equal(hp - 8 - (6 + 2), Enemy(1).nowHp);
        Assert.Equal(otherHp, Enemy(0).nowHp);
        Assert.Equal(heroHp, Hero.nowHp);
        // Full energy of 4, less both cards' costs, leaves 1.
        Assert.Equal(1, Hero.nowEnergy);
        Assert.Equal(2, Hero.throwCardList.Count);
    }

    [Fact]
    public void ACardThatPicksFromTheHandPicksAndFinishesWithSure()
    {
        Host host = Battle(1001, () => Deck(12081, 11011, 11011, 11011, 11011));
        // 循循而进：丢弃至多1张手牌，获得8点护甲
        host.Run("play 12081 up");
        // The shield is not granted on play; it waits until the pick is confirmed.
        Assert.Equal(0, Hero.shield);
        host.Run("play 11011 up");
        host.Run("click HeroCardControl sure");
        host.Run("click HeroCardControl sure");   // 已经不在选牌中
        Assert.Equal(8, Hero.shield);
        // Five dealt, less the played 12081 and the discarded 11011, leaves 3. The discard pile
        // keeps the order in which cards went in.
        Assert.Equal(3, Hero.handCardList.Count);
        Assert.Equal(new[] { 12081, 11011 }, Hero.throwCardList.Select(c => c.id));
    }

    [Fact]
    public void AShieldTakesTheDamageBeforeTheHp()
    {
        Host host = Battle(1001, () => Deck(12011, 12011, 12011, 12011, 12011));
        host.Run("play 12011 hero");
        Assert.Equal(5, Hero.shield);
        Assert.Equal(11, Enemy(0).intentCard.tableData.type);
        int attack = Enemy(0).intentCard.getNewParam(0);
        int hp = Hero.nowHp;
        host.Run("click CellActionEnd");
        // The expected loss is the intent's adjusted first parameter less the 5 shield, so the
        // test presumes that value is above 5.
        Assert.Equal(hp - (attack - 5), Hero.nowHp);
    }

    [Fact]
    public void EndingTheTurnLetsEachEnemyActOnItsIntentThenTheNextRoundBegins()
    {
        Host host = Battle(1003);
        // Intents are captured before the turn ends, so the expectations describe the actions
        // about to happen.
        List<CardModel> intents = Game.battleScene.unitControl.GetActionEnemyList().Select(u => u.unitModel.intentCard).ToList();
        // 这组敌人的意图：攻击（311xx）、给英雄施加减益（331xx）、往英雄的牌堆塞牌（332xx）
        int attacks = intents.Where(c => c.tableData.id / 100 == 311).Sum(c => c.getNewParam(0));
        List<int> buffs = intents.Where(c => c.tableData.id / 100 == 331).Select(c => c.getNewParam(1)).ToList();
        // All three hero piles are summed, so cards added to any of them count.
        int cards = Hero.getCardList.Count + Hero.handCardList.Count + Hero.throwCardList.Count
            + intents.Where(c => c.tableData.id / 100 == 332).Sum(c => c.getParam(0));
        int hp = Hero.nowHp;
        host.Run("click CellActionEnd");
        Assert.Equal(hp - attacks, Hero.nowHp);
        Assert.All(buffs, id => Assert.NotNull(Game.player.heroUnit.buffControl.GetBuff((eBuffType)id)));
        Assert.Equal(cards, Hero.getCardList.Count + Hero.handCardList.Count + Hero.throwCardList.Count);
        // The next round refills energy to 4 and deals a fresh hand of 5.
        Assert.Equal(2, Game.battleScene.roundCount);
        Assert.Equal(4, Hero.nowEnergy);
        Assert.Equal(5, Hero.handCardList.Count);

        // 大队长第一次行动先强化防御
        Battle(2103);
        Assert.Equal(39104, Enemy(2).intentCard.id);
    }

    [Fact]
    public void TheLeaveButtonStaysHiddenInABattleUnderWayWhateverCloses()
    {
        Host host = Battle(1001);
        host.Run("click TopUi set");
        host.Run("click SetLayer close");
        host.Run("click TopUi leave");
        Assert.False(Open(eLayerTag.MapLayer));
    }

    [Fact]
    public void AShopThatAnUnknownRoomBecameShowsItsLeaveButton()
    {
        string dir = TestHost.NewDir();
        TestHost.NewRun(dir);
        Game.heroData.chooseIndex = 2;
        Game.heroData.isFinishRoom = 0;
        Game.heroData.SetRoomType((int)eRoomType.shop);
        Game.heroData.Save();
        Host host = TestHost.Boot(dir);
        host.Run("click MainScene continue");
        host.Run("click TopUi leave");
        Assert.True(Open(eLayerTag.MapLayer));
    }

    [Fact]
    public void ALostBattleOpensTheEndAndThenTheMainMenu()
    {
        // ChangeHp takes a difference: 90 + (5 - 90) = 5. Hp is brought to 5 whatever it was, so
        // the enemies' turn can end the run.
        Host host = Battle(1001, () => Game.player.ChangeHp(5 - Game.heroData.nowHp));
        host.Run("click CellActionEnd");
        string screen = host.Show();
        Assert.True(Open(eLayerTag.EndLayer));
        Assert.Contains("EndLayer/card_text: 11", screen);
        host.Run("click EndLayer sure");
        Assert.Contains("scene: MainScene", host.Show());
    }
}
