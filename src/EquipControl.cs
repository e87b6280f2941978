/*
 * Holds the hero's equipment by id, loads it from the hero save data and writes it back there.
 * CheckEquip runs each piece's effect through one switch. It takes an equipment id and often a
 * CheckEquipModel, whose value, isAble or actModel it reads and changes in place for the caller.
 * Several ids serve two moments and tell them apart by a null checkModel, by the battle state or
 * by theEvent. Per-equipment level and isTrigger carry counters and once-per-battle marks between
 * calls, and only isTrigger is saved.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备管理器：英雄拥有的装备，以及每件装备在各个时机的效果
/// </summary>
public class EquipControl
{
    //英雄拥有的装备（按装备id）
    public Dictionary<int, EquipModel> equipDic = new Dictionary<int, EquipModel>();

    /// <summary>
    /// 从存档读出英雄拥有的装备
    /// </summary>
    public static EquipControl Create()
    {
        EquipControl control = new EquipControl();
        SaveEquipListModel saveModel = Game.heroData.GetOwnEquipData();
        if (saveModel != null)
        {
            for (int i = 0; i < saveModel.equipList.Count; i++)
            {
                EquipModel model = EquipModel.Create(saveModel.equipList[i].equipID);
                model.isTrigger = saveModel.equipList[i].isTrigger;
                // The indexer lets a later save entry with the same id replace an earlier one;
                // level starts fresh, and cell is not set here.
                control.equipDic[saveModel.equipList[i].equipID] = model;
            }
        }
        return control;
    }

    /// <summary>
    /// 获得一件装备并存档
    /// </summary>
    public void AddEquip(int equipID)
    {
        // A re-added id replaces the old model, which resets its level and isTrigger, and the
        // whole list is then saved.
        equipDic[equipID] = EquipModel.Create(equipID);
        Save();
    }

    /// <summary>
    /// 拥有的装备，没有则为null
    /// </summary>
    public EquipModel GetEquip(int id)
    {
        EquipModel model;
        equipDic.TryGetValue(id, out model);
        return model;
    }

    /// <summary>
    /// 重置一件装备的触发标记和计数（每场战斗/每回合开始时）
    /// </summary>
    public void ReSetEquip(int id)
    {
        EquipModel model = GetEquip(id);
        if (model != null)
        {
            model.isTrigger = false;
            // Clears the counter as well and refreshes its display, but does not save.
            model.level = 0;
            model.cell.UpdateInfo();
        }
    }

    /// <summary>
    /// 清除所有装备的单场战斗触发标记
    /// </summary>
    public void ReSetAllEquip()
    {
        foreach (EquipModel model in equipDic.Values)
        {
            // Only isTrigger is cleared here; levels stay as they are, and the result is saved.
            model.isTrigger = false;
        }
        Save();
    }

    public bool CheckEquip(int id)
    {
        // Without a model, both checkModel and act stay null, and the cases below use that to pick
        // their no-model branch.
        return CheckEquip(id, null);
    }

    /// <summary>
    /// 拥有该装备时，执行它在当前时机的效果；返回是否拥有
    /// </summary>
    public bool CheckEquip(int id, CheckEquipModel checkModel)
    {
        EquipModel equip = GetEquip(id);
        if (equip == null)
        {
            return false;
        }

        BattleUnit hero = Game.player.heroUnit;
        ActModel act = null;
        if (checkModel != null)
        {
            act = checkModel.actModel;
        }

        switch (id)
        {
            //---------------战斗开始---------------
            //士力架、巧克力：恢复生命；战旗：非爪牙敌人死亡时恢复生命
            case 203:
            case 351:
            case 101:
                hero.Act_EquipRecover(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                break;
            //复苏树枝：精英/首领战斗开始时恢复生命
            case 417:
                // Compares the saved roomType: elite uses the first parameter, boss uses the
                // second, and any other room does nothing.
                if (Game.heroData.roomType == (int)eRoomType.elite)
                {
                    hero.Act_EquipRecover(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                }
                else if (Game.heroData.roomType == (int)eRoomType.boss)
                {
                    hero.Act_EquipRecover(equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //神秘的肉：战斗结束时生命不高于40点，恢复生命
            case 333:
                if (hero.unitModel.nowHp <= equip.getParam(0))
                {
                    hero.Act_EquipRecover(equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //铁荆棘、弹弓：给予所有敌人易伤/虚弱
            case 205:
            case 216:
                // In these buff cases the amount is the second argument, as case 353 shows by
                // passing its computed tiGe there, while the first argument comes from a later
                // table parameter.
                hero.Act_EquipBuff(equip.getParam(1), equip.getParam(0), hero.GetTargetList(eTargetType.allOther), equip);
                break;
            //金刚石、火晶石、石化甲虫、移动堡垒：获得体格/力量/抗性/硬甲；号角：敌人死亡时获得力量
            case 206:
            case 208:
            case 345:
            case 228:
            case 220:
                hero.Act_EquipBuff(equip.getParam(1), equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                break;
            //石拳：获得力量和体格
            case 402:
                hero.Act_EquipBuff(equip.getParam(1), equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                hero.Act_EquipBuff(equip.getParam(3), equip.getParam(2), hero.GetTargetList(eTargetType.self), equip);
                break;
            //餐盒：牌组中每有10张牌，获得1点体格
            case 353:
                // Integer division counts whole groups: 23 cards with parameters 10 and 1 give 2.
                // Fewer cards than the first parameter give 0, and nothing is applied.
                int tiGe = hero.unitModel.ownCardList.Count / equip.getParam(0) * equip.getParam(1);
                if (tiGe > 0)
                {
                    hero.Act_EquipBuff(equip.getParam(2), tiGe, hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //金属扣带：生命不高于40点，获得体格
            case 215:
                if (hero.unitModel.nowHp <= equip.getParam(0))
                {
                    hero.Act_EquipBuff(equip.getParam(2), equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //平底锅：获得护甲
            case 211:
                hero.Act_EquipDefence(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                break;
            //飞刀：对所有敌人造成伤害；火焰球：行动结束时对所有敌人造成伤害；黑色龙爪：消耗1张牌时对所有敌人造成伤害
            case 219:
            case 212:
            case 338:
                hero.Act_EquipAttack(equip.getParam(0), hero.GetTargetList(eTargetType.allOther), equip);
                break;
            //八音盒：战斗开始时所有敌人获得力量；每回合获得能量
            //黑羽：战斗开始时获得虚弱；每回合额外抽牌
            case 407:
            case 405:
                // One id serves two moments: without a model it applies the opening buff, and with
                // one it adds the first parameter to the caller's value.
                if (checkModel == null)
                {
                    eTargetType target = id == 407 ? eTargetType.allOther : eTargetType.self;
                    hero.Act_EquipBuff(equip.getParam(2), equip.getParam(1), hero.GetTargetList(target), equip);
                }
                else
                {
                    checkModel.value += equip.getParam(0);
                    equip.cell.AniTrigger();
                }
                break;
            //雪之哀伤、炎之愤怒：战斗开始时获得力量/体格，每回合开始时损失生命
            case 502:
            case 503:
                // Reversed from 405 and 407: a model means the opening buff, and no model means
                // the per-round hurt to the hero.
                if (checkModel != null)
                {
                    hero.Act_EquipBuff(equip.getParam(1), equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                }
                else
                {
                    hero.Act_EquipHurt(equip.getParam(2), hero.GetTargetList(eTargetType.self), equip);
                    equip.cell.AniTrigger();
                }
                break;

            //---------------回合开始：抽牌数量---------------
            //魔法书签：第1回合额外抽牌
            case 201:
                if (Game.battleScene.roundCount == 1)
                {
                    checkModel.value += equip.getParam(0);
                    equip.cell.AniTrigger();
                }
                break;
            //诅咒手套、狂风图腾：每回合额外抽牌
            case 349:
            case 413:
                checkModel.value += equip.getParam(0);
                equip.cell.AniTrigger();
                break;
            //熔岩之核：每回合额外抽牌，行动结束时受到手牌数量的伤害
            case 404:
                // The battle state selects the moment. At ActionEndStart a value of -4 deals 4 to
                // the hero, and zero or above deals nothing. At any other time the first parameter
                // is added to the draw count.
                if (Game.battleScene.state == eStageType.ActionEndStart)
                {
                    if (checkModel.value < 0)
                    {
                        hero.Act_EquipAttack(-checkModel.value, hero.GetTargetList(eTargetType.self), equip);
                    }
                }
                else
                {
                    checkModel.value += equip.getParam(0);
                    equip.cell.AniTrigger();
                }
                break;
            //风铃（抽牌）、无尽酒杯、大酒杯（能量）：每隔几个回合额外获得
            case 352:
            case 204:
            case 323:
                // The counter advances on every call and pays out on reaching the first parameter:
                // with 3, the third call adds the second parameter and the count restarts at 0.
                equip.level++;
                if (equip.level >= equip.getParam(0))
                {
                    equip.level = 0;
                    checkModel.value += equip.getParam(1);
                    equip.cell.AniTrigger();
                }
                equip.cell.UpdateInfo();
                break;

            //---------------回合开始：能量---------------
            //精灵种子：第1回合获得能量
            case 207:
                // Fires only in the round equal to the first parameter, adding the second.
                if (Game.battleScene.roundCount == equip.getParam(0))
                {
                    checkModel.value += equip.getParam(1);
                    equip.cell.AniTrigger();
                }
                break;
            //茶具：上次战斗后每到达一次营地，第一回合额外获得能量
            case 226:
                if (Game.battleScene.roundCount == 1)
                {
                    int[] rooms = Game.heroData.roomArray;
                    // Counts fire rooms walking back from two entries before the first 0 in
                    // roomArray, stopping at the first enemy, elite or boss room. For example,
                    // enemy, fire, shop, fire, enemy and then 0 at index 5 starts the walk at
                    // index 3 and counts 2. With no 0, IndexOf gives -1 and nothing is counted.
                    int fireNum = 0;
                    //最后一个房间是本场战斗，往前数到上一场战斗为止
                    for (int i = System.Array.IndexOf(rooms, 0) - 2; i >= 0; i--)
                    {
                        if (rooms[i] == (int)eRoomType.enemy || rooms[i] == (int)eRoomType.elite || rooms[i] == (int)eRoomType.boss)
                        {
                            break;
                        }
                        if (rooms[i] == (int)eRoomType.fire)
                        {
                            fireNum++;
                        }
                    }
                    if (fireNum > 0)
                    {
                        checkModel.value += equip.getParam(0) * fireNum;
                        equip.cell.AniTrigger();
                    }
                }
                break;
            //邪能火炬：每回合获得能量，回合结束受到伤害
            case 414:
                // Without a model this is the hurt to the hero; with one it adds energy.
                if (checkModel == null)
                {
                    hero.Act_EquipAttack(equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                }
                else
                {
                    checkModel.value += equip.getParam(0);
                    equip.cell.AniTrigger();
                }
                break;
            //巫毒面具：每回合获得能量，拾取宝箱遗物时获得1张诅咒牌
            case 409:
                if (checkModel == null)
                {
                    // The curse pick happens only when called without a model while the current
                    // scene is box.
                    if (Game.sceneMgr.nowSceneTag == eSceneTag.box)
                    {
                        List<int> curseList = new List<int>();
                        foreach (TCard card in TableData.TCardData.Values)
                        {
                            // Collects every card of type ZuZhou whose id ends in 1, then takes
                            // one of them at random.
                            if (card.type == (int)eHeroCardType.ZuZhou && card.id % 10 == 1)
                            {
                                curseList.Add(card.id);
                            }
                        }
                        List<int> getList = new List<int>();
                        getList.Add(curseList[Random.Range(0, curseList.Count)]);
                        //祈祷项链拥有时不会获得（GetCardToOwnGroup）
                        Game.player.GetCardToOwnGroup(getList);
                        equip.cell.AniTrigger();
                    }
                }
                else
                {
                    checkModel.value += equip.getParam(0);
                    equip.cell.AniTrigger();
                }
                break;
            //扭曲之镜：每回合获得能量
            case 415:
                checkModel.value += equip.getParam(0);
                equip.cell.AniTrigger();
                break;
            //束缚之链：每回合获得能量，每回合打出的牌不能超过6张
            case 412:
                // theEvent selects the moment. For "checkCard", isAble becomes true once the play
                // count in level reaches the second parameter. "useCard" counts one play, and any
                // other event does nothing.
                switch (checkModel.theEvent)
                {
                    case "energy":
                        checkModel.value += equip.getParam(0);
                        equip.cell.AniTrigger();
                        break;
                    case "checkCard":
                        checkModel.isAble = equip.level >= equip.getParam(1);
                        break;
                    case "useCard":
                        equip.level++;
                        equip.cell.UpdateInfo();
                        break;
                }
                break;

            //---------------行动开始/结束---------------
            //防御勋章：失去50%护甲，而不是全部
            case 416:
                // Takes a truncated percentage of the caller's value: 15 at 50 percent becomes 7.
                checkModel.value = checkModel.value * equip.getParam(0) / 100;
                equip.cell.AniTrigger();
                break;
            //时之笛：手牌超过1张，下回合额外获得能量
            case 411:
                // Needs strictly more cards in hand than the first parameter.
                if (hero.unitModel.handCardList.Count > equip.getParam(0))
                {
                    hero.Act_EquipBuff(equip.getParam(2), equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //磨刀石：手牌有攻击牌，对所有敌人造成伤害
            case 325:
                if (HasHandCard(hero, eHeroCardType.GongJi))
                {
                    hero.Act_EquipAttack(equip.getParam(0), hero.GetTargetList(eTargetType.allOther), equip);
                }
                break;
            //护甲片：手牌有防御牌，获得护甲
            case 326:
                if (HasHandCard(hero, eHeroCardType.FangYu))
                {
                    hero.Act_EquipDefence(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //古代螺母：获得剩余手牌数量的护甲
            case 322:
                // Scales with hand size, so an empty hand gives 0 and queues no defence.
                int shield = hero.unitModel.handCardList.Count * equip.getParam(0);
                if (shield > 0)
                {
                    hero.Act_EquipDefence(shield, hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //笨重头盔：没有护甲时获得护甲
            case 202:
                // Only a shield of exactly 0 qualifies.
                if (hero.unitModel.shield == 0)
                {
                    hero.Act_EquipDefence(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                }
                break;
            //水晶瓶：最多保留3点能量到下回合（value为要丢弃的能量）
            case 337:
                // value is the energy the caller will discard, and up to the first parameter of it
                // is kept: 5 with parameter 3 leaves 2 to discard, and 2 leaves 0.
                if (checkModel.value > 0)
                {
                    checkModel.value -= Mathf.Min(checkModel.value, equip.getParam(0));
                    equip.cell.AniTrigger();
                }
                break;

            //---------------受到伤害---------------
            //银戒指：损失生命不高于5点时，降低到1点
            case 343:
                // Only a loss above the second parameter and at most the first is lowered to the
                // second. With 5 and 1, a loss of 4 becomes 1, while losses of 1 or 6 stay.
                if (checkModel.value > equip.getParam(1) && checkModel.value <= equip.getParam(0))
                {
                    checkModel.value = equip.getParam(1);
                    equip.cell.AniTrigger();
                }
                break;
            //坚韧勋章：受到攻击失去生命时，获得失去生命值50%的护甲
            case 321:
                // Takes a truncated percentage of the life lost: 9 at 50 percent gives 4, while a
                // loss of 1 gives 0 and adds nothing.
                int getShield = checkModel.value * equip.getParam(0) / 100;
                if (getShield > 0)
                {
                    hero.Act_EquipDefence(getShield, hero.GetTargetList(eTargetType.self), equip, 0f, true);
                }
                break;
            //血指环：战斗中第1次损失生命时，获得能量，抽牌
            case 214:
                // isTrigger allows this once until ReSetAllEquip or ReSetEquip clears it. Energy
                // changes at once, while the draw goes through an action.
                if (!equip.isTrigger)
                {
                    equip.isTrigger = true;
                    hero.ChangeEnergy(equip.getParam(0));
                    equip.cell.AniTrigger();
                    hero.Act_EquipGetCard(equip.getParam(1), equip);
                }
                break;
            //凤凰蛋：每场战斗抵挡1次必死的攻击，并把生命恢复到10点
            case 408:
                if (!equip.isTrigger)
                {
                    equip.isTrigger = true;
                    // isAble tells the caller the hit was stopped; a second call before the flag
                    // is cleared leaves isAble unchanged.
                    checkModel.isAble = true;
                    hero.OnGetHp(equip.getParam(0));
                    equip.cell.AniTrigger();
                }
                break;
            //秘银盾刺：被攻击时，对攻击者造成伤害
            case 210:
                // Needs the ActModel overload; attacks from the hero itself and from dead
                // attackers get no reply.
                if (act.fromUnit != hero && !act.fromUnit.isDie)
                {
                    hero.Act_EquipAttack(equip.getParam(0), hero.GetTargetList(eTargetType.other, act.fromUnit), equip, 0f, true);
                }
                break;
            //战鼓：非爪牙敌人死亡，获得能量，抽牌
            case 327:
                hero.ChangeEnergy(equip.getParam(0));
                equip.cell.AniTrigger();
                hero.Act_EquipGetCard(equip.getParam(1), equip);
                break;

            //---------------状态---------------
            //毒药瓶：给予易伤时，同时给予虚弱
            case 336:
                // Matches the buff id held in the second parameter with a positive level, then
                // adds the third-parameter buff to the same targets.
                if (act.buffID == equip.getParam(1) && act.level > 0)
                {
                    hero.Act_EquipBuff(equip.getParam(2), equip.getParam(0), act.toUnitList, equip, 0f, true);
                }
                break;
            //黑暗之书：造成的易伤和虚弱层数翻倍
            case 348:
                if ((act.buffID == (int)eBuffType.YiShang || act.buffID == (int)eBuffType.XuRuo) && act.level > 0)
                {
                    // Doubling the level in place means the caller's action now carries the
                    // doubled amount.
                    act.level *= 2;
                    equip.cell.AniTrigger();
                }
                break;
            //护身符、精钢锭：不会受到虚弱/碎甲
            case 339:
            case 340:
                if (act.buffID == equip.getParam(0) && act.level > 0)
                {
                    // Cancels only positive levels of the buff id held in the first parameter.
                    act.level = 0;
                    equip.cell.AniTrigger();
                }
                break;
            //绷带：每场战斗抵消3层易伤（level为本场已抵消的层数）
            case 217:
                if (act.buffID == equip.getParam(1) && act.level > 0 && equip.level < equip.getParam(0))
                {
                    // Cancels no more than the rest of the per-battle allowance: with allowance 3,
                    // 1 already used and an incoming 4, it cuts 2, leaving a level of 2 and the
                    // allowance used up.
                    int cutNum = Mathf.Min(act.level, equip.getParam(0) - equip.level);
                    act.level -= cutNum;
                    equip.level += cutNum;
                    equip.cell.UpdateInfo();
                    equip.cell.AniTrigger();
                }
                break;

            //---------------卡牌---------------
            //符石：每丢弃1张牌，获得护甲
            case 332:
                hero.Act_EquipDefence(equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                break;
            //魔纹布袋：没有手牌时抽1张牌，每回合最多6次
            case 335:
                // Draws only during the hero's action with an empty hand, while below the cap in
                // the second parameter, and when no draw action is already waiting, so one empty
                // hand does not queue two draws.
                if (hero.isAction && hero.unitModel.handCardList.Count == 0 && equip.level < equip.getParam(1)
                    && !Game.battleScene.actionList.Exists(theAct => theAct.actType == eActType.getCard && !theAct.isTrigger))
                {
                    equip.level++;
                    equip.cell.UpdateInfo();
                    hero.Act_EquipGetCard(equip.getParam(0), equip);
                }
                break;
            //作弊指南：本回合打出的牌（有能量消耗记1，没有记0）依次凑成效果里的暗号时，造成伤害并获得护甲
            case 501:
                // level keeps the last four plays as bits, newest lowest: level 5 (0101) followed
                // by a play with cost gives 11 (1011), and % 16 drops the oldest bit.
                equip.level = (equip.level * 2 + (checkModel.value > 0 ? 1 : 0)) % 16;
                string[] codeArr = equip.tableData.effect.Split('-');
                for (int i = 0; i < codeArr.Length; i++)
                {
                    // Each '-'-separated effect entry is read as a binary number. The first match
                    // attacks the allOther targets for parameter 2i, grants parameter 2i+1 defence
                    // and clears the bits.
                    if (equip.level == System.Convert.ToInt32(codeArr[i], 2))
                    {
                        equip.level = 0;
                        hero.Act_EquipAttack(equip.getParam(i * 2), hero.GetTargetList(eTargetType.allOther), equip);
                        hero.Act_EquipDefence(equip.getParam(i * 2 + 1), hero.GetTargetList(eTargetType.self), equip);
                        break;
                    }
                }
                equip.cell.UpdateInfo();
                break;
            //古木：打出3点能量消耗的卡牌时，恢复能量
            case 324:
                // Compares the caller's value to the first parameter and restores the second as
                // energy when it is reached.
                if (checkModel.value >= equip.getParam(0))
                {
                    hero.ChangeEnergy(equip.getParam(1));
                    equip.cell.AniTrigger();
                }
                break;
            //发簪：每打出第N张攻击牌，下一张攻击牌造成双倍伤害（获得残暴）
            //晶石手链：每打出6次攻击牌，获得力量
            //飞镖、怀表：1回合内每打出3/4张攻击牌，获得力量/体格
            case 209:
            case 347:
            case 328:
            case 329:
                // The four ids share one counter rule: each attack play advances level, and
                // reaching the first parameter resets it and applies the buff, so with 3 the
                // third, sixth and ninth attack plays pay out.
                if (checkModel.cardType == eHeroCardType.GongJi)
                {
                    equip.level++;
                    if (equip.level >= equip.getParam(0))
                    {
                        equip.level = 0;
                        hero.Act_EquipBuff(equip.getParam(2), equip.getParam(1), hero.GetTargetList(eTargetType.self), equip);
                    }
                    equip.cell.UpdateInfo();
                }
                break;
            //黑珍珠：每打出3张战术牌，抽1张牌
            case 334:
                // The same counter rule applies to ZhanShu plays, paying out with a draw.
                if (checkModel.cardType == eHeroCardType.ZhanShu)
                {
                    equip.level++;
                    if (equip.level >= equip.getParam(0))
                    {
                        equip.level = 0;
                        hero.Act_EquipGetCard(equip.getParam(1), equip);
                    }
                    equip.cell.UpdateInfo();
                }
                break;
            //蓝龙鳞片：1回合内每打出3张防御牌，恢复能量
            case 331:
                if (checkModel.cardType == eHeroCardType.FangYu)
                {
                    equip.level++;
                    if (equip.level >= equip.getParam(0))
                    {
                        equip.level = 0;
                        hero.ChangeEnergy(equip.getParam(1));
                        equip.cell.AniTrigger();
                    }
                    equip.cell.UpdateInfo();
                }
                break;
            //魔法针线：每打出1张牌，下回合获得护甲（坚固）
            case 350:
                hero.Act_EquipBuff(equip.getParam(1), equip.getParam(0), hero.GetTargetList(eTargetType.self), equip);
                break;

            //---------------地图/商店---------------
            //小风车：问号房间不会再遇到敌人；祈祷项链：不会再获得诅咒牌
            case 222:
            // These ids only animate here; the effect rests on the caller seeing the true return.
            case 406:
                equip.cell.AniTrigger();
                break;
            //寻龙尺：精英掉落的遗物数量
            case 403:
                // Overwrites the caller's value with the first parameter rather than adding to it.
                checkModel.value = equip.getParam(0);
                equip.cell.AniTrigger();
                break;
            //旧账本：在商店购买物品，回复生命
            case 305:
                Game.player.ChangeHp(equip.getParam(0));
                equip.cell.AniTrigger();
                break;
        }
        // Any owned id returns true, even one that has no case above.
        return true;
    }

    //手牌中是否有该类型的牌
    private bool HasHandCard(BattleUnit hero, eHeroCardType type)
    {
        for (int i = 0; i < hero.unitModel.handCardList.Count; i++)
        {
            // Compares the table's int type with the enum's int value.
            if (hero.unitModel.handCardList[i].tableData.type == (int)type)
            {
                return true;
            }
        }
        return false;
    }

    //把装备列表（连同触发标记）存档
    private void Save()
    {
        // Rebuilds the whole save list from the dictionary, keeping each id and its isTrigger;
        // levels are not saved.
        SaveEquipListModel saveModel = SaveEquipListModel.Create();
        foreach (EquipModel model in equipDic.Values)
        {
            SaveEquipModel saveEquip = SaveEquipModel.Create(model.tableData.id);
            saveEquip.isTrigger = model.isTrigger;
            saveModel.AddEquip(saveEquip);
        }
        Game.heroData.SetOwnEquipData(saveModel);
    }
}
