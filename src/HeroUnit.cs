/*
 * Runs the player's side of a battle as a BattleUnit subclass: it moves cards between the hand,
 * draw and discard lists held in unitModel, reacts to each battle stage, and resolves every played
 * card by its card family. Most effects are built by passing one mutable ValueModel or
 * CheckEquipModel through a chain of buffControl.CheckBuff and equipControl.CheckEquip calls, so
 * each buff or equipment can adjust the value before it is applied. equipControl belongs to
 * Game.player and is attached in OnBorn, which Create calls, so units must come from Create.
 * Changes to the cards, energy and shield are announced through Game.msgMgr so that other
 * listeners can update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero-side unit; the per-round flags isXiPai, isAction and isGetCardFinish control what the
/// player may do at each point of a round.
/// </summary>
public class HeroUnit : BattleUnit
{
    //装备管理器
    public EquipControl equipControl;
    //洗牌许可,避免一回合内多次洗牌
    public bool isXiPai = true;

    /// <summary>
    /// Within this class entries are only ever appended: UseHandCard adds the energy cost of each
    /// card played, in play order.
    /// </summary>
    public List<int> enemyList = new List<int>();

	/// <summary>
	/// Empty; a usable unit is made by Create, which fills in id and unitModel on an instantiated
	/// prefab.
	/// </summary>
	public HeroUnit()
    {
        
    }

    /// <summary>
    /// Loads the "heroUnitObj" prefab from Resources, clones it and takes its HeroUnit component.
    /// id and unitModel are assigned before OnBorn runs, so OnBorn, and the base implementation it
    /// calls, can already read them.
    /// </summary>
    public static HeroUnit Create(int id)
    {
        GameObject obj = Instantiate(Resources.Load("heroUnitObj")) as GameObject;
        HeroUnit script = obj.GetComponent<HeroUnit>();
        script.id = id;
        script.unitModel = UnitModel.Create(script,true);
        script.OnBorn();
        return script;
    }

    /// <summary>
    /// Subscribes to unit_die so the hero's equipment can react to other units dying;
    /// RemoveListener undoes exactly this subscription.
    /// </summary>
    public override void AddListener() {

        Game.msgMgr.AddListener(MsgEvent.unit_die, OnUnitDie);
    }

    public override void RemoveListener() {

        Game.msgMgr.RemoveListener(MsgEvent.unit_die, OnUnitDie);
    }

    /// <summary>
    /// Unsubscribes when the GameObject is destroyed, so a destroyed hero no longer receives
    /// unit_die messages.
    /// </summary>
    void OnDestroy(){

        RemoveListener();
    }


//===========卡牌控制*************************************************//
    /**
     * 从牌堆抽牌到手牌
     */
    public void Pai_ChouPai(CardModel fromCard = null) {
        //判断是否到达最大手牌数，是则直接弃掉
        if(unitModel.handCardList.Count >= ConfigData.maxHandCard)
        {
            // At or above ConfigData.maxHandCard the draw is refused with tip 12, and the method
            // returns before the fromCard follow-up below can run as well.
            Game.ShowTips(12);
            return;
        }

        CardModel theCard;
        // CardLeftToMiddle may return null when no card comes out, in which case no buff checks,
        // hand refresh or messages happen.
        theCard = unitModel.CardLeftToMiddle(fromCard);
        if (theCard != null)
        {
            // ChenZhong and HunLuan get to inspect the drawn card before the hand view is
            // refreshed and the card_left_to_middle and get_hand_card messages go out.
            buffControl.CheckBuff(eBuffType.ChenZhong,theCard);
            buffControl.CheckBuff(eBuffType.HunLuan,theCard);
            Game.battleScene.heroCardControl.GetCardToHand();
            Game.msgMgr.SendMsg(MsgEvent.card_left_to_middle);
            Game.msgMgr.SendMsg(MsgEvent.get_hand_card);
        }

        // The card that caused the draw is matched by family: id / 10 * 10 drops the last digit,
        // so 14391 and 14392 both give 14390. OnUseHandCard's 14390 branch draws with itself as
        // the source, and this follow-up gives the hero a self-buff built from that card's params
        // 2 and 1 whenever the drawn card is type 1.
        if (fromCard != null) { 
            if (fromCard.tableData.id / 10 * 10 == 14390) {
                if (theCard != null && theCard.tableData.type == 1) { 
                    Act_OtherBuff(fromCard.getParam(2),fromCard.getParam(1),GetTargetList(eTargetType.self));
                }
            }
        }
    }

    /// <summary>
    /// With isCount true the reshuffle is limited by isXiPai: the first call in a round clears the
    /// flag and sends card_text_red, and any later call shows tip 13 and does nothing. The
    /// round-start stage sets the flag again. With isCount false, as in the 14440 card branch, the
    /// limit is bypassed and the flag is left as it was.
    /// </summary>
    public override void Pai_XiPai(bool isRand = true,bool isCount = true)
    {
        if (isCount) {
            if (this.isXiPai == false) {
                Game.ShowTips(13);
                return;
            }
            this.isXiPai = false;
            Game.msgMgr.SendMsg(MsgEvent.card_text_red);
        }
        // isRand is passed straight to CardRightToLeft, and card_right_to_left is sent on every
        // reshuffle that gets this far.
        unitModel.CardRightToLeft(isRand);
        Game.msgMgr.SendMsg(MsgEvent.card_right_to_left);

        // Equipment 342 is checked after every reshuffle that passes the limit, whether or not it
        // was counted.
        this.equipControl.CheckEquip(342);
    }

    //手牌洗牌
    public void Pai_ShouPai(ActModel theModel)
    {
        // equipment 410 may change indexModel.value, which starts at 0. The loop walks down from
        // the last hand index to that value and throws each card, so with five cards and a value
        // of 2 the cards at indexes 4, 3 and 2 go and cards 0 and 1 stay. A value of 0 throws the
        // whole hand.
        int saveIndex = -1;
        //大于indexValue的牌全部洗掉,如果indexValue没有牌或者indexValue为-1，则不洗剩余牌
        CheckEquipModel indexModel = CheckEquipModel.Create(0);
        this.equipControl.CheckEquip(410,indexModel);

        // Walking backwards keeps the lower, not yet visited indexes valid while ThrowCard removes
        // entries from handCardList.
        for (int i = unitModel.handCardList.Count-1; i >= indexModel.value; i--)
        {
            if(saveIndex != i)
            {
                // isActEnd is passed as true, so ThrowCard skips its 332 and 335 equipment hooks
                // for these discards.
                ThrowCard(unitModel.handCardList[i], true);
            }
        }
    }

    /// <summary>
    /// Creates num fresh copies of cardID and collects them in showList so that heroCardControl can
    /// display all of them in one call. With num 0 the sound, the display call and the unlock still
    /// happen, only with no cards.
    /// </summary>
    public void GiveCard(int cardID, int num, eGetCardType type) {

        Game.musicMgr.PlaySound("ft_getBuff");
        List<CardModel> showList = new List<CardModel>();
        for (int i = 0; i < num; i++) {
            CardModel theCard = CardModel.Create(cardID);
            showList.Add(theCard);
            // Each copy is added through CardUpToLeft, which is the same path for every copy, in
            // creation order.
            unitModel.CardUpToLeft(theCard);
        }
        Game.battleScene.heroCardControl.GiveCard(showList, num, type);
        // The given card id is marked open in lockCardModel, and the whole lock state is then
        // written to optionData as a string, so the unlock persists beyond this battle.
        Game.lockCardModel.SetCardState(cardID, eCardLockState.open);
        Game.optionData.SetLockCardData(Game.lockCardModel.ToStringData());
    }


//===========阶段控制*************************************************//
    public override void OnStageChanged(eStageType type)
    {
        // Buffs always see the stage change before any stage-specific equipment or card logic
        // below; stages not listed in the switch get only this call.
        buffControl.OnStageChanged(type);

        switch (type)
        {
            // The CheckEquip calls run in the listed order, and that order is the order in which
            // the battle-start equipment effects fire.
            case eStageType.battleBeginStart:
                //战斗开始阶段--START
                //让装备开始自己的战斗开始效果
                this.equipControl.CheckEquip(205);
                this.equipControl.CheckEquip(216);
                this.equipControl.CheckEquip(407);
                this.equipControl.CheckEquip(208);
                this.equipControl.CheckEquip(206);
                this.equipControl.CheckEquip(353);
                this.equipControl.CheckEquip(402);
                // 502 and 503 receive a fresh model of 0 here, whereas the round-start branch
                // calls them with no model, so the equipment gets both call forms.
                this.equipControl.CheckEquip(502, CheckEquipModel.Create(0));
                this.equipControl.CheckEquip(503, CheckEquipModel.Create(0));
                this.equipControl.CheckEquip(345);
                this.equipControl.CheckEquip(228);
                this.equipControl.CheckEquip(215);
                this.equipControl.CheckEquip(405);
                this.equipControl.CheckEquip(203);
                this.equipControl.CheckEquip(417);
                this.equipControl.CheckEquip(211);
                this.equipControl.CheckEquip(219);
                // 217 is reset once per battle; BeActTarget checks it every time the hero receives
                // a buff.
                this.equipControl.ReSetEquip(217);
                break;
            case eStageType.battleEndStart:
                //战斗结束阶段--START
                //让装备开始自己的战斗结束效果
                this.equipControl.CheckEquip(333);
                this.equipControl.CheckEquip(351);
                break;
            // The round start resets the one-reshuffle permission, reverts the reshuffle text
            // through card_text_green, resets the per-round equipment, and then works out the draw
            // count and the energy gain.
            case eStageType.RoundBeginStart:
                //回合开始阶段--START
                //玩家抽牌，刷新手牌
                //玩家切换为攻击待机状态

                isXiPai = true;
                // This is the counterpart of the card_text_red sent by a counted Pai_XiPai.
                Game.msgMgr.SendMsg(MsgEvent.card_text_green);


                //获取装备RoundBeginStart阶段的效果
                this.equipControl.ReSetEquip(335);
                // ReSetEquip is used for equipment with a per-round state; 502 and 503 are checked
                // instead, without a model.
                this.equipControl.ReSetEquip(328);
                this.equipControl.ReSetEquip(329);
                this.equipControl.ReSetEquip(331);
                this.equipControl.ReSetEquip(412);
                this.equipControl.CheckEquip(502);
                this.equipControl.CheckEquip(503);
                this.equipControl.ReSetEquip(501);

                // FuSu is reset here and checked again in OnLoseHp whenever the hero actually
                // loses HP.
                this.buffControl.ResetBuff(eBuffType.FuSu);
                this.buffControl.CheckBuff(eBuffType.ShaYi,null);
                this.buffControl.CheckBuff(eBuffType.PoSui,null);
                this.buffControl.ResetBuff(eBuffType.ShiBu);

                // The draw count starts at the table's getCardNum and passes through BenZhuo,
                // ChiHuan, MinRui and XueXing in this order. Each may change nowModel.value, and
                // the result is then copied into getCardModel for the equipment checks.
                ValueModel nowModel = ValueModel.Create(unitModel.tableData.getCardNum);
                //获取固定卡牌数量
                this.buffControl.CheckBuff(eBuffType.BenZhuo,nowModel);
                this.buffControl.CheckBuff(eBuffType.ChiHuan,nowModel);
                this.buffControl.CheckBuff(eBuffType.MinRui,nowModel);
                this.buffControl.CheckBuff(eBuffType.XueXing,nowModel);
                // Every equipment check below sees the value left by the one before it; with
                // getCardNum 5 and nothing changing it, 5 cards are requested.
                CheckEquipModel getCardModel = CheckEquipModel.Create(nowModel.value);
                //获取固定卡牌数量
                this.equipControl.CheckEquip(201,getCardModel);
                this.equipControl.CheckEquip(349,getCardModel);
                this.equipControl.CheckEquip(404,getCardModel);
                this.equipControl.CheckEquip(405,getCardModel);
                this.equipControl.CheckEquip(413,getCardModel);
                this.equipControl.CheckEquip(352,getCardModel);

                // The computed number of cards is requested, and the second argument is 0.
                Act_OtherGetCard(getCardModel.value,0);
                // Cleared right after the draw request; OnRoundGetCardFinish sets it back to true
                // once the draw is finished.
                isGetCardFinish = false;

                // The energy gain uses the same pipeline: energyRecover passes through four buffs,
                // then through the equipment checks on equipModel, and ChangeEnergy adds the final
                // value.
                ValueModel nowModel1 = ValueModel.Create(unitModel.tableData.energyRecover);
                this.buffControl.CheckBuff(eBuffType.QingXi,nowModel1);
                this.buffControl.CheckBuff(eBuffType.YiZhi,nowModel1);
                this.buffControl.CheckBuff(eBuffType.YaYi,nowModel1);
                this.buffControl.CheckBuff(eBuffType.WuJin,nowModel1);

                CheckEquipModel equipModel = CheckEquipModel.Create(nowModel1.value);
                this.equipControl.CheckEquip(207,equipModel);
                this.equipControl.CheckEquip(226,equipModel);
                // theEvent tags the call for equipment 414 and then for 412. 412 is checked from
                // three places with different tags: "energy" here, "checkCard" in CheckUseCard and
                // "useCard" in OnUseHandCard.
                equipModel.theEvent = "energy";
                this.equipControl.CheckEquip(414,equipModel);
                this.equipControl.CheckEquip(407,equipModel);
                this.equipControl.CheckEquip(409,equipModel);
                equipModel.theEvent = "energy";
                this.equipControl.CheckEquip(412,equipModel);
                this.equipControl.CheckEquip(415,equipModel);
                this.equipControl.CheckEquip(204,equipModel);

                this.equipControl.CheckEquip(323,equipModel);
                this.equipControl.CheckEquip(213,equipModel);
                // If the buffs and equipment change nothing, an energyRecover of 3 gives +3
                // energy; ChangeEnergy then also checks equipment 15410.
                ChangeEnergy(equipModel.value);
                // Card play becomes possible from here until ActionEndStart; CheckUseCard refuses
                // every card with tip 10 while isAction is false.
                isAction = true;
                break;
            // At the round end only KuangZi and equipment 414 are checked; 414 gets a null model
            // here, but it gets the energy model at round start.
            case eStageType.RoundEndStart:
                //回合结束阶段--START
                //丢弃手牌

                //移除（壮意）
                this.buffControl.CheckBuff(eBuffType.KuangZi,null);
                // Passes null rather than a model, so the 414 check at round end has no value to
                // change.
                this.equipControl.CheckEquip(414,null);
                break;
            // The shield decays at the start of each action, except in round 1 when isHero is set.
            // Without BiLei the whole shield is lost, and equipment 416 may change the amount
            // first. With BiLei, the shield is cut down to the buff's param 0 instead, and 416 is
            // not consulted.
            case eStageType.ActionBeginStart:

                //战斗开始时不获取护盾，防止柏磊记录起报错
                if(!(isHero && Game.battleScene.roundCount == 1))
                {
                    // A null result means the buff is absent, and that chooses the full-loss
                    // branch.
                    BuffModel biLeiBuff = this.buffControl.GetBuff(eBuffType.BiLei);
                    //如果身上没有“蓖磊”Buff，则正常流失护盾
                    if(biLeiBuff == null)
                    {
                        // OnLoseShield gets a negative amount: a 10-point shield that 416 leaves
                        // alone is passed as -10.
                        if (unitModel.shield > 0)
                        {
                            CheckEquipModel shieldModel = CheckEquipModel.Create(unitModel.shield);
                            this.equipControl.CheckEquip(416,shieldModel);
                            OnLoseShield(-shieldModel.value);
                            uiInfo.UpdateInfo();
                        }
                    }else {
                        //如果有“蓖磊”Buff,则比护盾的跟buff数值自动减少护盾
                        if(unitModel.shield > biLeiBuff.getParam(0))
                        {
                            // Only the part above the buff's param 0 is removed: a shield of 12
                            // with param 5 gives cutNum 7 and leaves 5, while a shield of 4 is
                            // left untouched.
                            int cutNum = unitModel.shield - biLeiBuff.getParam(0);
                            OnLoseShield(-cutNum);
                            uiInfo.UpdateInfo();
                        }
                    }
                }

                // JianGu is checked at every action start, including the first round, where the
                // shield step is skipped.
                this.buffControl.CheckBuff(eBuffType.JianGu,null);

                break;
            // At the action end card play is closed first, then cards still in hand trigger their
            // end-of-action effects, consumable cards are removed, equipment runs, all energy is
            // dropped and the remaining hand is discarded.
            case eStageType.ActionEndStart:
                //行动阶段--END

                isAction = false;
                // isAction is already false here, so nothing that runs later in this branch can
                // pass CheckUseCard.
                this.equipControl.CheckEquip(411,null);
                //持续告死牌
                CardModel cardMode5 = unitModel.GetHandCard(16011);
                // Card 16011 in hand gives the hero a self-buff from its param 1 and new param 0;
                // 15081 and 16031 below follow the same pattern.
                if(cardMode5 != null)
                {
                    Act_OtherBuff(cardMode5.getParam(1),cardMode5.getNewParam(0),GetTargetList(eTargetType.self));
                }

                //持续炼狱
                CardModel cardMode6 = unitModel.GetHandCard(15081);
                if(cardMode6 != null)
                {
                    Act_OtherBuff(cardMode6.getParam(1),cardMode6.getNewParam(0),GetTargetList(eTargetType.self));
                }

                //阵法主人
                CardModel cardMode9 = unitModel.GetHandCard(16021);
                if(cardMode9 != null)
                {
                    // Card 16021 in hand makes the hero attack itself once for the card's new
                    // param 0; the three float and bool arguments are the same ones used by the
                    // other self-attacks in this branch.
                    Act_OtherAttack(cardMode9.getNewParam(0),GetTargetList(eTargetType.self),0.1f,0.2f,false);
                }

                //提前飞镖
                int feiBiaoNum = unitModel.GetHandCardNum(15031);
                // For 15031 and 15051 the hero is hit once per copy in hand, and every hit uses
                // the value of the one copy returned by GetHandCard. Two copies with a new param 0
                // of 4 mean two hits of 4.
                if (feiBiaoNum > 0)
                {
                    CardModel feiBiaoMode = unitModel.GetHandCard(15031);
                    for(int i=0;i<feiBiaoNum;i++)
                    {
                        Act_OtherAttack(feiBiaoMode.getNewParam(0),GetTargetList(eTargetType.self),0.1f,0.2f,false);
                    }
                }

                //钢铁一击
                int gangTiYiJiNum = unitModel.GetHandCardNum(15051);
                if(gangTiYiJiNum > 0)
                {
                    CardModel gangTiYiJiMode = unitModel.GetHandCard(15051);
                    for(int i=0;i<gangTiYiJiNum;i++)
                    {
                        Act_OtherAttack(gangTiYiJiMode.getNewParam(0),GetTargetList(eTargetType.self),0.1f,0.2f,false);
                    }
                }

                //附骨之蛆
                int fuguzhiquNum = unitModel.GetHandCardNum(15071);
                if(fuguzhiquNum > 0)
                {
                    // The hand size is read once before the loop, so every hit uses the same
                    // number: six cards in hand, two of them 15071, mean two self-attacks of 6.
                    int handCardNum = unitModel.handCardList.Count;
                    CardModel fuguzhiquMode = unitModel.GetHandCard(15071);
                    for(int i=0;i<fuguzhiquNum;i++)
                    {
                        Act_OtherAttack(handCardNum,GetTargetList(eTargetType.self),0.1f,0.2f,false);
                    }
                }

                //身陷囹圄
                CardModel cardMode10 = unitModel.GetHandCard(16031);
                if(cardMode10 != null)
                {
                    Act_OtherBuff(cardMode10.getParam(1),cardMode10.getNewParam(0),GetTargetList(eTargetType.self));
                }

                //删除消耗牌
                List<CardModel> removeArray = new List<CardModel>();
                // Cards with isNone above 0 are first collected and only then removed, because
                // RemoveCard takes them out of handCardList and removing during this forward scan
                // would skip the next entry.
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if (unitModel.handCardList[i].tableData.isNone > 0)
                    {
                        removeArray.Add(unitModel.handCardList[i]);
                    }
                }

                // RemoveCard may recycle a card instead of removing it, when equipment 344 or the
                // ZhenShe buff applies.
                for (int i = 0; i < removeArray.Count; i++)
                {
                    RemoveCard(removeArray[i]);
                }

                // PiBei, JianYing and ZhanYi are checked with no model; after them equipment 404
                // receives the count of cards still in hand, negated, so three cards left give -3,
                // and then 212, 325, 326, 322 and 202 run.
                buffControl.CheckBuff(eBuffType.PiBei, null);
                buffControl.CheckBuff(eBuffType.JianYing, null);
                buffControl.CheckBuff(eBuffType.ZhanYi, null);


                //如果装备编织者存在则增加下回合抽取的固定牌数量
                this.equipControl.CheckEquip(404,CheckEquipModel.Create(-unitModel.handCardList.Count));
                this.equipControl.CheckEquip(212);
                this.equipControl.CheckEquip(325);
                this.equipControl.CheckEquip(326);
                this.equipControl.CheckEquip(322);
                this.equipControl.CheckEquip(202);

                //丢弃所有行动力
                CheckEquipModel energyModel = CheckEquipModel.Create(unitModel.nowEnergy);
                // Equipment 337 may change how much energy is dropped; with 4 energy and no
                // change, ChangeEnergy(-4) leaves 0. Act_ActEndDropCard then discards whatever is
                // still in hand.
                this.equipControl.CheckEquip(337,energyModel);
                ChangeEnergy(-energyModel.value);

                //弃掉剩余所有手牌
                Act_ActEndDropCard();
                break;
        }
    }

    //-----------------------------------------------
    //回合开始时抽取手牌完毕
    public void OnRoundGetCardFinish() {

        // Set back to true here after the round-start draw cleared it.
        isGetCardFinish = true;
    }

    /// <summary>
    /// Base handling first, then get_shield is sent so listeners see the updated shield.
    /// </summary>
    public override void OnGetShield(int num = 0)
    {
        base.OnGetShield(num);
        Game.msgMgr.SendMsg(MsgEvent.get_shield);
    }

    /// <summary>
    /// Receives the negative amounts computed in ActionBeginStart; lose_shield is sent after the
    /// base has applied them.
    /// </summary>
    public override void OnLoseShield(int num = 0)
    {
        base.OnLoseShield(num);
        Game.msgMgr.SendMsg(MsgEvent.lose_shield);
    }

    /// <summary>
    /// After the base heals the unit, Game.player is updated with the current and maximum HP.
    /// </summary>
    public override void OnGetHp(int num = 0)
    {
        base.OnGetHp(num);
        Game.player.UpdateHp(unitModel.nowHp,unitModel.maxHp);
    }

    /// <summary>
    /// The HP loss is set by equipment before the base applies it, and the death check afterwards
    /// can be cancelled by equipment.
    /// </summary>
    public override void OnLoseHp(ActModel theModel)
    {
        //判断是否有始终登场装备(玄生)
        CheckEquipModel equipModel = CheckEquipModel.Create(theModel.trueValue);
        // 343 may change the amount, and that amount is written back to trueValue before
        // base.OnLoseHp uses it.
        this.equipControl.CheckEquip(343,equipModel);
        theModel.trueValue = equipModel.value;

        // Equipment 321 is checked only when the loss comes from a card.
        if(theModel.cardModel != null)
        {
            this.equipControl.CheckEquip(321,equipModel);
        }

        base.OnLoseHp(theModel);
        Game.player.UpdateHp(unitModel.nowHp,unitModel.maxHp);

        // The follow-ups run only when some HP loss remains: heroData records it through
        // SetMaxHurt, equipment 214 is checked and FuSu is checked.
        if(theModel.trueValue != 0)
        {
            Game.heroData.SetMaxHurt(theModel.trueValue);
            this.equipControl.CheckEquip(214,equipModel);
            this.buffControl.CheckBuff(eBuffType.FuSu,null);
        }

        //判断死亡
        if(unitModel.nowHp == 0)
        {
            // The model starts with isAble false; if equipment 408 sets it to true, the hero
            // survives at 0 HP and OnDie is skipped.
            CheckEquipModel equip = CheckEquipModel.Create(false);
            this.equipControl.CheckEquip(408,equip);
            if(!equip.isAble)
            {
                OnDie();
            }
        }
    }

    /**
     * 英雄出生
     */
    public override void OnBorn()
    {
        // After base setup the hero takes Game.player's equipment controller, so it is available
        // once Create returns and every CheckEquip in this class runs against the player's
        // equipment.
        base.OnBorn();
        equipControl = Game.player.equipControl;
    }

    /**
     * 英雄死亡
     */
    public override void OnDie()
    {
        // After the base death handling, heroData is set to game state -1.
        base.OnDie();

        //彻底死亡
        Game.heroData.SetGameState(-1);
    }
    /*
     * 判断单位死亡
     */
    public virtual void OnUnitDie(System.EventArgs args) {

        // The event args are cast to MsgArgs without a check, so unit_die must carry a MsgArgs.
        MsgArgs ags = (MsgArgs)args;
        //如果是敌人并且没有赵雅buff
        if(ags.theUnit.isHero == false && ags.theUnit.buffControl.GetBuff(eBuffType.ZhaoYa) == null)
        {
            // Runs only for units whose isHero is false and that have no ZhaoYa buff; in that case
            // 220, 101 and 327 are checked in this order.
            this.equipControl.CheckEquip(220,null);
            this.equipControl.CheckEquip(101,null);
            this.equipControl.CheckEquip(327,null);
        }
    }

    /// <summary>
    /// After the base adds the buff, QaingJian inspects the new BuffModel.
    /// </summary>
    public override void OnGetBuff(BuffModel model) {
        base.OnGetBuff(model);
        //当获取Buff时，判断是否存在抗性
        this.buffControl.CheckBuff(eBuffType.QaingJian,model);
    }

    public override void OnLoseBuff(BuffModel model)
    {
        base.OnLoseBuff(model);
    }
    
    /// <summary>
    /// Only buff acts whose first target is not this hero reach equipment 336 and 348; the check
    /// reads toUnitList[0] alone.
    /// </summary>
    public override void OnActBegin(ActModel theModel)
    {
        base.OnActBegin(theModel);
        switch(theModel.actType)
        {
             case eActType.buff:
                if(theModel.toUnitList[0] != this)
                {
                    CheckEquipModel model = CheckEquipModel.Create(theModel);
                    this.equipControl.CheckEquip(336,model);
                    this.equipControl.CheckEquip(348,model);
                }
                break;
        }
    }

    /*
    被攻击
     */
    public override void BeAttack(ActModel theModel)
    {
        // BeAttack, BeHurt, BeRecover and OnLoseBuff add nothing to the base behaviour.
        base.BeAttack(theModel);
    }
    /*
    被伤害
     */
    public override void BeHurt(ActModel theModel)
    {
        base.BeHurt(theModel);
    }
    /*
    被回复
     */
    public override void BeRecover(ActModel theModel)
    {
        base.BeRecover(theModel);
    }
    /*
    被buff作用
     */
    public override void BeActTarget(ActModel theModel)
    {
        // Dispatches an incoming act by its type; each branch may play its own animation, runs
        // buff and equipment checks, and then hands the act to the matching base handler.
        switch(theModel.actType)
        {
            case eActType.attack:
                // trueValue starts equal to value, so the buffs and equipment below can adjust it
                // before BeAttack uses it.
                theModel.trueValue = theModel.value;
                if(theModel.fromType == eFromType.card)
                {
                    // FanJi and YingJia work on theModel directly, while equipment 210 gets it
                    // wrapped in a CheckEquipModel; YanTi, FengKuang and BengSui are checked only
                    // for attacks from cards.
                    this.buffControl.CheckBuff(eBuffType.FanJi,theModel);

                    CheckEquipModel equipModel = CheckEquipModel.Create(theModel);
                    this.buffControl.CheckBuff(eBuffType.YingJia,theModel);
                    this.equipControl.CheckEquip(210,equipModel);

                    //当被攻击时，移除怒意
                    this.buffControl.CheckBuff(eBuffType.YanTi,null);
                    this.buffControl.CheckBuff(eBuffType.FengKuang,null);
                    this.buffControl.CheckBuff(eBuffType.BengSui,null);

                }else if(theModel.fromType == eFromType.equip)
                {
                    // For attacks from equipment, the trigger animation of the source equipment's
                    // cell is played instead.
                    theModel.equipModel.cell.AniTrigger();
                }

                // The hit shake plays before BeAttack for every attack, whatever its source.
                AniBeHitMove();
                BeAttack(theModel);
                break;
            case eActType.hurt:
                // Hurt acts skip all buff and equipment checks and the shake, and go straight to
                // BeHurt with trueValue equal to value.
                theModel.trueValue = theModel.value;
                BeHurt(theModel);
                break;
            case eActType.defence:
                // The defence animation plays first, then the full value is added as shield
                // through OnGetShield, which also sends get_shield.
                Game.battleScene.CreateActAni("defence_ani_1",0,this);
                if(theModel.fromType == eFromType.equip)
                {
                    theModel.equipModel.cell.AniTrigger();//先在这播了，当出牌获取增益时再到卡牌过滤器的地方
                }

                OnGetShield(theModel.value);
                break;
            case eActType.buff:
                //——————————buff前特效——————————
                TBuff getBuffTableData = TableData.TBuffData[theModel.buffID];
                // The buff's table row is looked up by buffID; rows with isAni above 0 get a buff
                // animation on this unit.
                if(getBuffTableData.isAni > 0)
                {
                    Game.battleScene.CreateBuffAni(theModel.buffID,0,this);
                }

                //播放装备触发视觉
                if(theModel.fromType == eFromType.equip)
                {
                    theModel.equipModel.cell.AniTrigger();
                }
                
                // Rows with isPower 0 get the ordinary hit shake here; the others skip it, as the
                // comment above says.
                TBuff buffTableData = TableData.TBuffData[theModel.buffID];
                //当被增强/减弱时不执行受击震动，在增强/减弱的表现中执行震动
                if(buffTableData.isPower == 0)
                {
                    AniBeHitMove();
                }

                // BaiZhan, the four equipment checks and KangXing all run before the BuffModel is
                // built, so whatever they change in theModel is what gets applied.
                CheckEquipModel checkModel = CheckEquipModel.Create(theModel);
                this.buffControl.CheckBuff(eBuffType.BaiZhan,theModel);
                this.equipControl.CheckEquip(339,checkModel);
                this.equipControl.CheckEquip(340,checkModel);
                this.equipControl.CheckEquip(15280,checkModel);
                this.equipControl.CheckEquip(217,checkModel);

                Game.musicMgr.PlaySound("ft_getBuff");

                this.buffControl.CheckBuff(eBuffType.KangXing,theModel);

                // The buff is built from the act's buffID, level and fromUnit, after all checks
                // have run.
                BuffModel nowBuff = BuffModel.Create(theModel.buffID,theModel.level,theModel.fromUnit);
                // A level of 0 adds nothing unless the buff's table row has isLock above 0; the UI
                // refreshes only when a buff is added.
                if(theModel.level != 0 || nowBuff.tableData.isLock > 0)
                {
                    this.buffControl.AddBuff(nowBuff);
                    uiInfo.UpdateBuff();
                }
                break;
            case eActType.recover:
                if(theModel.fromType == eFromType.equip)
                {
                    theModel.equipModel.cell.AniTrigger();
                }
                BeRecover(theModel);
                break;
            case eActType.getCard:
                // Once BattleEnd is non-zero the draw is dropped entirely, and the early return
                // also skips the equipment animation.
                if(Game.battleScene.BattleEnd != 0)
                {
                    return;
                }
                if(theModel.fromType == eFromType.equip)
                {
                    theModel.equipModel.cell.AniTrigger();
                }
                // The act's cardModel becomes fromCard, which is how the 14390 follow-up in
                // Pai_ChouPai gets its source card.
                this.Pai_ChouPai(theModel.cardModel);
                break;
            case eActType.giveCard:
                // value is used as the number of copies of cardID to give; GiveCard unlocks the
                // card id as well.
                AniBeHitMove();

                //按顺序给被赠送卡牌
                GiveCard(theModel.cardID,theModel.value,eGetCardType.getCard);
                break;
        }
    }

    /*
    改变行动力
     
    score要改变的值
     */
    public override void ChangeEnergy(int num)
    {
        // num may be negative; every change, whether from cards, stages or equipment, sends
        // energy_change and then checks equipment 15410.
        unitModel.ChangeNowEnergy(num);
        Game.msgMgr.SendMsg(MsgEvent.energy_change);

        this.equipControl.CheckEquip(15410);
    }

    public bool CheckUseCard(CardModel theCard,bool isTips = true)
    {
        // The checks run one after another, and each failure overwrites tipID, so the tip shown is
        // the one from the last failing check: not in action (10) together with too little energy
        // (1) shows tip 1.
        int tipID = -1;
        bool check = true;

        // Equipment 412, called with "checkCard", can forbid the card by setting isAble, which
        // gives the same tip as being outside the action phase.
        CheckEquipModel heModel = CheckEquipModel.Create(false);
        heModel.theEvent = "checkCard";
        this.equipControl.CheckEquip(412,heModel);

        if(!isAction)
        {
            tipID = 10;
            check = false;
        }

        if(heModel.isAble)
        {
            tipID = 10;
            check = false;
        }

        // Uses the card's current energyCost, which some card effects change while the card is in
        // hand.
        if (theCard.energyCost > unitModel.nowEnergy)
        {
            tipID = 1;
            check = false;
        }

        if(theCard.tableData.isLock > 0)
        {
            tipID = 9;
            check = false;
        }

        //如果拥有术符Buff且使用的是术法牌则无法使用
        if(theCard.tableData.type == 1)
        {
            // Holding the ShuFu buff blocks every type 1 card, with tip 9, as a locked card does.
            BuffModel shuFu = this.buffControl.GetBuff(eBuffType.ShuFu);
            if(shuFu != null)
            {
                tipID = 9;
                check = false;
            }
        }

        //重重宝击，手牌中拥有武技牌无法使用该卡牌
        if (check) {
            // Checked only if everything else passed: a card of family 11190 is refused with tip 3
            // as soon as any card in hand is type 2.
            int cardBigID = theCard.tableData.id / 10 * 10;
            if (cardBigID == 11190) {

                for (int i = 0; i < unitModel.handCardList.Count; i++) {
                    if (unitModel.handCardList[i].tableData.type == 2) {
                        tipID = 3;
                        check = false;
                        break;
                    }
                }
                    
            }
        }

        // isTips false checks silently, and the result is the same either way.
        if (!check)
        {
            if(isTips && tipID > 0)
            {
                Game.ShowTips(tipID);
            }

            return false;
        }else {

            return true;
        }
    }

    /**
     * 手牌回收到牌堆
     */
    public void RecycleCard(CardModel theCard)
    {
        // Moves the card from the hand into throwCardList; compared with ThrowCard it uses a
        // different view call and message and runs no equipment hooks.
        unitModel.handCardList.Remove(theCard);
        unitModel.throwCardList.Add(theCard);
        Game.battleScene.heroCardControl.RecycleCard(theCard.theCard);
        Game.msgMgr.SendMsg(MsgEvent.recycle_card);
    }
    /**
     * 手牌丢弃
     */
    public void ThrowCard(CardModel theCard,bool isActEnd = false)
    {
        // Uses the same lists as RecycleCard, but this is the discard path, and it also fires the
        // 332 and 335 hooks unless isActEnd is set.
        unitModel.handCardList.Remove(theCard);
        unitModel.throwCardList.Add(theCard);
        Game.battleScene.heroCardControl.ThrowCard(theCard.theCard);
        Game.msgMgr.SendMsg(MsgEvent.throw_card);

        //这两个方法是弃牌到弃牌堆的方法,回合结束不会触发，但是行动阶段的弃掉随机一张牌会触发
        if(isActEnd)
        {
            return;
        }
        // Reached by ordinary discards, such as the random discard in the 11090 card branch, and
        // skipped by the Pai_ShouPai discards, which pass isActEnd true.
        this.equipControl.CheckEquip(332,null);
        this.equipControl.CheckEquip(335,null);
    }
    /**
     * 手牌移除
     */
    public void RemoveCard(CardModel theCard)
    {
        //诡戮·夺命
        EquipModel warningEquip = this.equipControl.GetEquip(344);
        // While equipment 344 is present and not yet triggered, the removal becomes a recycle and
        // the equipment is marked triggered; in this method isTrigger is only ever set to true.
        if(warningEquip != null && warningEquip.isTrigger == false)
        {
            warningEquip.isTrigger = true;
            warningEquip.cell.AniTrigger();
            RecycleCard(theCard);
            return;
        }

        //诡惑·真摄符咒：当出攻击、隐蔽、封印的卡牌移除改为回收卡牌
        BuffModel zhenShe = this.buffControl.GetBuff(eBuffType.ZhenShe);
        // With the ZhenShe buff, cards of families 14110, 14190 and 14200 are recycled instead of
        // removed; id / 10 * 10 turns 14112 into 14110.
        if(zhenShe != null)
        {
            int theID = theCard.tableData.id / 10 * 10;
            if ( theID == 14110 || theID == 14190 || theID == 14200)
            {
                RecycleCard(theCard);
                return;
            }
        }

        // A removed card goes into no pile: it leaves handCardList and the view, then remove_card
        // is sent and 335 and 338 are checked.
        unitModel.handCardList.Remove(theCard);
        Game.battleScene.heroCardControl.RemoveCard(theCard.theCard);
        Game.msgMgr.SendMsg(MsgEvent.remove_card);
        
        this.equipControl.CheckEquip(335,null);
        this.equipControl.CheckEquip(338,null);
    }

    /**
     * 手牌被吸收
     */
    public void AbsorbCard(CardModel theCard)
    {
        // Same as the last part of RemoveCard, without the 344 and ZhenShe recycle paths and
        // without the 338 check; OnUseHandCard uses it for type 7 cards.
        unitModel.handCardList.Remove(theCard);
        Game.battleScene.heroCardControl.RemoveCard(theCard.theCard);
        Game.msgMgr.SendMsg(MsgEvent.remove_card);
        
        this.equipControl.CheckEquip(335,null);
    }

    public override void UseHandCard(CardModel theCard, float delayTime = 0f)
    {
        // After the base handling the card's energyCost is deducted through ChangeEnergy, which
        // also sends energy_change.
        base.UseHandCard(theCard, delayTime);

        ChangeEnergy(- theCard.energyCost);

        // The same cost is appended to enemyList and passed to equipment 501 and 324, each in its
        // own model.
        enemyList.Add(theCard.energyCost);
        this.equipControl.CheckEquip(501, CheckEquipModel.Create(theCard.energyCost));

        CheckEquipModel costModel = CheckEquipModel.Create(theCard.energyCost);
        this.equipControl.CheckEquip(324, costModel);

        // When the play leaves 0 energy and teaching step 2 is not done yet, the TeachLayer is
        // opened with value 201.
        if (unitModel.nowEnergy == 0 && Game.optionData.CheckTeach(2) == false) {
            Game.layerRoot.OpenLayer(eLayerTag.TeachLayer,ValueModel.Create(201));
        }
    }

    //出牌后续
    public override void OnUseHandCard(CardModel theCard)
    {
        // isUseCard is cleared first. The played card then leaves the hand by one of three routes:
        // removed if its table marks isRemove, absorbed if it is type 7, otherwise recycled. Every
        // route takes it out of handCardList, so the effects below that scan the hand no longer
        // see it.
        isUseCard = false;
        //是否为消耗牌
        if(theCard.tableData.isRemove > 0)
        {
            RemoveCard(theCard);
        }else if(theCard.tableData.type == 7)
        {
            AbsorbCard(theCard);
        }else
        {
            RecycleCard(theCard);
        }

        //根据cardID的类型获取不同的功能效果
        eTargetType nowTargetType = (eTargetType)theCard.tableData.targetType;
        // Effects are chosen by card family, with the last digit dropped, so 11032 runs the 11030
        // branch. nowTargetType comes from the card table, and families with no case run only the
        // common checks after the switch.
        switch (theCard.tableData.id / 10 * 10)
        {
            //---酷烈·猛击
            //---力攻·重击
            //---重重·宝击
            //---高昂·击
            //---怒意·抡击
            //---雄赳·腾击
            //---炼狱
            //---血狱
            //---血狱
            //---轰炎
            //---高嵩貂铠
            case 11010:
            case 11030:
            case 11040:
            case 11190:
            case 11210:
            case 11220:
            case 11300:
            case 11350:
            case 11360:
            case 11440:
            case 11450:
                // A single attack for the card's new param 0 on the table-defined targets.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---凶狠·屠斩
            //---狠厉·剿劈
            //---冷亢·狩（入木三分）
            //---迎战
            //---狂野战意
            case 11020:
            case 11060:
            case 11070:
            case 11340:
            case 11390:
                // An attack, then a buff on the same targets built from new params 2 and 1.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                Act_CardBuff(theCard.getNewParam(2),theCard.getNewParam(1),GetTargetList(nowTargetType));
                break;
            //---力拔山河
            case 11080:
                // An attack, then a draw of new param 1 cards, with this card as the source of the
                // draw.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                Act_CardGetCard(theCard.getNewParam(1),theCard);
                break;
            //---凶狠·扫折
            case 11090:
                // Collects the indexes of type 2 cards in hand; Random.Range with ints excludes
                // the upper bound, so with three candidates one of indexes 0 to 2 is picked.
                List<int> luckCardArray = new List<int>();
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if (unitModel.handCardList[i].tableData.type == 2)
                    {
                        luckCardArray.Add(i);
                    }
                }
                if (luckCardArray.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0,luckCardArray.Count);
                    CardModel theLuckCard = unitModel.handCardList[luckCardArray[index]];
                    // This is an ordinary ThrowCard call, so the 332 and 335 hooks fire; with no
                    // type 2 card in hand, only the attack happens.
                    this.ThrowCard(theLuckCard);
                }
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---怒意·抡劈
            case 11100:
                //增加伤害
                int theValue1 = theCard.getNewParam(0);
                // The bonus reads the YiShang buff on Game.battleScene.targetList[0], whatever
                // nowTargetType is.
                BuffModel yiShangBuff = Game.battleScene.targetList[0].buffControl.GetBuff(eBuffType.YiShang);
                if(yiShangBuff != null)
                {
                    // Each YiShang level adds new param 1: base 6, per-level 2 and level 3 give
                    // 12, written into new param 0, which the attack below reads.
                    theValue1 += theCard.getNewParam(1) * yiShangBuff.level;
                    theCard.setNewParam(0,theValue1);
                }
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---雄赳·重斩
            case 11130:
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                // The attack hits the table targets, but the buff goes to the hero itself.
                Act_CardBuff(theCard.getNewParam(2),theCard.getNewParam(1),GetTargetList(eTargetType.self));
                break;
            //---誓死战拼
            case 11140:
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---困兽犹斗
            case 11150:
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                // The second attack, for new param 1, hits the hero itself.
                Act_CardAttack(theCard.getNewParam(1),GetTargetList(eTargetType.self),theCard);
                break;
            //---誓言铁壁
            //---愤击
            //---一往无前
            case 11230:
            case 11280:
            case 11320:
                // Repeats the attack new param 1 times; the bound is read again on every pass.
                for (int i = 0; i < theCard.getNewParam(1); i++)
                {
                    Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                }
                break;
            //---飞铲
            case 11240:
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---鏖战
            case 11290:
                // Walks the hand from the end, because ThrowCard shrinks it. Every card other than
                // this one is thrown with its hooks, and each throw adds one attack, so four other
                // cards mean four attacks.
                for (int i = unitModel.handCardList.Count - 1; i >= 0; i--)
                {
                    if(unitModel.handCardList[i] != theCard)
                    {
                        CardModel otherCard = unitModel.handCardList[i];
                        this.ThrowCard(otherCard);
                        Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                    }
                }
                break;
            //---涅槃
            case 11270:
                // The heal uses getParam(1), not getNewParam(1), and it heals the hero itself.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                Act_CardRecover(theCard.getParam(1),GetTargetList(eTargetType.self));
                break;
            //---冲罡
            case 11310:
                // An attack on the targets, then new param 1 as shield for the hero.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                Act_CardDefence(theCard.getNewParam(1),GetTargetList(eTargetType.self));
                break;
            //---逢凶化吉
            case 11330:
                // An attack followed by two buffs on the same targets, from new params 2 and 1 and
                // then 4 and 3.
                this.Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                this.Act_CardBuff(theCard.getNewParam(2),theCard.getNewParam(1),GetTargetList(nowTargetType));
                this.Act_CardBuff(theCard.getNewParam(4),theCard.getNewParam(3),GetTargetList(nowTargetType));
                break;
            //---飞蝗印
            case 11370:
                // Removes every card in hand that is not type 1, walking backwards while
                // RemoveCard shrinks the list, then attacks once; removals can still turn into
                // recycles through 344 or ZhenShe.
                int handCardNum2 = unitModel.handCardList.Count;
                for (int i = handCardNum2 - 1; i >= 0; i--)
                {
                    if(unitModel.handCardList[i].tableData.type != 1)
                    {
                        CardModel theNow = unitModel.handCardList[i];
                        this.RemoveCard(theNow);
                    }
                }
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                break;
            //---苍生战
            case 11380:
                // If the first target's HP is at or below param 1, a hurt act for exactly that HP
                // is used instead of the attack: HP 8 with param 10 deals 8.
                int targetHp = Game.battleScene.targetList[0].unitModel.nowHp;
                if(targetHp <= theCard.getParam(1))
                {
                    this.Act_CardHurt(targetHp,GetTargetList(nowTargetType),theCard);
                }else
                {
                    Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                }                
                break;
            //---陷阵之志
            case 11400:
                // Integer division sets the number of rounds: 5 energy gives 2, and each round is
                // one attack plus new param 2 of shield for the hero. All remaining energy is then
                // spent.
                for (int i = 0; i < unitModel.nowEnergy/2; i++)
                {
                    this.Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                    this.Act_CardDefence(theCard.getNewParam(2),GetTargetList(eTargetType.self));
                }
                this.ChangeEnergy(- unitModel.nowEnergy);
                break;
            //---无惧无畏
            case 11410:
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                // Only the first play, when value is still 0, raises value and battleEnergyCost by
                // one; later plays find value non-zero and change nothing.
                if(theCard.value == 0)
                {
                    theCard.value++;
                    theCard.battleEnergyCost ++;
                }
                break;
            //---一夫当关
            case 11420:
                // Raises value on this card and on every other copy whose id / 10 matches, across
                // getCardList, throwCardList and handCardList, so 11421 and 11422 count as copies.
                Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                theCard.value ++;
                //增加打出的所有该id牌数值
                for (int i = 0; i < unitModel.getCardList.Count; i++)
                {
                    if(unitModel.getCardList[i] != theCard && unitModel.getCardList[i].id/10 == theCard.id/10)
                    {
                        unitModel.getCardList[i].value ++;
                    }
                }
                for (int i = 0; i < unitModel.throwCardList.Count; i++)
                {
                    if(unitModel.throwCardList[i] != theCard && unitModel.throwCardList[i].id/10 == theCard.id/10)
                    {
                        unitModel.throwCardList[i].value ++;
                    }
                }
                // Only copies in the hand also refresh their card view.
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i] != theCard && unitModel.handCardList[i].id/10 == theCard.id/10)
                    {
                        unitModel.handCardList[i].value ++;
                        unitModel.handCardList[i].theCard.UpdataData();
                    }
                }
                break;
            //---犇马之力
            case 11430:
                List<BattleUnit> allTargetList = new List<BattleUnit>();
                // Every acting enemy is copied into a new list, and all of them are attacked param
                // 1 times, with the extra arguments 0 and true.
                List<BattleUnit> allList = Game.battleScene.unitControl.GetActionEnemyList();
                for (int i = 0; i < allList.Count; i++)
                {
                    allTargetList.Add(allList[i]);
                }
                for (int i = 0; i < theCard.getParam(1); i++)
                {
                    Act_CardAttack(theCard.getNewParam(0),allTargetList,theCard,0,true);
                }
                break;
            //---横行霸道
            case 11460:
                // New param 1 attacks on the targets, then two self-buffs from new params 3 and 2
                // and then 5 and 4.
                for (int i = 0; i < theCard.getNewParam(1); i++)
                {
                    Act_CardAttack(theCard.getNewParam(0),GetTargetList(nowTargetType),theCard);
                }
                this.Act_CardBuff(theCard.getNewParam(3),theCard.getNewParam(2),GetTargetList(eTargetType.self));
                this.Act_CardBuff(theCard.getNewParam(5),theCard.getNewParam(4),GetTargetList(eTargetType.self));
                break;
            //---玄铁结界
            //---玄铁护盾
            //---百炼金刚
            //---坚固
            //---坚毅挺立
            //---陷阵无惧
            //---天灵诀
            case 12010:
            case 12110:
            case 12120:
            case 12130:
            case 12140:
            case 12150:
            case 12220:
                // Shield equal to new param 0 for the table targets.
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---磐信番
            case 12030:
                // Throws every card that is not type 2, walking backwards, and counts them. The
                // shield is the count times new param 0, capped at new param 1: 4 thrown, 3 each
                // and a cap of 10 give 10.
                int handCardCount = unitModel.handCardList.Count;
                int otherNum = 0;
                for (int i = handCardCount - 1; i >= 0; i--)
                {
                    if(unitModel.handCardList[i].tableData.type != 2)
                    {
                        otherNum ++;
                        CardModel nextUseCard = unitModel.handCardList[i];
                        this.ThrowCard(nextUseCard);
                    }
                }

                int otherDefence = theCard.getNewParam(0) * otherNum;
                if(otherDefence > theCard.getNewParam(1))
                {
                    otherDefence = theCard.getNewParam(1);
                }
                theCard.setNewParam(0,otherDefence);
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---高昂斗志
            //---烙印
            //---平波厚土
            //---护体信符
            case 12040:
            case 12160:
            case 12230:
            case 12250:
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                // Shield, then a buff on the same targets with an extra 0.2f argument.
                Act_CardBuff(theCard.getNewParam(2),theCard.getNewParam(1),GetTargetList(nowTargetType),0.2f);
                break;
            //---冷静沉思
            case 12050:
                // New param 1 is cast to a buff type; if the hero has that buff, its level is
                // reduced by new param 2 before the shield is given.
                BuffModel reduceBuff = this.buffControl.GetBuff((eBuffType)theCard.getNewParam(1));
                if(reduceBuff != null)
                {
                    this.buffControl.BuffLevelReduce(reduceBuff,theCard.getNewParam(2));
                }
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---忍辱负重
            case 12060:
                // Hurts the targets by getParam(0), then gives shield equal to new param 0.
                Act_OtherHurt(theCard.getParam(0),GetTargetList(nowTargetType));
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---劲甲符
            case 12070:
                List<BattleUnit> actionEnemyList = Game.battleScene.unitControl.GetActionEnemyList();
                int enemyNum = actionEnemyList.Count;
                // The shield grows with the number of acting enemies: base 5 plus 2 for each of 3
                // enemies gives 11, written back to new param 0 before it is used.
                int defenceValue = theCard.getNewParam(0);
                defenceValue += theCard.getNewParam(1) * enemyNum;
                theCard.setNewParam(0,defenceValue);
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---循循而进
            case 12080:
                // With cards in hand, the effect is handed to the card selection mode; an empty
                // hand falls back to plain shield. 12170 and 14030 follow the same pattern.
                if(unitModel.handCardList.Count > 0)
                {
                    Game.battleScene.heroCardControl.OpenSelectCardMode(theCard);
                }else
                {
                    Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                }
                break;
            //---居高临下
            case 12100:
                // Shield, then a draw of getParam(1) cards with this card as the source.
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                Act_CardGetCard(theCard.getParam(1),theCard);
                break;
            //---黄金城墙
            case 12170:
                if(unitModel.handCardList.Count > 0)
                {
                    Game.battleScene.heroCardControl.OpenSelectCardMode(theCard);
                }else
                {
                    Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                }
                break;
            //---厚积
            case 12190:
                // After the shield, every type 2 card in hand gets new param 1 added to its new
                // param 0, and its view is refreshed.
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));
                int zengFu = theCard.getNewParam(1);
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i].tableData.type == 2)
                    {
                        int value0 = unitModel.handCardList[i].getNewParam(0);
                        unitModel.handCardList[i].setNewParam(0,value0 + zengFu);
                        unitModel.handCardList[i].theCard.UpdateInfo();
                    }
                }
                break;
            //---守损益平
            case 12240:
                Act_CardDefence(theCard.getNewParam(0),GetTargetList(nowTargetType));

                // Hand cards whose id ends in 1 and whose type is 1 are collected and shuffled,
                // and only the first new param 1 of them are upgraded: five candidates with a
                // param of 2 upgrade two random ones.
                List<CardModel> upLeves = new List<CardModel>();
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i].tableData.id % 10 == 1 && unitModel.handCardList[i].tableData.type == 1)
                    {
                        upLeves.Add(unitModel.handCardList[i]);
                    }
                }
                Tools.ListRandom(upLeves);
                for (int i = 0; i < upLeves.Count; i++)
                {
                    if(i < theCard.getNewParam(1))
                    {
                        upLeves[i].theCard.UpLvCard();
                    }
                }
                break;
            //---积蓄力量
            case 14010:
            //---苍生一怒
            case 14020:
            //---泯
            case 14060:
            //---转攻为守
            case 14080:
            //---破碎
            case 14170:
            //---锚印术
            case 14220:
            //---腥
            case 14250:
            //---惰
            case 14260:
            //---困
            case 14270:
            //---乏
            case 14280:
            //---怠
            case 14290:
            //---降临
            case 14310:
            //---孤终
            case 14320:
            //---血印
            case 14330:
            //---终绝
            case 14340:
            //---诡惑·怯体
            case 14370:
            //---外市场
            case 14400:
            //---真理探索
            case 14410:
            //---奸商的秘密
            case 14420:
            //---生死竞技
            case 14430:
            //---诡惑·偷税符
            case 14450:
            //---诡惑·夜幕
            case 14460:
                // Each of these families applies one buff, from new params 1 and 0, to the table
                // targets.
                Act_CardBuff(theCard.getNewParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---诡惑·鬼契书
            case 14030:
                if(unitModel.handCardList.Count > 0)
                {
                    Game.battleScene.heroCardControl.OpenSelectCardMode(theCard);
                }else
                {
                    Act_CardGetCard(theCard.getParam(1),theCard);
                }
                break;
            //---诡戮·俸金
            case 14040:
                // Hurts the targets by new param 0, then gives the hero getParam(1) energy.
                Act_OtherHurt(theCard.getNewParam(0),GetTargetList(nowTargetType));
                this.ChangeEnergy(theCard.getParam(1));
                break;
            //---诡戮·房卡
            case 14090:
                // Any hand card costing more than new param 0 has its cost set to new param 1:
                // with 2 and 1, costs of 3 and 4 become 1 and a cost of 2 stays.
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i].energyCost > theCard.getNewParam(0))
                    {
                        unitModel.handCardList[i].energyCost = theCard.getNewParam(1);
                        unitModel.handCardList[i].theCard.UpdateInfo();
                    }
                }
                break;
            //---诡戮·攻魂咒
            //---诡惑·寂夜
            case 14110:
            case 14210:
                // Two buffs on the same targets; the second one gets the extra 0.2f argument.
                Act_CardBuff(theCard.getNewParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                Act_CardBuff(theCard.getNewParam(3),theCard.getNewParam(2),GetTargetList(nowTargetType),0.2f);
                break;
            //---诡惑·指引符
            case 14120:
                // A draw of new param 0 cards.
                Act_CardGetCard(theCard.getNewParam(0),theCard);
                break;
            //---诡戮·巧夺术
            case 14130:
                // Opens the selection mode even when the hand is empty.
                Game.battleScene.heroCardControl.OpenSelectCardMode(theCard);
                break;
            //---诡戮·潜幻印
            case 14140:
                // Energy is gained before the buff is applied.
                this.ChangeEnergy(theCard.getNewParam(0));
                Act_CardBuff(theCard.getNewParam(2),theCard.getNewParam(1),GetTargetList(nowTargetType));
                break;
            //---诡戮·无常符
            case 14150:
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    // Random.Range with ints excludes the upper bound, so the +1 makes new param 1
                    // reachable: params 0 and 3 give each card a cost from 0 to 3.
                    int theValue = UnityEngine.Random.Range(theCard.getNewParam(0),theCard.getNewParam(1) + 1);
                    unitModel.handCardList[i].energyCost = theValue;
                    unitModel.handCardList[i].theCard.UpdateInfo();
                }
                break;
            //---诡惑·鬼神
            case 14160:
                // The first buff goes to the table targets, and the second goes to the hero with
                // the extra 0.3f argument.
                Act_CardBuff(theCard.getNewParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                Act_CardBuff(theCard.getNewParam(3),theCard.getNewParam(2),GetTargetList(eTargetType.self),0.3f);
                break;
            //---诡戮·铺路符
            //---诡戮·索命礼
            case 14190:
                // Two buffs on the same targets, from new params 1 and 0 and then 3 and 2.
                Act_CardBuff(theCard.getNewParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                Act_CardBuff(theCard.getNewParam(3),theCard.getNewParam(2),GetTargetList(nowTargetType));
                break;
            //---诡惑·暗勾
            case 14200:
                // Mixes the table's getParam(1) with new param 0.
                Act_CardBuff(theCard.getParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---诡戮·缓急术
            case 14230:
                // Every type 1 card costing more than 1 becomes one cheaper through its card view,
                // so a cost of 3 becomes 2 and a cost of 1 is left as it is.
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i].tableData.type == 1 && unitModel.handCardList[i].energyCost > 1)
                    {
                        int cost = unitModel.handCardList[i].energyCost - 1;
                        unitModel.handCardList[i].theCard.ChangeEnergyCost(cost);
                    }
                }
                break;
            //---天诛
            case 14300:
                // A single buff from new params 1 and 0.
                Act_CardBuff(theCard.getNewParam(1),theCard.getNewParam(0),GetTargetList(nowTargetType));
                break;
            //---劫富济贫
            case 14350:
                // Hand cards whose id ends in 1 and whose type is 2 are collected first and then
                // upgraded, all of them, with no limit.
                List<CardModel> upCards = new List<CardModel>();
                for (int i = 0; i < unitModel.handCardList.Count; i++)
                {
                    if(unitModel.handCardList[i].tableData.id % 10 == 1 && unitModel.handCardList[i].tableData.type == 2)
                    {
                        upCards.Add(unitModel.handCardList[i]);
                    }
                }
                for (int i = 0; i < upCards.Count; i++)
                {
                    upCards[i].theCard.UpLvCard();
                }
                break;
            //---生命致死药剂
            case 14360:
                // Hurts the targets by new param 0, then draws new param 1 cards.
                Act_OtherHurt(theCard.getNewParam(0),GetTargetList(nowTargetType));
                Act_CardGetCard(theCard.getNewParam(1),theCard);
                break;
            //---诡惑·骷髅面
            case 14380:
                // Only when the hero holds LiLiang above level 0; that level is passed as the
                // second buff argument.
                BuffModel LiLiang = this.buffControl.GetBuff(eBuffType.LiLiang);
                if(LiLiang != null && LiLiang.level > 0)
                {
                    Act_CardBuff(theCard.getNewParam(0),LiLiang.level,GetTargetList(nowTargetType));
                }
                break;
            //---天命
            case 14390:
                // The draw passes this card as its source, which lets Pai_ChouPai run its 14390
                // follow-up for each type 1 card drawn.
                Act_CardGetCard(theCard.getParam(0),theCard);
                break;
            //---诡惑·安魂曲
            case 14440:
                // An uncounted, non-random reshuffle that leaves isXiPai alone, then an energy
                // gain and a draw of getParam(1) cards.
                this.Pai_XiPai(false,false);
                int recoverEnergy = theCard.getNewParam(0);
                this.ChangeEnergy(recoverEnergy);
                Act_CardGetCard(theCard.getParam(1),theCard);
                break;
        }

        // CanBao runs before the equipment checks; the ZhanYi and ChengJie checks for the same
        // card type come later.
        if(theCard.tableData.type == 1)//1代表武技牌
        {
            buffControl.CheckBuff(eBuffType.CanBao,null);
        }

        //触发所有类型地方
        CheckEquipModel cardModel = CheckEquipModel.Create((eHeroCardType)theCard.tableData.type);
        // One model carries the card's type, cast to eHeroCardType, through the listed equipment
        // in order; 350 is checked without it.
        this.equipControl.CheckEquip(209,cardModel);
        this.equipControl.CheckEquip(15340,cardModel);
        this.equipControl.CheckEquip(334,cardModel);
        this.equipControl.CheckEquip(15200,cardModel);
        this.equipControl.CheckEquip(328,cardModel);
        this.equipControl.CheckEquip(329,cardModel);
        this.equipControl.CheckEquip(331,cardModel);
        this.equipControl.CheckEquip(335,cardModel);
        this.equipControl.CheckEquip(347,cardModel);

        this.equipControl.CheckEquip(350);

        // 412 runs last among the equipment checks, tagged "useCard" so it can tell this call
        // apart from its "energy" and "checkCard" calls.
        cardModel.theEvent = "useCard";//收到手牌消耗20点以上技力的效果影响
        this.equipControl.CheckEquip(412,cardModel);


        // These buffs each receive the played card itself.
        this.buffControl.CheckBuff(eBuffType.ZuiE,theCard);
        this.buffControl.CheckBuff(eBuffType.Wujian,theCard);
        this.buffControl.CheckBuff(eBuffType.JianZai,theCard);
        this.buffControl.CheckBuff(eBuffType.ShiBu,theCard);
        this.buffControl.CheckBuff(eBuffType.GongMing,theCard);
        if(theCard.tableData.type == 1)//1代表武技牌
        {
            this.buffControl.CheckBuff(eBuffType.ZhanYi,null);
            this.buffControl.CheckBuff(eBuffType.ChengJie,null);
        }

        // Sent last, after the card has left the hand and all effects and checks have run.
        Game.msgMgr.SendMsg(MsgEvent.player_use_card,CardArgs.Create(theCard));
    }

}
