/*
 * Keeps one unit's buffs in a dictionary keyed by buff id and runs each buff's effect on request.
 * AddBuff either stacks levels onto an existing entry or stores the given model. BuffLevelReduce
 * and RemoveBuff take levels away, and both paths notify the unit and refresh its buff display.
 * OnStageChanged ticks the round-limited buffs down once per matching stage. CheckBuff takes the
 * buff type for the current moment and an optional model, which it reads and changes in place.
 * Per-buff isTrigger and value carry state between calls until ResetBuff clears them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单位的buff管理器
/// </summary>
public class BuffControl
{
    //单位身上的buff，key为buffID
    public Dictionary<int, BuffModel> buffDic = new Dictionary<int, BuffModel>();

    /// <summary>
    /// The owner of every buff here, assigned only in Create; it receives all notifications and
    /// picks the targets.
    /// </summary>
    private BattleUnit unit;

    //持续回合的buff，每次减少1层
    private static eBuffType[] roundBuffArray = {
        eBuffType.YiShang, eBuffType.SuiJia, eBuffType.XuRuo, eBuffType.ChenZhong, eBuffType.HunLuan,
        eBuffType.ShuFu, eBuffType.ChiHuan, eBuffType.YaYi, eBuffType.WuXing, eBuffType.SuoBing,
    };

    public static BuffControl Create(BattleUnit unit)
    {
        return new BuffControl()
        {
            unit = unit,
        };
    }

    /// <summary>
    /// Buff ids and eBuffType values share one numbering: AddBuff casts model.id to the enum and
    /// this lookup casts it back, returning null when the id is absent.
    /// </summary>
    public BuffModel GetBuff(eBuffType type)
    {
        if (buffDic.ContainsKey((int)type))
        {
            return buffDic[(int)type];
        }
        return null;
    }

    /// <summary>
    /// 获得buff，已有同id的buff则叠加层数，层数为0时移除（无层数的buff除外）
    /// </summary>
    public void AddBuff(BuffModel model)
    {
        BuffModel nowBuff = GetBuff((eBuffType)model.id);
        if (nowBuff == null)
        {
            // The stored buff is the very object passed in, so later changes through either
            // reference affect the same buff.
            nowBuff = model;
            // isTrigger is set only for a buff new to this unit, and only when a hero receives it
            // from another unit while actionCount is above zero; OnStageChanged then skips one
            // reduction.
            buffDic.Add(model.id, model);
            //敌人行动时给予英雄的buff，到它下次行动时仍然有效：这个回合结束时不减少
            model.isTrigger = unit.isHero && model.fromUnit != unit && Game.battleScene.actionCount > 0;
        }
        else
        {
            // Stacking adds the incoming level, which may be negative: LiLiang at 2 plus a model
            // of -2 gives 0, and plus -3 gives -1, which stays because removal below checks for
            // exactly zero.
            nowBuff.level += model.level;
        }

        // On a stack, OnGetBuff receives the incoming model, so it sees the added amount rather
        // than the total, and it runs before any removal.
        unit.OnGetBuff(model);

        // Only a level of exactly 0 removes the buff, and only when the table's isLock is 0; a new
        // buff added with level 0 is therefore stored and removed in the same call.
        if (nowBuff.level == 0 && nowBuff.tableData.isLock == 0)
        {
            RemoveBuff(nowBuff);
        }
    }

    /// <summary>
    /// 减少buff层数，减到0移除
    /// </summary>
    public void BuffLevelReduce(BuffModel model, int num)
    {
        // A num larger than the level still removes the buff. A num of 0 leaves the level as it is
        // but still notifies the unit and refreshes the display.
        model.level -= num;
        if (model.level <= 0)
        {
            RemoveBuff(model);
            return;
        }
        // RemoveBuff already notifies and refreshes on removal, so the early return keeps each
        // call to one notification.
        unit.OnLoseBuff(model);
        unit.uiInfo.UpdateBuff();
    }

    /// <summary>
    /// 清除buff每回合的触发标记和计数
    /// </summary>
    public void ResetBuff(eBuffType type)
    {
        // Nothing happens if the unit lacks the buff, and the level is kept either way.
        BuffModel model = GetBuff(type);
        if (model != null)
        {
            model.isTrigger = false;
            model.value = 0;
        }
    }

    /// <summary>
    /// Only the stage that matches the unit's side ticks the buffs; every other stage is ignored.
    /// </summary>
    public void OnStageChanged(eStageType type)
    {
        //英雄的在回合结束时（敌人行动之后）减少，敌人的在自己行动结束时
        if (type == (unit.isHero ? eStageType.RoundEndStart : eStageType.ActionEndStart))
        {
            for (int i = 0; i < roundBuffArray.Length; i++)
            {
                BuffModel model = GetBuff(roundBuffArray[i]);
                if (model != null)
                {
                    // isTrigger buys exactly one skipped tick: the flag is cleared and the level
                    // stays, so the next matching stage reduces it.
                    if (model.isTrigger)
                    {
                        model.isTrigger = false;
                        continue;
                    }
                    // Each round buff loses one level per tick and goes away at zero, so a level-3
                    // buff with no skip lasts three ticks.
                    BuffLevelReduce(model, 1);
                }
            }
        }
    }

    /// <summary>
    /// 单位拥有该buff时，在此时机发动它；返回是否拥有（分裂返回是否达到分裂条件）
    /// theModel：ActModel（攻击、获得buff）、ValueModel（抽牌数、能量恢复、伤害值）、CardModel（抽到或打出的牌）、BuffModel（获得的buff）
    /// </summary>
    public bool CheckBuff(eBuffType type, BaseModel theModel = null)
    {
        // An absent buff returns false before any cast, so a caller may pass a model of any type
        // when the buff is missing.
        BuffModel buff = GetBuff(type);
        if (buff == null)
        {
            return false;
        }

        // theModel is cast to three types, and the ones it is not stay null. A case that reads a
        // null one throws NullReferenceException, so the caller must pass the type that case
        // expects. Several cases test which cast is non-null to tell two calling moments apart.
        ActModel actModel = theModel as ActModel;
        ValueModel valueModel = theModel as ValueModel;
        CardModel cardModel = theModel as CardModel;
        // num scales the first table parameter by the level: parameter 3 at level 2 gives 6. Cases
        // that call getParam(0) directly ignore the level.
        int num = buff.getParam(0) * buff.level;
        List<BattleUnit> selfList = unit.GetTargetList(eTargetType.self);

        switch (type)
        {
            //——————————攻击与防御的数值——————————
            case eBuffType.LiLiang:
            case eBuffType.TiGe:
                // LiLiang and TiGe levels may be negative, so the sum is clamped at zero: value 4
                // with num -6 becomes 0.
                actModel.value += num;
                if (actModel.value < 0)
                {
                    actModel.value = 0;
                }
                break;
            case eBuffType.XuRuo:
            case eBuffType.SuiJia:
                // Removes a percentage rounded down: value 10 with parameter 25 loses floor(2.5) =
                // 2 and becomes 8. The level does not scale the percentage.
                actModel.value -= (int)Mathf.Floor(actModel.value * buff.getParam(0) / 100f);
                break;

            //——————————被攻击——————————
            case eBuffType.YiShang:
                int yiShangPer = buff.getParam(0);
                //倒钩：易伤状态的敌人受到的伤害增加到70%
                EquipModel daoGou = Game.player.equipControl.GetEquip(330);
                // If the player holds equipment 330, its first parameter replaces the buff's
                // percentage rather than adding to it.
                if (daoGou != null)
                {
                    yiShangPer = daoGou.getParam(0);
                }
                // For example, trueValue 10 at 50 percent gains 5 and becomes 15.
                actModel.trueValue += (int)Mathf.Floor(actModel.trueValue * yiShangPer / 100f);
                break;
            case eBuffType.LingMin:
                // Only the first hit while isTrigger is false is reduced; later hits pass
                // unchanged until ResetBuff clears the flag.
                if (!buff.isTrigger)
                {
                    buff.isTrigger = true;
                    actModel.trueValue -= (int)Mathf.Floor(actModel.trueValue * buff.getParam(0) / 100f);
                }
                break;
            case eBuffType.LingTi:
                actModel.trueValue -= (int)Mathf.Floor(actModel.trueValue * buff.getParam(0) / 100f);
                break;
            case eBuffType.XuWu:
                actModel.trueValue = Mathf.Max(0, actModel.trueValue - num);
                break;
            case eBuffType.WuXing:
                // The hit is capped at the first parameter regardless of level; YingJia applies
                // the same cap and then spends one level.
                actModel.trueValue = Mathf.Min(actModel.trueValue, buff.getParam(0));
                break;
            case eBuffType.YingJia:
                actModel.trueValue = Mathf.Min(actModel.trueValue, buff.getParam(0));
                BuffLevelReduce(buff, 1);
                break;
            case eBuffType.JieJie:
                // Absorbs up to num and spends levels in whole units of the first parameter.
                // Parameter 5 at level 3 gives num 15, so a hit of 12 is fully absorbed and costs
                // 12 / 5 = 2 levels, leaving 1. A hit of 4 is absorbed but costs 0 levels by
                // integer division.
                int absorb = Mathf.Min(num, actModel.trueValue);
                actModel.trueValue -= absorb;
                if (absorb > 0)
                {
                    BuffLevelReduce(buff, absorb / buff.getParam(0));
                }
                break;
            case eBuffType.ChongNeng:
                unit.OnGetShield(num);
                break;
            case eBuffType.BengSui:
                unit.OnLoseShield(-num);
                BuffLevelReduce(buff, 1);
                break;
            case eBuffType.JianCi:
                unit.Act_OtherAttack(num, unit.GetTargetList(eTargetType.other, actModel.fromUnit));
                break;
            case eBuffType.FanJi:
                // Returns a truncated percentage of the hit after reductions: trueValue 20 with
                // num 30 gives 6, and a result under 1 sends nothing.
                int fanJiValue = actModel.trueValue * num / 100;
                if (fanJiValue > 0)
                {
                    unit.Act_OtherAttack(fanJiValue, unit.GetTargetList(eTargetType.other, actModel.fromUnit));
                }
                break;
            case eBuffType.YanTi:
                unit.Act_OtherHurt(num, unit.GetTargetList(eTargetType.allOther));
                break;
            case eBuffType.FengKuang:
                unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                break;
            //被攻击时增加层数并反伤，行动结束时重置层数
            case eBuffType.FanShe:
                // A ValueModel marks the reset call and overwrites the level with its value. An
                // attack instead fires back and then adds one level, so num comes from the level
                // before this hit.
                if (valueModel != null)
                {
                    buff.level = valueModel.value;
                }
                else
                {
                    unit.Act_OtherAttack(num, unit.GetTargetList(eTargetType.allOther));
                    buff.level++;
                }
                unit.uiInfo.UpdateBuff();
                break;
            //被攻击时记录，回合结束时召唤
            case eBuffType.LieSheng:
                // An ActModel marks a hit. A later call without one summons from the first
                // parameter and clears the mark, so several hits before that call still summon
                // only once.
                if (actModel != null)
                {
                    buff.isTrigger = true;
                }
                else if (buff.isTrigger)
                {
                    buff.isTrigger = false;
                    unit.Act_AddUnit(buff.getParam(0), null);
                }
                break;
            //被攻击时记录，回合结束时未被攻击则获得力量
            case eBuffType.NingJu:
                // Here the roles are reversed: a call without a ValueModel marks a hit, and the
                // call with one gives LiLiang only when no hit was marked. This case never clears
                // the mark itself.
                if (valueModel == null)
                {
                    buff.isTrigger = true;
                }
                else if (!buff.isTrigger)
                {
                    unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                }
                break;

            //——————————获得buff——————————
            case eBuffType.KangXing:
                // Only a positive level of YiShang, XuRuo or SuiJia is cancelled; zeroing
                // actModel.level stops the incoming buff and costs this buff one level.
                if (actModel.level > 0 && (actModel.buffID == (int)eBuffType.YiShang
                    || actModel.buffID == (int)eBuffType.XuRuo || actModel.buffID == (int)eBuffType.SuiJia))
                {
                    actModel.level = 0;
                    BuffLevelReduce(buff, 1);
                }
                break;
            case eBuffType.BaiZhan:
                // Triggers for a buff from another unit when its level is negative, or when it is
                // positive and its table row has isPower 0.
                if (actModel.fromUnit != unit && (actModel.level < 0
                    || (actModel.level > 0 && TableData.TBuffData[actModel.buffID].isPower == 0)))
                {
                    unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                }
                break;
            case eBuffType.QaingJian:
                // Needs the gained BuffModel itself as theModel; a negative level or an isPower of
                // 0 grants defence.
                BuffModel getBuff = theModel as BuffModel;
                if (getBuff.level < 0 || getBuff.tableData.isPower == 0)
                {
                    unit.Act_OtherDefence(num, selfList);
                }
                break;

            //——————————抽牌——————————
            case eBuffType.ChenZhong:
                cardModel.energyCost += buff.getParam(0);
                break;
            case eBuffType.HunLuan:
                // Random.Range with int bounds excludes the upper one, so the cost becomes
                // anything from 0 up to the first parameter inclusive.
                cardModel.energyCost = Random.Range(0, buff.getParam(0) + 1);
                break;

            //——————————回合开始：抽牌数与能量恢复——————————
            case eBuffType.MinRui:
            case eBuffType.WuJin:
                valueModel.value += num;
                break;
            case eBuffType.XueXing:
                valueModel.value += num;
                unit.Act_OtherHurt(buff.getParam(1) * buff.level, selfList);
                break;
            case eBuffType.ChiHuan:
            case eBuffType.YaYi:
                // Subtracts the first parameter without scaling by level, and the result never
                // goes below zero.
                valueModel.value = Mathf.Max(0, valueModel.value - buff.getParam(0));
                break;
            case eBuffType.QingXi:
                valueModel.value += num;
                // QingXi, BenZhuo and YiZhi act once and are removed whatever their level, so
                // their whole level counts in that single use.
                RemoveBuff(buff);
                break;
            case eBuffType.BenZhuo:
            case eBuffType.YiZhi:
                valueModel.value = Mathf.Max(0, valueModel.value - num);
                RemoveBuff(buff);
                break;

            //——————————阶段——————————
            case eBuffType.ShaYi:
            case eBuffType.YiShi:
                unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                break;
            case eBuffType.JiHun:
                unit.Act_OtherBuff((int)eBuffType.LiLiang, num, unit.GetTargetList(eTargetType.allSelf));
                break;
            case eBuffType.FenNu:
                // Compares percentages without division: maxHp 80 and parameter 50 give 4000, so
                // nowHp 39 (3900) triggers and nowHp 40 does not.
                if (unit.unitModel.nowHp * 100 < unit.unitModel.maxHp * buff.getParam(1))
                {
                    unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                }
                break;
            case eBuffType.KuangZi:
                unit.Act_OtherBuff((int)eBuffType.LiLiang, -num, selfList);
                RemoveBuff(buff);
                break;
            case eBuffType.PoSui:
                List<BattleUnit> otherList = unit.GetTargetList(eTargetType.allOther);
                for (int i = 0; i < otherList.Count; i++)
                {
                    otherList[i].OnLoseShield(-num);
                }
                break;
            case eBuffType.JianGu:
                unit.Act_OtherDefence(num, selfList);
                RemoveBuff(buff);
                break;
            case eBuffType.JianYing:
            case eBuffType.QiangRen:
            case eBuffType.PingZhang:
                unit.Act_OtherDefence(num, selfList);
                break;
            case eBuffType.HuWei:
                unit.Act_OtherDefence(num, unit.GetTargetList(eTargetType.allSelf));
                break;
            //回合开始时获得护甲，失去生命时减少层数
            case eBuffType.DieJia:
                if (valueModel != null)
                {
                    unit.Act_OtherDefence(num, selfList);
                }
                else
                {
                    BuffLevelReduce(buff, 1);
                }
                break;
            case eBuffType.ZaiSheng:
                unit.Act_OtherRecover(num, selfList);
                break;
            case eBuffType.LianJie:
                unit.Act_OtherRecover(num, unit.GetTargetList(eTargetType.allSelf));
                break;
            case eBuffType.ChongSheng:
                // Uses at-or-below the first parameter's percentage, heals the full missing
                // health, then removes the buff so it works once.
                if (unit.unitModel.nowHp * 100 <= unit.unitModel.maxHp * buff.getParam(0))
                {
                    unit.Act_OtherRecover(unit.unitModel.maxHp - unit.unitModel.nowHp, selfList);
                    RemoveBuff(buff);
                }
                break;
            case eBuffType.PiBei:
            case eBuffType.BengKui:
                unit.Act_OtherHurt(num, selfList);
                BuffLevelReduce(buff, 1);
                break;
            case eBuffType.GuoRe:
                unit.Act_OtherHurt(num, selfList);
                break;
            case eBuffType.ZhuoRe:
            case eBuffType.DuYe:
                unit.Act_OtherHurt(num, unit.GetTargetList(eTargetType.allOther));
                break;
            case eBuffType.LingHun:
                unit.Act_OtherHurt(num, unit.GetTargetList(eTargetType.allOther));
                unit.Act_OtherRecover(num, selfList);
                break;
            case eBuffType.HeiAn:
                unit.Act_OtherBuff((int)eBuffType.HunLuan, num, unit.GetTargetList(eTargetType.allOther));
                break;
            //英雄一回合打出的牌数达到要求时，回合结束获得力量
            case eBuffType.KuangWang:
                if (cardModel != null)
                {
                    // A CardModel counts one played card. A call without one is the end-of-round
                    // check: it grants LiLiang when the count reached the second parameter, and it
                    // always restarts the count.
                    buff.value++;
                }
                else
                {
                    if (buff.value >= buff.getParam(1))
                    {
                        unit.Act_OtherBuff((int)eBuffType.LiLiang, num, selfList);
                    }
                    buff.value = 0;
                }
                break;
            case eBuffType.TunShi:
                // The unit is taken out of the list so it cannot consume itself; only the first
                // remaining unit dies, and healing happens only then.
                List<BattleUnit> zhaoYaList = Game.battleScene.unitControl.GetAllZhaoYaList();
                zhaoYaList.Remove(unit);
                if (zhaoYaList.Count > 0)
                {
                    zhaoYaList[0].Act_DieUnit(zhaoYaList[0]);
                    unit.Act_OtherRecover(num, selfList);
                }
                break;
            //失去生命时记录，行动结束时恢复
            case eBuffType.ShiXue:
                // Calls with a ValueModel add the health lost. The call without one heals the
                // stored total times the first parameter's percentage, truncated, and then
                // restarts: 25 lost at 40 percent heals 10.
                if (valueModel != null)
                {
                    buff.value += valueModel.value;
                }
                else
                {
                    int recover = buff.value * buff.getParam(0) / 100;
                    if (recover > 0)
                    {
                        unit.Act_OtherRecover(recover, selfList);
                    }
                    buff.value = 0;
                }
                break;
            case eBuffType.RongJin:
                // Spends as many levels as the ValueModel's value; reaching zero or below removes
                // the buff.
                BuffLevelReduce(buff, valueModel.value);
                break;
            //生命降到一半时改为分裂的行动
            case eBuffType.FenLie:
                // Returns on every check whether health is at or under the first parameter's
                // percentage. Only the first such check sets isTrigger and asks for a new intent,
                // and the cast requires the unit to be an EnemyUnit.
                bool isSplit = unit.unitModel.nowHp * 100 <= unit.unitModel.maxHp * buff.getParam(0);
                if (isSplit && !buff.isTrigger)
                {
                    buff.isTrigger = true;
                    ((EnemyUnit)unit).GetIntent();
                }
                return isSplit;
            case eBuffType.FuSu:
                if (!buff.isTrigger)
                {
                    buff.isTrigger = true;
                    unit.Act_OtherRecover(num, selfList);
                }
                break;
            case eBuffType.MaiChong:
                unit.Act_OtherDefence(valueModel.value, selfList);
                break;
            case eBuffType.Siyao:
                unit.Act_OtherRecover(num, selfList);
                break;

            //——————————死亡——————————
            case eBuffType.ZiBao:
                unit.Act_OtherAttack(num, unit.GetTargetList(eTargetType.allOther));
                break;
            case eBuffType.JianXiao:
                unit.Act_OtherBuff((int)eBuffType.YiShang, num, unit.GetTargetList(eTargetType.allOther));
                break;
            case eBuffType.NianYe:
                unit.Act_OtherBuff((int)eBuffType.XuRuo, num, unit.GetTargetList(eTargetType.allOther));
                break;

            //——————————打出卡牌——————————
            //下一张攻击牌造成双倍伤害：这张牌刚加入的攻击行动
            case eBuffType.CanBao:
                // Multiplies every queued card attack from this unit that has not started, not
                // just one, and only then removes the buff.
                foreach (ActModel act in Game.battleScene.actionList)
                {
                    if (act.fromUnit == unit && act.actType == eActType.attack && act.fromType == eFromType.card && !act.isTrigger)
                    {
                        act.value *= buff.getParam(0);
                    }
                }
                RemoveBuff(buff);
                break;
            case eBuffType.ZuiE:
            case eBuffType.ChengJie:
                unit.Act_OtherHurt(num, selfList);
                break;
            case eBuffType.Wujian:
                unit.Act_OtherDefence(num, selfList);
                break;
            case eBuffType.JianZai:
                unit.Act_OtherRecover(num, selfList);
                break;
            case eBuffType.ShiBu:
                // Counts plays. On reaching the first parameter it restarts the count and attacks
                // all other units for the second parameter times the level.
                buff.value++;
                if (buff.value >= buff.getParam(0))
                {
                    buff.value = 0;
                    unit.Act_OtherAttack(buff.getParam(1) * buff.level, unit.GetTargetList(eTargetType.allOther));
                }
                break;
            case eBuffType.GongMing:
                // value holds the previous card's type and starts at 0 for a new buff; two plays
                // in a row of the same type draw num cards.
                if (buff.value == cardModel.tableData.type)
                {
                    unit.Act_OtherGetCard(num);
                }
                buff.value = cardModel.tableData.type;
                break;
            //打出攻击牌时计数，行动结束时获得护甲
            case eBuffType.ZhanYi:
                // The battle state tells the two moments apart. At ActionEndStart the count pays
                // out num defence per counted play and then resets; at any other time a play is
                // counted.
                if (Game.battleScene.state == eStageType.ActionEndStart)
                {
                    if (buff.value > 0)
                    {
                        unit.Act_OtherDefence(num * buff.value, selfList);
                    }
                    buff.value = 0;
                }
                else
                {
                    buff.value++;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Removal goes by id, so it works even when model is not the stored object; the unit is then
    /// notified and the display refreshed.
    /// </summary>
    private void RemoveBuff(BuffModel model)
    {
        buffDic.Remove(model.id);
        unit.OnLoseBuff(model);
        unit.uiInfo.UpdateBuff();
    }
}
