/*
 * Runs one computer-controlled battle unit. Create builds it from a prefab, and OnStageChanged
 * then drives it through each battle stage. At round begin, GetIntent follows a script chosen by
 * the unit's id to pick the next card into unitModel.intentCard. At PlayCardStart that card is
 * played, and OnUseHandCard turns the card's id family into attack, defence, buff, recover,
 * card-giving or summon actions. UpdateIntent is registered for buff gain and loss messages, and
 * it recomputes the attack value shown for an attack intent. actCount is the state shared across
 * calls, and it tells GetIntent where the unit is in its script.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class EnemyUnit : BattleUnit
{
    /// <summary>
    /// Number of GetIntent calls so far, increased once at the end of each call. Each script uses
    /// it as a step index, often modulo the card count. OnAwake resets it to 0 for table id 11070.
    /// The 22060 script also adds and removes 1000 to mark that it is waiting.
    /// </summary>
    private int actCount;

    public EnemyUnit()
    {
    }

    /// <summary>
    /// Instantiates the "enemyUnitObj" resource and reads its EnemyUnit component. The id is set
    /// before UnitModel.Create and OnBorn run, so both see the new id.
    /// </summary>
    public static EnemyUnit Create(int id)
    {
        GameObject go = Object.Instantiate(Resources.Load("enemyUnitObj")) as GameObject;
        EnemyUnit theUnit = go.GetComponent<EnemyUnit>();
        theUnit.id = id;
        theUnit.unitModel = UnitModel.Create(theUnit, false);
        theUnit.OnBorn();
        return theUnit;
    }

    /// <summary>
    /// Buff gain and loss both go to UpdateIntent so the shown attack value follows the current
    /// buffs. RemoveListener must detach the same four pairs.
    /// </summary>
    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.get_buff, UpdateIntent);
        Game.msgMgr.AddListener(MsgEvent.lose_buff, UpdateIntent);
        Game.msgMgr.AddListener(MsgEvent.unit_die, OnUnitDie);
        Game.msgMgr.AddListener(MsgEvent.player_use_card, OnPlayerUseCard);
    }

    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.get_buff, UpdateIntent);
        Game.msgMgr.RemoveListener(MsgEvent.lose_buff, UpdateIntent);
        Game.msgMgr.RemoveListener(MsgEvent.unit_die, OnUnitDie);
        Game.msgMgr.RemoveListener(MsgEvent.player_use_card, OnPlayerUseCard);
    }

    /// <summary>
    /// Detaches the message handlers when the object is destroyed, so the manager holds no handlers
    /// for a dead unit.
    /// </summary>
    private void OnDestroy()
    {
        RemoveListener();
    }

    /// <summary>
    /// EquipGroup is read only when it is longer than one character. Each ';'-separated entry is
    /// parsed as a float and cut to an int, so "12.0" gives 12. Each entry creates a card whose new
    /// params 1 and 0 are passed as buff id and level. With isAni the buff goes through the
    /// animated Act_OtherBuff on self. Otherwise it is added at once and the buff UI is refreshed
    /// after each entry.
    /// </summary>
    public void GetTalentBuff(bool isAni = false)
    {
        if (unitModel.tableData.EquipGroup.Length > 1)
        {
            string[] equipIDs = unitModel.tableData.EquipGroup.Split(';');
            for (int i = 0; i < equipIDs.Length; i++)
            {
                int carID = (int)float.Parse(equipIDs[i]);
                CardModel newCard = CardModel.Create(carID);
                if (isAni)
                {
                    Act_OtherBuff(newCard.getNewParam(1), newCard.getNewParam(0), GetTargetList(eTargetType.self), 0f);
                }
                else
                {
                    BuffModel buffMd = BuffModel.Create(newCard.getNewParam(1), newCard.getNewParam(0), this);
                    buffControl.AddBuff(buffMd);
                    uiInfo.UpdateBuff();
                }
            }
        }
    }

    public override void OnStageChanged(eStageType type)
    {
        // buffControl sees every stage first, before this unit's own per-stage checks run.
        buffControl.OnStageChanged(type);
        switch (type)
        {
            case eStageType.BattlePreparesStart:
                GetTalentBuff(true);
                break;
            case eStageType.battleBeginStart:
                buffControl.CheckBuff(eBuffType.HeiAn);
                buffControl.CheckBuff(eBuffType.PingZhang);
                break;
            case eStageType.RoundBeginStart:
                buffControl.ResetBuff(eBuffType.LingMin);
                buffControl.CheckBuff(eBuffType.HuWei);
                buffControl.ResetBuff(eBuffType.NingJu);
                buffControl.CheckBuff(eBuffType.DieJia, ValueModel.Create(0));
                // The intent is chosen at each round start, so the UI shows it before the unit
                // acts.
                GetIntent();
                break;
            case eStageType.RoundEndStart:
                buffControl.CheckBuff(eBuffType.LianJie);
                buffControl.CheckBuff(eBuffType.KuangWang);
                buffControl.CheckBuff(eBuffType.TunShi);
                buffControl.CheckBuff(eBuffType.LieSheng);
                buffControl.CheckBuff(eBuffType.NingJu, ValueModel.Create(0));
                buffControl.CheckBuff(eBuffType.QiangRen);
                buffControl.CheckBuff(eBuffType.BengKui);
                buffControl.CheckBuff(eBuffType.YiShi);
                break;
            case eStageType.ActionBeginStart:
                // The shield survives into this action if the BiLei check returns true or any
                // PingZhang buff is present. Otherwise all shield is removed by passing its
                // negative, so a shield of 7 gives OnLoseShield(-7).
                bool cachingShield = buffControl.CheckBuff(eBuffType.BiLei);
                BuffModel pingzhangMd = buffControl.GetBuff(eBuffType.PingZhang);
                if (pingzhangMd != null)
                {
                    cachingShield = true;
                }
                if (!cachingShield)
                {
                    if (unitModel.shield > 0)
                    {
                        OnLoseShield(-unitModel.shield);
                        uiInfo.UpdateInfo();
                    }
                }
                buffControl.CheckBuff(eBuffType.JianGu);
                // isAction marks that this unit is mid-action. OnDie reads it to end the action
                // stage early.
                isAction = true;
                break;
            case eStageType.PlayCardStart:
                if (unitModel.intentCard != null)
                {
                    // The intent picked at round start is played here with a 1 second delay. A
                    // null intent skips the play.
                    UseHandCard(unitModel.intentCard, 1f);
                }
                break;
            case eStageType.ActionEndStart:
                isAction = false;
                buffControl.CheckBuff(eBuffType.ZhuoRe);
                buffControl.CheckBuff(eBuffType.GuoRe);
                buffControl.CheckBuff(eBuffType.JiHun);
                buffControl.CheckBuff(eBuffType.FenNu);
                buffControl.CheckBuff(eBuffType.ZaiSheng);
                buffControl.CheckBuff(eBuffType.ChongSheng);
                buffControl.CheckBuff(eBuffType.FanShe, ValueModel.Create(1));

                buffControl.CheckBuff(eBuffType.ShiXue);
                buffControl.CheckBuff(eBuffType.LingHun);
                break;
            case eStageType.ActionEndFinish:
                break;
        }
    }

    public override void OnGetShield(int num = 0)
    {
        base.OnGetShield(num);
    }

    public override void OnLoseShield(int num = 0)
    {
        base.OnLoseShield(num);
    }

    public override void OnGetHp(int num = 0)
    {
        base.OnGetHp(num);
    }

    public override void OnLoseHp(ActModel theModel)
    {
        base.OnLoseHp(theModel);

        // Every hit's final value goes to SetMaxDamage before death is checked.
        Game.heroData.SetMaxDamage(theModel.trueValue);
        if (unitModel.nowHp == 0)
        {
            OnDie();

            // For table types 3 and 4, the death also kills every unit in GetAllZhaoYaList, each
            // acting on itself with no delay.
            if (unitModel.tableData.type == 4 || unitModel.tableData.type == 3)
            {
                List<BattleUnit> theList = Game.battleScene.unitControl.GetAllZhaoYaList();
                for (int i = 0; i < theList.Count; i++)
                {
                    theList[i].Act_DieUnit(theList[i], 0f, 0f);
                }
            }
        }
        else
        {
            // These buffs react only when the unit survives. RongJin and ShiXue are given the
            // damage just taken.
            buffControl.CheckBuff(eBuffType.FenLie);
            buffControl.CheckBuff(eBuffType.RongJin, ValueModel.Create(theModel.trueValue));
            buffControl.CheckBuff(eBuffType.DieJia);
            buffControl.CheckBuff(eBuffType.ShiXue, ValueModel.Create(theModel.trueValue));
        }
    }

    public override void OnBorn()
    {
        base.OnBorn();
    }

    public override void OnDie()
    {
        // The death message goes out before the death buffs and base.OnDie. Listeners such as
        // other enemies' OnUnitDie therefore react while this unit still holds its buffs.
        Game.msgMgr.SendMsg(MsgEvent.unit_die, MsgArgs.CreateWithUnit(this));
        buffControl.CheckBuff(eBuffType.ZiBao);
        buffControl.CheckBuff(eBuffType.JianXiao);
        buffControl.CheckBuff(eBuffType.DuYe);
        buffControl.CheckBuff(eBuffType.NianYe);
        // When the unit dies during its own action, the scene is moved to ActionEndFinish so the
        // turn does not wait on it.
        if (isAction)
        {
            Game.battleScene.OnStageChanged(eStageType.ActionEndFinish);
        }
        base.OnDie();
    }

    public virtual void OnUnitDie(System.EventArgs args)
    {
        // Only non-hero deaths matter. A unit with table id 11070 wakes, with 0.2 and 0.5 delays,
        // when GetEnemyUnitNum reports exactly one enemy left.
        MsgArgs theArgs = (MsgArgs)args;
        if (!theArgs.theUnit.isHero)
        {
            if (unitModel.tableData.id == 11070)
            {
                if (Game.battleScene.GetEnemyUnitNum() == 1)
                {
                    Act_AwakeUnit(0.2f, 0.5f);
                }
            }

        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        // For table id 11070, waking restarts its script at step 0 and reapplies the talent buffs
        // without animation. It shows a fresh intent only while the hero is acting; otherwise it
        // clears the shown intent.
        if (unitModel.tableData.id == 11070)
        {
            actCount = 0;
            GetTalentBuff();
            if (Game.player.heroUnit.isAction)
            {
                GetIntent();
            }
            else
            {
                uiInfo.CleanIntent();
            }
        }
    }

    public override void OnSleep()
    {
        base.OnSleep();
    }

    public override void OnGetBuff(BuffModel model)
    {
        base.OnGetBuff(model);
    }

    public override void OnLoseBuff(BuffModel model)
    {
        base.OnLoseBuff(model);
    }

    public override void OnActBegin(ActModel theModel)
    {
        base.OnActBegin(theModel);
        // Only attacks that come from cards trigger the Siyao check; equip attacks and other act
        // types do nothing extra here.
        switch (theModel.actType)
        {
            case eActType.attack:
                if (theModel.fromType == eFromType.card)
                {
                    buffControl.CheckBuff(eBuffType.Siyao);
                }
                break;
        }
    }

    public void OnPlayerUseCard(System.EventArgs args)
    {
        // KuangWang is checked with the card model every time the player uses a card.
        CardArgs theArgs = (CardArgs)args;
        buffControl.CheckBuff(eBuffType.KuangWang, theArgs.cardModel);
    }

    public override void BeAttack(ActModel theModel)
    {
        base.BeAttack(theModel);
    }

    public override void BeHurt(ActModel theModel)
    {
        base.BeHurt(theModel);
    }

    public override void BeRecover(ActModel theModel)
    {
        base.BeRecover(theModel);
    }

    public override void BeActTarget(ActModel theModel)
    {
        switch (theModel.actType)
        {
            case eActType.attack:
                // trueValue is reset from value before the buff checks that receive theModel, so
                // each hit starts from the unmodified value.
                theModel.trueValue = theModel.value;
                if (theModel.fromType == eFromType.card)
                {
                    buffControl.CheckBuff(eBuffType.LingMin, theModel);
                    buffControl.CheckBuff(eBuffType.YiShang, theModel);
                    buffControl.CheckBuff(eBuffType.ChongNeng, theModel);
                    buffControl.CheckBuff(eBuffType.XuWu, theModel);
                    buffControl.CheckBuff(eBuffType.WuXing, theModel);
                    buffControl.CheckBuff(eBuffType.YingJia, theModel);
                    buffControl.CheckBuff(eBuffType.JianCi, theModel);
                    buffControl.CheckBuff(eBuffType.FanJi, theModel);

                    buffControl.CheckBuff(eBuffType.YanTi);
                    buffControl.CheckBuff(eBuffType.FengKuang);
                    buffControl.CheckBuff(eBuffType.FanShe);
                    buffControl.CheckBuff(eBuffType.LieSheng, theModel);

                    buffControl.CheckBuff(eBuffType.NingJu);
                }
                else if (theModel.fromType == eFromType.equip)
                {
                    // Equip-sourced attacks skip the card buff chain and only play the trigger
                    // animation on the equip's cell.
                    theModel.equipModel.cell.AniTrigger();
                }
                // JieJie and LingTi run for every attack, whatever the source, before the hit
                // animation and BeAttack.
                buffControl.CheckBuff(eBuffType.JieJie, theModel);
                buffControl.CheckBuff(eBuffType.LingTi, theModel);

                AniBeHitMove();
                BeAttack(theModel);
                break;
            case eActType.hurt:
                theModel.trueValue = theModel.value;
                BeHurt(theModel);
                break;
            case eActType.defence:
                Game.battleScene.CreateActAni("defence_ani_1", 0f, this);
                OnGetShield(theModel.value);
                break;
            case eActType.buff:
                TBuff buffData = TableData.TBuffData[theModel.buffID];
                if (theModel.fromType == eFromType.equip)
                {
                    theModel.equipModel.cell.AniTrigger();
                }
                Game.battleScene.CreateBuffAni(theModel.buffID, 0f, this);
                TBuff oneBuffData = TableData.TBuffData[theModel.buffID];
                // The hit-move animation plays only for buffs whose isPower is 0.
                if (oneBuffData.isPower == 0)
                {
                    AniBeHitMove();
                }
                Game.musicMgr.PlaySound("ft_getBuff");
                buffControl.CheckBuff(eBuffType.KangXing, theModel);

                BuffModel theMd = BuffModel.Create(theModel.buffID, theModel.level, theModel.fromUnit);

                // A level 0 buff is created but dropped unless its table isLock is above 0. Only
                // nonzero levels or locked buffs reach buffControl.
                if (theModel.level != 0 || theMd.tableData.isLock > 0)
                {
                    buffControl.AddBuff(theMd);
                    uiInfo.UpdateBuff();
                }
                break;
            case eActType.recover:
                BeRecover(theModel);
                break;
        }
    }

    void UpdateIntent(System.EventArgs args)
    {
        // Recalculates param 0 of an intent card of type 11, 17 or 18 in stages. It adds LiLiang's
        // level, clamped at 0, then removes the XuRuo percent, then adds the YiShang percent from
        // the hero, with each percent step floored. For example, base 10 with LiLiang 2 gives 12.
        // XuRuo 25 then gives 12 - floor(3) = 9, and YiShang 50 gives 9 + floor(4.5) = 13. Each
        // call starts again from getParam(0), so repeated calls do not compound.
        if (unitModel.intentCard == null)
        {
            return;
        }

        if (unitModel.intentCard.tableData.type != 11 && unitModel.intentCard.tableData.type != 17 && unitModel.intentCard.tableData.type != 18)
        {
            return;
        }

        // A null args, as sent from GetIntent, skips the filter below. A buff event on this unit
        // passes only for buff ids 101 or 3, and one on the hero only for id 1. Events on any
        // other unit are ignored.
        BuffArgs theArgs = null;
        if (args != null)
        {
            theArgs = (BuffArgs)args;
            if (theArgs.unit == this)
            {
                if (theArgs.model.id != 101 && theArgs.model.id != 3)
                {
                    return;
                }
            }
            else if (theArgs.unit == Game.player.heroUnit)
            {
                if (theArgs.model.id != 1)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        CardModel newCard = unitModel.intentCard;
        BuffModel liliangMd = buffControl.GetBuff(eBuffType.LiLiang);
        if (liliangMd != null)
        {
            if (newCard.tableData.type == 11 || newCard.tableData.type == 17 || newCard.tableData.type == 18)
            {
                int newAttack = newCard.getParam(0) + liliangMd.level;
                if (newAttack < 0)
                {
                    newAttack = 0;
                }
                newCard.setNewParam(0, newAttack);
            }
        }
        else
        {
            // Without LiLiang the new param is reset to the base value, so a lost strength buff no
            // longer counts.
            int newAttack = newCard.getParam(0);
            newCard.setNewParam(0, newAttack);
        }

        BuffModel buffMd = buffControl.GetBuff(eBuffType.XuRuo);
        if (buffMd != null)
        {
            int newAttack = newCard.getNewParam(0);
            newAttack -= (int)Mathf.Floor(newAttack * buffMd.getParam(0) / 100f);
            newCard.setNewParam(0, newAttack);
        }
        BuffModel heroBuffMd = Game.player.heroUnit.buffControl.GetBuff(eBuffType.YiShang);
        if (heroBuffMd != null)
        {
            int newAttack = newCard.getNewParam(0);
            // When the player holds equip 341, its param 0 replaces the YiShang buff's own
            // percent.
            EquipModel empty_orange_heart = Game.player.equipControl.GetEquip(341);
            if (empty_orange_heart != null)
            {
                newAttack += (int)Mathf.Floor(newAttack * empty_orange_heart.getParam(0) / 100f);
            }
            else
            {
                newAttack += (int)Mathf.Floor(newAttack * heroBuffMd.getParam(0) / 100f);
            }
            newCard.setNewParam(0, newAttack);
        }

        // uiInfo is checked here, so a recompute without UI still updates the card.
        if (uiInfo != null)
        {
            uiInfo.ShowIntent(unitModel.intentCard);
        }
    }

    public void RecycleCard(CardModel theCard)
    {
        // Only the intent is cleared. Most GetIntent scripts have already moved the card into
        // throwCardList.
        unitModel.intentCard = null;
    }

    public void RemoveCard(CardModel theCard)
    {
        // List.Remove does nothing if the card is no longer in getCardList, so only the intent is
        // cleared then.
        unitModel.getCardList.Remove(theCard);

        unitModel.intentCard = null;
    }

    public override void UseHandCard(CardModel theCard, float delayTime = 0f)
    {
        base.UseHandCard(theCard, delayTime);
        // Shrinks the intent card display after the base play logic.
        uiInfo.CardScaleSmall();
    }

    public override void OnUseHandCard(CardModel theCard)
    {
        // Cards whose table isRemove is above 0 are taken out through RemoveCard; others are only
        // recycled. Either way the intent is cleared before the actions are queued.
        if (theCard.tableData.isRemove > 0)
        {
            RemoveCard(theCard);
        }
        else
        {
            RecycleCard(theCard);
        }

        isUseCard = false;
        eTargetType theTargetType = (eTargetType)theCard.tableData.targetType;

        // Dropping the last two digits groups card ids into families, so 31205 becomes 312 and
        // then 31200. Ids outside the listed families queue no action.
        switch (theCard.tableData.id / 100 * 100)
        {
            case 31100:
                Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, ConfigData.attackMoveTime, false);
                break;
            case 31200:
                // Hits param 1 times for param 0 damage each. Only the first hit waits the full
                // attack move time, and later hits follow at 0.15, so 3 hits give one full move
                // plus two 0.15 steps.
                for (int i = 0; i < theCard.getNewParam(1); i++)
                {
                    if (i == 0)
                    {
                        Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, ConfigData.attackMoveTime, false);
                    }
                    else
                    {
                        Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, 0.15f, false);
                    }
                }
                break;
            case 32100:
            case 32200:
                Act_CardDefence(theCard.getNewParam(0), GetTargetList(theTargetType), ConfigData.attackMoveTime);
                break;
            case 33100:
                Act_CardBuff(theCard.getNewParam(1), theCard.getNewParam(0), GetTargetList(theTargetType), ConfigData.attackMoveTime, 0f);
                break;
            case 33200:
                // Card-giving reads the base params through getParam, not the adjusted new params.
                Act_GiveCard(theCard.getParam(1), theCard.getParam(0), ConfigData.attackMoveTime);
                break;
            case 33300:
                Act_CardBuff(theCard.getNewParam(1), theCard.getNewParam(0), GetTargetList(theTargetType), ConfigData.attackMoveTime, 0f);
                Act_CardBuff(theCard.getNewParam(3), theCard.getNewParam(2), GetTargetList(theTargetType), 0f, 0f);
                break;
            case 34100:
            case 34200:
                Act_CardBuff(theCard.getNewParam(1), theCard.getNewParam(0), GetTargetList(theTargetType), 0f, 0f);
                break;
            case 34300:
                // This family and 35200 always target eTargetType.last, ignoring the card's
                // targetType.
                Act_CardBuff(theCard.getNewParam(1), theCard.getNewParam(0), GetTargetList(eTargetType.last), 0f, 0f);
                break;
            case 35100:
                Act_CardRecover(theCard.getNewParam(0), GetTargetList(theTargetType), 0f);
                break;
            case 35200:
                Act_CardRecover(theCard.getNewParam(0), GetTargetList(eTargetType.last), 0f);
                break;
            case 37100:
                Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, ConfigData.attackMoveTime, false);
                // Param 0 is used both as attack damage and as the defence this unit gives itself.
                Act_CardDefence(theCard.getNewParam(0), GetTargetList(eTargetType.self), ConfigData.attackMoveTime);
                break;
            case 38100:
                Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, ConfigData.attackMoveTime, false);
                Act_CardBuff(theCard.getNewParam(2), theCard.getNewParam(1), GetTargetList(theTargetType), ConfigData.attackMoveTime, 0f);
                break;
            case 38200:
                Act_CardAttack(theCard.getNewParam(0), GetTargetList(theTargetType), theCard, ConfigData.attackMoveTime, false);
                Act_GiveCard(theCard.getParam(2), theCard.getParam(1), 0f);
                break;
            case 39100:
                Act_CardDefence(theCard.getNewParam(0), GetTargetList(theTargetType), ConfigData.attackMoveTime);
                Act_CardBuff(theCard.getNewParam(2), theCard.getNewParam(1), GetTargetList(theTargetType), ConfigData.attackMoveTime, 0f);
                break;
            case 36100:
                if (theCard.tableData.id == 36101 || theCard.tableData.id == 36104 || theCard.tableData.id == 36105)
                {
                    // These three ids remove this unit and add two units from params 0 and 2. Each
                    // new unit is given param 1 or 3 and this unit's current hp.
                    Act_RemoveUnit(this, 0.2f, 0f);
                    Act_AddUnit(theCard.getParam(0), theCard, theCard.getParam(1), unitModel.nowHp, 0.5f, 0f);
                    Act_AddUnit(theCard.getParam(2), theCard, theCard.getParam(3), unitModel.nowHp, 0f, 0.3f);
                }
                else if (theCard.tableData.id == 36102)
                {
                    // paramList is shuffled first, so the two units added come from a random two
                    // of its entries.
                    Tools.ListRandom<int>(theCard.paramList);
                    Act_AddUnit(theCard.getParam(0), theCard, 0, 0, 0.5f, 0f);
                    Act_AddUnit(theCard.getParam(1), theCard, 0, 0, 0f, 0.3f);
                }
                else if (theCard.tableData.id == 36103)
                {
                    // This unit sleeps and three units from params 0 to 2 are added. Other 361xx
                    // ids do nothing.
                    OnSleep();
                    Act_AddUnit(theCard.getParam(0), theCard, 0, 0, 0.5f, 0f);
                    Act_AddUnit(theCard.getParam(1), theCard, 0, 0, 0f, 0f);
                    Act_AddUnit(theCard.getParam(2), theCard, 0, 0, 0f, 0.3f);
                }
                break;
        }
    }

    /// <summary>
    /// 获取行动
    /// </summary>
    public void GetIntent()
    {
        // ownCardList's size is the length of a script cycle, so actCount % totalCard gives the
        // step. For example, 12010 with 4 cards takes the front card at steps 0 and 1, shuffles
        // then takes the front at step 2, and takes the front at step 3. Call 4 wraps to step 0.
        // Most scripts move the chosen card from getCardList to throwCardList and then call
        // EnemyCardRightToLeft.
        int totalCard = unitModel.ownCardList.Count;
        switch (unitModel.id)
        {
            case 12010:
                if (actCount % totalCard < 2)
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else if (actCount % totalCard == 2)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList);
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 12050:
            case 14010:
            case 22010:
            case 24160:
                if (actCount % totalCard < 1)
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else if (actCount % totalCard == 1)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList);
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 11010:
            case 11020:
            case 11040:
            case 11060:
            case 11080:
            case 12060:
            case 12080:
            case 12090:
            case 13020:
            case 13030:
            case 13070:
            case 14020:
            case 14100:
            case 14110:
            case 14120:
            case 21010:
            case 24010:
            case 24020:
            case 24030:
            case 24050:
            case 24070:
            case 24100:
            case 24110:
            case 24140:
            case 24150:
            case 24170:
            case 24180:
            case 24190:
            case 24200:
            case 24210:
            case 24250:
            case 24260:
            case 24270:
            case 24280:
            case 25010:
            case 25050:
            case 25060:
                // For this group the whole list is shuffled only on the very first call. After
                // that the front card is always taken in order.
                if (actCount == 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList);
                }
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 13010:
                // Only the front card is read; it stays in getCardList and is not thrown here.
                unitModel.intentCard = unitModel.getCardList[0];
                break;
            case 11050:
            case 12020:
            case 12030:
            case 12100:
            case 14030:
            case 24040:
            case 24130:
            case 25020:
            case 25030:
            case 25040:
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 11030:
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                // At step 2 the card is taken out of getCardList but not added to throwCardList.
                if (actCount != 2)
                {
                    unitModel.throwCardList.Add(unitModel.intentCard);
                }
                unitModel.EnemyCardRightToLeft();
                break;
            case 12070:
            case 24120:
                unitModel.intentCard = unitModel.getCardList[0];
                unitModel.getCardList.Remove(unitModel.intentCard);
                // The first card is never thrown. From the second call on, the rest of getCardList
                // is reshuffled after the pick and the card is thrown.
                if (actCount != 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList);
                    unitModel.throwCardList.Add(unitModel.intentCard);
                }
                unitModel.EnemyCardRightToLeft();
                break;
            case 24060:
            case 24080:
            case 24090:
                // These scripts pick by index and never remove cards. A true FenLie check gives
                // index 4. Otherwise the first two calls pick index 0, 1 or 2 at random
                // (Random.Range's int max is exclusive), and later calls pick index 3.
                if (buffControl.CheckBuff(eBuffType.FenLie))
                {
                    unitModel.intentCard = unitModel.getCardList[4];
                }
                else
                {
                    if (actCount < 2)
                    {
                        int ran = Random.Range(0, 3);
                        unitModel.intentCard = unitModel.getCardList[ran];
                    }
                    else
                    {
                        unitModel.intentCard = unitModel.getCardList[3];
                    }
                }
                break;
            case 22020:
                if (actCount == 0)
                {
                    // The first call drops index 4 from getCardList. While unit slot 2 is empty,
                    // ownCardList[4] is used instead. Otherwise the cycle is one card shorter and
                    // part of the list is reshuffled at each cycle start.
                    unitModel.getCardList.RemoveAt(4);
                }
                if (Game.battleScene.unitControl.GetUnit(2) == null)
                {
                    unitModel.intentCard = unitModel.ownCardList[4];
                }
                else
                {
                    if (actCount % (totalCard - 1) == 0)
                    {
                        Tools.ListRandom<CardModel>(unitModel.getCardList,0,3);
                    }
                    unitModel.intentCard = unitModel.getCardList[0];
                    unitModel.getCardList.Remove(unitModel.intentCard);
                    unitModel.throwCardList.Add(unitModel.intentCard);
                    unitModel.EnemyCardRightToLeft();
                }
                break;
            case 22030:
                if (actCount == 0)
                {
                    // Mirrors 22020 with index 3 and unit slot 1.
                    unitModel.getCardList.RemoveAt(3);
                }
                if (Game.battleScene.unitControl.GetUnit(1) == null)
                {
                    unitModel.intentCard = unitModel.ownCardList[3];
                }
                else
                {
                    if (actCount % (totalCard - 1) == 0)
                    {
                        Tools.ListRandom<CardModel>(unitModel.getCardList,0,3);
                    }
                    unitModel.intentCard = unitModel.getCardList[0];
                    unitModel.getCardList.Remove(unitModel.intentCard);
                    unitModel.throwCardList.Add(unitModel.intentCard);
                    unitModel.EnemyCardRightToLeft();
                }                 
                break;
            case 22040:
                if (actCount == 0)
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else
                {
                    // After the first call the whole list is shuffled each time and the front is
                    // taken without removal.
                    Tools.ListRandom<CardModel>(unitModel.getCardList);
                    unitModel.intentCard = unitModel.getCardList[0];          
                    unitModel.EnemyCardRightToLeft();
                }
                break;
            case 22050:
                if (actCount % totalCard == 0)
                {
                    // Only part of the list, chosen by the arguments 1 and 4, is reshuffled at
                    // each cycle start.
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 1, 4);
                }
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 22060:
                if (actCount == 0)
                {
                    unitModel.intentCard = unitModel.getCardList[1];
                }
                else if (Game.battleScene.unitControl.GetUnit(1) == null
                    && Game.battleScene.unitControl.GetUnit(2) == null)
                {
                    // The null check runs before the >= 1000 check. With both slots empty, every
                    // call adds another 1000 and picks index 0. For example, actCount 3 becomes
                    // 1003 and then 1004 after the increment. Once a slot is filled, the next call
                    // subtracts 1000 and picks index 1.
                    actCount += 1000;
                    unitModel.intentCard = unitModel.getCardList[0];

                }
                else if (actCount >= 1000)
                {
                    actCount -= 1000;
                    unitModel.intentCard = unitModel.getCardList[1];

                }
                else
                {
                    unitModel.intentCard = unitModel.getCardList[2];
                }
                break;
            case 11070:
                BuffModel rongjinMd = buffControl.GetBuff(eBuffType.RongJin);
                // Without RongJin the script uses index 4. With it, the first three calls use
                // indexes 0 to 2 and later calls use index 3.
                if (rongjinMd == null)
                {
                    unitModel.intentCard = unitModel.getCardList[4];
                }
                else
                {
                    if (actCount < 3)
                    {
                        unitModel.intentCard = unitModel.getCardList[actCount];
                    }
                    else
                    {
                        unitModel.intentCard = unitModel.getCardList[3];
                    }
                }
                break;
            case 22070:
                if (actCount % totalCard == 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 0, 4);
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else
                {
                    unitModel.intentCard = unitModel.getCardList[0];
                }

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 24220:
                // Even calls reshuffle a part of the list and take the front; odd calls take index
                // 1. No card is removed.
                if (actCount % 2 == 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 1, 3);
                    unitModel.intentCard = unitModel.getCardList[0];
                }
                else
                {
                    unitModel.intentCard = unitModel.getCardList[1];
                }
                break;
            case 24230:
                if (actCount % totalCard == 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 0, 4);
                    // Two separate ranges are reshuffled at each cycle start, so cards never cross
                    // between them.
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 6, 10);
                }
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
            case 24240:
                if (actCount % totalCard == 0)
                {
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 0, 3);
                    Tools.ListRandom<CardModel>(unitModel.getCardList, 3, 4);
                }
                unitModel.intentCard = unitModel.getCardList[0];

                unitModel.getCardList.Remove(unitModel.intentCard);
                unitModel.throwCardList.Add(unitModel.intentCard);
                unitModel.EnemyCardRightToLeft();
                break;
        }
        // The count rises even for ids with no script, and then the previous intent is kept.
        // UpdateIntent(null) then recomputes the intent's attack with no event filter.
        actCount++;

        UpdateIntent(null);
        uiInfo.ShowIntent(unitModel.intentCard);
    }

}
