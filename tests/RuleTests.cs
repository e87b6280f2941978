/*
 * Tests the battle rules by starting a real run, taking chosen equipment and entering an enemy
 * room on the map, then playing cards or ending turns and checking hit points, shields, energy,
 * hand size and buff levels. Battle and EnterEnemyRoom set up that state, and every check reads
 * the live static Game objects through the Hero, Enemy and Level helpers. EnemyGivesHero applies a
 * buff through the enemy's own action so that resistances and round timing act on it as they would
 * in play.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The battle's rules: what buffs and equipment do when the units check them, in a battle entered from the map.</summary>
public class RuleTests
{
    // 带着这些装备进入地图上的一场战斗（野蛮侍从：第一次行动攻击10点），停在英雄可以出牌时
    static Host Battle(params int[] equips)
    {
        // Teach steps 1 to 3 are marked finished, and the equipment is taken while still in the
        // start room, so it is held when the battle begins.
        Host host = TestHost.NewRun();
        for (int teach = 1; teach <= 3; teach++) Game.optionData.FinishTeach(teach);
        foreach (int id in equips) Game.player.GetEquip(id);
        host.Run("click TopUi leave");
        EnterEnemyRoom(host);
        return host;
    }

    static void EnterEnemyRoom(Host host)
    {
        // Fixes the enemy group before the node is clicked, so every battle meets the same enemy
        // whose moves the asserts count on.
        Game.gmControl.enemyGroup = 1001;
        // The index is taken from the CellMapNode list the host finds, so the click lands on the
        // first open enemy node.
        int node = Host.Find("CellMapNode").FindIndex(n => ((CellMapNode)n).nodeModel.type == eRoomType.enemy
            && ((CellMapNode)n).nodeModel.state == eMapNodeState.open);
        host.Run("click CellMapNode#" + node);
    }

    static void Play(Host host, int cardID, string target)
    {
        // A card that was not drawn fails the test here, not at the play command.
        Assert.Contains(Hero.unitModel.handCardList, card => card.id == cardID);
        host.Run("play " + cardID + " " + target);
    }

    static HeroUnit Hero { get { return Game.player.heroUnit; } }

    static BattleUnit Enemy { get { return Game.battleScene.unitControl.GetActionEnemyList()[0]; } }

    static int Level(BattleUnit unit, eBuffType type)
    {
        BuffModel buff = unit.buffControl.GetBuff(type);
        // A missing buff reads as level 0, so a buff that has run out compares equal to zero.
        return buff == null ? 0 : buff.level;
    }

    static void EnemyGivesHero(Host host, eBuffType type)
    {
        // One level of the buff is given to the enemy's allOther targets, which is the hero; the
        // one-second wait lets the action finish before anything is checked.
        Enemy.Act_OtherBuff((int)type, 1, Enemy.GetTargetList(eTargetType.allOther));
        host.Run("wait 1");
    }

    [Fact]
    public void HeroCardAttacksCountStrengthWeaknessAndTheTargetsVulnerabilityEnemyStrengthCountsOnce()
    {
        // 铁荆棘：敌人易伤1；火晶石：力量1；八音盒：敌人力量2；飞刀：战斗开始时对所有敌人6点伤害
        Host host = Battle(205, 208, 407, 219);
        // The expected hit points are tracked from here on as a running total of losses.
        Assert.Equal(Enemy.unitModel.maxHp - 6, Enemy.unitModel.nowHp);   // 装备的攻击不算力量和易伤
        int hp = Enemy.unitModel.nowHp;

        Play(host, 11011, "enemy0");
        Assert.Equal(hp - 9, Enemy.unitModel.nowHp);   // 酷烈·猛击6点，力量+1，易伤+35%

        EnemyGivesHero(host, eBuffType.XuRuo);
        Play(host, 11011, "enemy0");
        Assert.Equal(hp - 9 - 6, Enemy.unitModel.nowHp);   // 7，虚弱-35%为5，易伤+35%为6

        // 倒钩：易伤的敌人受到的伤害增加70%
        Game.player.GetEquip(330);
        Play(host, 11011, "enemy0");
        Assert.Equal(hp - 9 - 6 - 8, Enemy.unitModel.nowHp);   // 5，易伤+70%为8

        host.Run("click CellActionEnd");
        // The hero starts at 90: the intent of 10 plus the music box's 2 strength gives 12.
        Assert.Equal(90 - 12, Hero.unitModel.nowHp);   // 敌人的意图10点，力量+2只算一次
    }

    [Fact]
    public void CardShieldsCountTiGeAndSuiJia()
    {
        // 金刚石：体格1
        Host host = Battle(206);
        Play(host, 12011, "hero");
        Assert.Equal(6, Hero.unitModel.shield);   // 玄铁结界5点，体格+1

        host.Run("click CellActionEnd");
        // 10 damage less 6 shield leaves 4.
        Assert.Equal(90 - 4, Hero.unitModel.nowHp);   // 敌人攻击10点，先打掉6点护甲
        Assert.Equal(0, Hero.unitModel.shield);

        EnemyGivesHero(host, eBuffType.SuiJia);
        Play(host, 12011, "hero");
        // 6 less 35% is 3.9, which lands on 4.
        Assert.Equal(4, Hero.unitModel.shield);   // 6，碎甲-35%
    }

    [Fact]
    public void KangXingCancelsOneYiShangXuRuoOrSuiJiaPerLevel()
    {
        // 石化甲虫：抗性2
        Host host = Battle(345);
        EnemyGivesHero(host, eBuffType.XuRuo);
        EnemyGivesHero(host, eBuffType.YiShang);
        // Each of the two resistance levels cancels one of the two debuffs, so both stay at 0 and
        // resistance is used up.
        Assert.Equal(0, Level(Hero, eBuffType.XuRuo) + Level(Hero, eBuffType.YiShang));
        Assert.Equal(0, Level(Hero, eBuffType.KangXing));

        // With no resistance left, this third debuff is kept.
        EnemyGivesHero(host, eBuffType.SuiJia);
        Assert.Equal(1, Level(Hero, eBuffType.SuiJia));
    }

    [Fact]
    public void BuffsThatLastRoundsLoseALevelAtTheEndOfTheEnemysActionAndOfTheRoundForTheHero()
    {
        // 铁荆棘：敌人易伤1，黑暗之书翻倍为2；黑羽：英雄虚弱1；火晶石：力量1，不按回合减少
        Host host = Battle(205, 348, 405, 208);
        Assert.Equal(2, Level(Enemy, eBuffType.YiShang));
        Assert.Equal(1, Level(Hero, eBuffType.XuRuo));
        EnemyGivesHero(host, eBuffType.YiShang);

        host.Click("CellActionEnd", null);
        // Steps at most 300 frames, stopping as soon as the enemy's action has started, so the
        // levels below are read before that action ends.
        for (int i = 0; i < 300 && Game.battleScene.actionCount == 0; i++) host.Frames(1);
        Assert.Equal(1, Level(Hero, eBuffType.XuRuo));
        Assert.Equal(2, Level(Enemy, eBuffType.YiShang));

        host.Settle();
        // 10 plus 35% is 13.5, which lands on 13.
        Assert.Equal(90 - 13, Hero.unitModel.nowHp);   // 敌人攻击10点，英雄的易伤+35%
        Assert.Equal(0, Level(Hero, eBuffType.XuRuo) + Level(Hero, eBuffType.YiShang));
        // Only the enemy's vulnerability drops, from 2 to 1, while the flat strength from the fire
        // crystal stays at 1.
        Assert.Equal(1, Level(Enemy, eBuffType.YiShang));
        Assert.Equal(1, Level(Hero, eBuffType.LiLiang));
    }

    [Fact]
    public void YiShangThatAnEnemyGivesTheHeroInItsActionCountsAtItsNextAttackAsItsIntentShows()
    {
        // 野蛮侍从：攻击10点，防御，易伤攻击（6点，英雄易伤1），攻击14点
        Host host = Battle();
        // Three ended turns take the enemy through attack, defend and the vulnerability attack.
        for (int turn = 0; turn < 3; turn++) host.Run("click CellActionEnd");
        Assert.Equal(1, Level(Hero, eBuffType.YiShang));
        int hp = Hero.unitModel.nowHp;
        // 14 plus 35% is 18.9, shown as 18, and the next end of turn deals exactly that.
        Assert.Contains("intentCell/value_text: 18", host.Show());
        host.Run("click CellActionEnd");
        Assert.Equal(hp - 18, Hero.unitModel.nowHp);
        Assert.Equal(0, Level(Hero, eBuffType.YiShang));
    }

    [Fact]
    public void FaZanDoublesTheNextAttackCardAfterItsCount()
    {
        // 发簪：每打出8张攻击牌，获得残暴：下一张攻击牌造成双倍伤害
        Host host = Battle(209);
        // A count of 7 makes the next attack card the eighth.
        Game.player.equipControl.GetEquip(209).level = 7;
        int hp = Enemy.unitModel.nowHp;
        Play(host, 11011, "enemy0");
        Assert.Equal(1, Level(Hero, eBuffType.CanBao));
        Play(host, 11011, "enemy0");
        // The first card deals 6 and grants the buff; the second deals 12 and uses it up.
        Assert.Equal(hp - 6 - 12, Enemy.unitModel.nowHp);
        Assert.Equal(0, Level(Hero, eBuffType.CanBao));
    }

    [Fact]
    public void EquipmentActsWhenTakenOnGemsMaxHpAndTheDeckAndOnTheCardsThatJoinIt()
    {
        // Boot is used instead of NewRun because the day gift must be set before the run starts.
        Host host = TestHost.Boot();
        Game.optionData.FinishTeach(1);
        Game.optionData.SetDayEquip(301);
        host.Run("click MainScene start");
        host.Run("click HeroScene choose");
        host.Run("click DayGiftLayer sure");
        // 120 starting gems plus 300 gives 420.
        Assert.Contains("Game/TopUi/gem_text: 420", host.Show());   // 金元宝：拾取时获得300晶石

        Game.player.GetEquip(346);   // 罐头：最大生命提升12点
        Game.player.GetEquip(349);   // 诅咒手套：生命上限降低15点
        // 90 plus 12 minus 15 gives 87.
        Assert.Contains("Game/TopUi/hp_text: 87/87", host.Show());

        Game.player.GetEquip(229);   // 抛光石：随机升级2张攻击牌
        Assert.Equal(2, Game.player.ownCardList.Count(card => card.id == 11012 || card.id == 11022));

        Game.player.GetEquip(354);   // 星盘：获得战术牌时自动升级
        Game.player.GetEquip(406);   // 祈祷项链：不会再获得诅咒牌
        Game.player.GetCardToOwnGroup(new List<int> { 14031, 16011 });
        Assert.Equal(14032, Game.player.ownCardList.Last().id);
        // Counts the entries in the saved deck string, so the check also covers what reached the
        // saved hero data.
        Assert.Equal(12, Game.heroData.ownCard.Split(';').Length);
    }

    [Fact]
    public void XueZhiHuanActsOnTheFirstHpLossOfABattleOnlyAndIsResetForTheNextBattle()
    {
        // 血指环：战斗中第1次损失生命时，获得1点能量，抽1张牌
        Host host = Battle(214);
        EquipModel ring = Game.player.equipControl.GetEquip(214);
        host.Run("click CellActionEnd");
        // Ending the turn lets the enemy hit the hero, which is the first hit point loss of the
        // battle.
        Assert.True(ring.isTrigger);
        // Four energy and five cards a round, each plus the ring's one.
        Assert.Equal(4 + 1, Hero.unitModel.nowEnergy);
        Assert.Equal(5 + 1, Hero.unitModel.handCardList.Count);

        Enemy.Act_OtherAttack(5, Enemy.GetTargetList(eTargetType.allOther));
        host.Run("wait 1");
        // A second loss in the same battle adds nothing.
        Assert.Equal(5, Hero.unitModel.nowEnergy);
        Assert.Equal(6, Hero.unitModel.handCardList.Count);

        // 999 damage to every enemy ends the battle, and exiting the award list returns to the map
        // for the next room.
        Hero.Act_OtherAttack(999, Hero.GetTargetList(eTargetType.allOther));
        host.Run("wait 2");
        host.Run("click AwardListLayer exit");
        EnterEnemyRoom(host);
        Assert.False(ring.isTrigger);
    }

    [Fact]
    public void MoFaShuQianAndJingLingZhongZiAddCardsAndEnergyOnRoundOneOnly()
    {
        // 魔法书签：第1回合多抽2张；精灵种子：第1回合多1点能量
        Host host = Battle(201, 207);
        // Five cards and four energy a round, plus the bonuses on round one.
        Assert.Equal(5 + 2, Hero.unitModel.handCardList.Count);
        Assert.Equal(4 + 1, Hero.unitModel.nowEnergy);

        host.Run("click CellActionEnd");
        Assert.Equal(5, Hero.unitModel.handCardList.Count);
        Assert.Equal(4, Hero.unitModel.nowEnergy);
    }
}
