/*
 * Base behaviour for one combatant in a card battle, shared by the hero (isHero true) and enemies.
 * Outgoing effects go through the Act_ methods, which each build an ActModel and queue it with
 * Game.battleScene.AddAct; incoming attacks arrive through BeAttack, BeHurt and BeRecover. Damage
 * is absorbed by unitModel.shield first (DefenseDamage), then the leftover comes off HP, and each
 * change ends with uiInfo.UpdateInfo. OnBorn must run first because it creates buffControl, which
 * OnActBegin and BeRecover use. The stored rest position pos is what every tween snaps back to.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;

public class BattleUnit : MonoBehaviour
{
    /// <summary>
    /// Flips behaviour in several places: which side GetTargetList picks, whether OnActBegin
    /// applies attack buffs, the hit-shake direction, and whether the attack lunge plays at all
    /// (heroes skip it).
    /// </summary>
    public bool isHero;
    
    public int id;

    public UnitModel unitModel;

    public UnitUiInfo uiInfo;

    public BuffControl buffControl;

    /// <summary>
    /// Rest position of the unit. AniBeHitMove and AniAttackMove reset the transform to it before
    /// and after their tweens, so it must be set before either animation runs.
    /// </summary>
    [HideInInspector]
    public Vector3 pos;
    
    /// <summary>
    /// Set by OnDie only after the listeners are removed; OnRemove leaves it false.
    /// </summary>
    [HideInInspector]
    public bool isDie;

    /// <summary>
    /// Kept in step with the fade: OnSleep sets it and fades out, OnAwake clears it and fades in.
    /// </summary>
    [HideInInspector]
    public bool isSleep;

    public bool isAction;

    [HideInInspector]
    public bool isGetCardFinish;
    
    /// <summary>
    /// Set true by UseHandCard before the useCard act is queued; nothing in this class clears it.
    /// </summary>
    public bool isUseCard;

    /// <summary>
    /// Hook called from OnBorn once buffControl exists; subclasses pair it with RemoveListener,
    /// which OnDie calls.
    /// </summary>
    public virtual void AddListener(){}

    public virtual void RemoveListener(){}
    
    public virtual void GetCardFromLeft(int num,CardModel fromCrad = null){}

    public virtual void Pai_XiPai(bool isRand = true, bool isCount = true){}

    public virtual void OnStageChanged(eStageType type){}
    
    /// <summary>
    /// num is a signed delta given to ChangeShield. The old value is read first so GetShieldAni
    /// receives the before and after pair, e.g. 3 then 8 for num 5.
    /// </summary>
    public virtual void OnGetShield(int num = 0)
    {
        Game.musicMgr.PlaySound("ft_getShield");
        int oldShield = unitModel.shield;
        unitModel.ChangeShield(num);
        uiInfo.GetShieldAni(oldShield,unitModel.shield);
        uiInfo.UpdateInfo();
    }
    
    /// <summary>
    /// Same steps as OnGetShield without the sound; callers pass a negative num, as DefenseDamage
    /// does with -trueValue.
    /// </summary>
    public virtual void OnLoseShield(int num = 0)
    {
        int oldShield = unitModel.shield;
        unitModel.ChangeShield(num);
        uiInfo.GetShieldAni(oldShield,unitModel.shield);
        uiInfo.UpdateInfo();
    }
    
    /// <summary>
    /// Positive num heals. No floating text is made here; BeRecover creates it before calling this.
    /// </summary>
    public virtual void OnGetHp(int num = 0)
    {
        unitModel.ChangeNowHp(num);
        uiInfo.UpdateInfo();
    }
    
    /// <summary>
    /// Uses trueValue, which is the damage left after DefenseDamage has taken the shield's share,
    /// not the raw attack value.
    /// </summary>
    public virtual void OnLoseHp(ActModel theModel)
    {
        //掉血动画
        Game.musicMgr.PlaySound("ft_hitBody");
        if (Game.optionData.isShake)
        {
            CameraShake.ShakeFor(0.3f, 0.25f);
            // The hit effect is created only when shaking is enabled in the options, so turning
            // shake off also hides this effect.
            Game.battleScene.CreateHitEffect(this);
        }
        // The value is negated so the text shows a loss; the same negated value then lowers HP.
        Game.battleScene.CreateFightText(this, -theModel.trueValue,eFightTextType.damage);
        unitModel.ChangeNowHp(-theModel.trueValue);
        uiInfo.UpdateInfo();
    }
    
    /// <summary>
    /// uiInfo is bound before buffControl is created, and listeners come last so no message can
    /// arrive while buffControl is still null.
    /// </summary>
    public virtual void OnBorn()
    {
        uiInfo.Init(this);

        buffControl = BuffControl.Create(this);

        AddListener();
    }
    
    public virtual void OnDie()
    {        
        // Listeners go first, so the dying unit handles no further messages during its fade.
        RemoveListener();

        isDie = true;

        //死亡动画
        Game.battleScene.OnUnitDie(this);

        uiInfo.EffectFadeOut();
        
        // OnDieAniEnd is named by string and runs after a 1.5 second delay, leaving the fade time
        // to play before the object is destroyed.
        InvokeRepeating("OnDieAniEnd", 1.5f, 0f);
    }

    public virtual void OnAwake()
    {
        isSleep = false;
        uiInfo.EffectFadeIn();
    }

    public virtual void OnSleep()
    {
        isSleep = true;
        uiInfo.EffectFadeOut();
    }

    public virtual void OnUnitDie(){}

    /// <summary>
    /// Plays the same fade and delayed destroy as OnDie, but keeps the listeners, leaves isDie
    /// false and does not notify the scene.
    /// </summary>
    public virtual void OnRemove()
    {
        uiInfo.EffectFadeOut();
        InvokeRepeating("OnDieAniEnd", 1.5f, 0f);
    }

    /// <summary>
    /// Public and called only by its string name from InvokeRepeating, so renaming it breaks both
    /// callers without a compile error.
    /// </summary>
    public void OnDieAniEnd()
    {
        Destroy(gameObject);
    }

    public virtual void OnGetBuff(BuffModel model)
    {
        // Broadcasts the buff change with the flag true; OnLoseBuff sends the same arguments with
        // false on lose_buff.
        Game.msgMgr.SendMsg(MsgEvent.get_buff, BuffArgs.Create(this,model,true));
    }

    public virtual void OnLoseBuff(BuffModel model)
    {
        Game.msgMgr.SendMsg(MsgEvent.lose_buff, BuffArgs.Create(this,model,false));
    }

    /// <summary>
    /// Lets buffs rewrite the act before it resolves, through buffControl.CheckBuff on the same
    /// ActModel. Card attacks are adjusted by LiLiang and XuRuo only for the hero; card defence
    /// acts from either side go through TiGe and SuiJia.
    /// </summary>
    public virtual void OnActBegin(ActModel theModel)
    {
        //敌人攻击的力量、虚弱已算进意图卡牌（EnemyUnit.UpdateIntent）
        if (theModel.fromType == eFromType.card && theModel.actType == eActType.attack && isHero)
        {
            buffControl.CheckBuff(eBuffType.LiLiang, theModel);
            buffControl.CheckBuff(eBuffType.XuRuo, theModel);
        }
        else if (theModel.fromType == eFromType.card && theModel.actType == eActType.defence)
        {
            buffControl.CheckBuff(eBuffType.TiGe, theModel);
            buffControl.CheckBuff(eBuffType.SuiJia, theModel);
        }
    }
    
    /// <summary>
    /// Both branches run DefenseDamage, which lowers theModel.trueValue in place, and BeHurt runs
    /// only when damage is still left over. Example: trueValue 10 against shield 4 leaves trueValue
    /// 6 and HP drops by 6; against shield 12 the shield ends at 2 and BeHurt is skipped. A
    /// zero-damage hit on a shielded unit still plays the shield-hit sound and text but never
    /// reaches BeHurt.
    /// </summary>
    public virtual void BeAttack(ActModel theModel)
    {
        int damage = theModel.trueValue;
        if (damage == 0)
        {
            DefenseDamage(theModel);
        }
        else if (damage != 0)
        {
            DefenseDamage(theModel);
            if(damage == 0 || theModel.trueValue != 0)
                BeHurt(theModel);
        }
    }
    
    /// <summary>
    /// Subclasses can override this to react to HP damage; the base version only forwards to
    /// OnLoseHp.
    /// </summary>
    public virtual void BeHurt(ActModel theModel)
    {
        OnLoseHp(theModel);
    }

    /// <summary>
    /// The floating text shows the raw theModel.value. The MaiChong buff is checked against a new
    /// ValueModel wrapping that value, and OnGetHp then adds theModel.value to HP.
    /// </summary>
    public virtual void BeRecover(ActModel theModel)
    {
        //回血动画
        Game.battleScene.CreateFightText(this, theModel.value,eFightTextType.recover);
        ValueModel model = ValueModel.Create(theModel.value);
        buffControl.CheckBuff(eBuffType.MaiChong, model);
        OnGetHp(theModel.value);
    }

    public virtual void ChangeEnergy(int num){}

    public virtual void BeActTarget(ActModel theModel){}

    /// <summary>
    /// Queued with no targets and a finishTime of 0.
    /// </summary>
    public void Act_ActEndDropCard()
    {
        ActModel model =new ActModel();
        model.actType = eActType.actEndDropCard;
        model.fromUnit = this;
        model.finishTime = 0f;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Only records the card and delay; UseHandCard sets isUseCard before calling this.
    /// </summary>
    public void Act_UseCard(CardModel theCard,float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.actType = eActType.useCard;
        model.fromType = eFromType.card;
        model.cardModel = theCard;
        model.triggerTime = triggerTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Each Act_ method fills a new ActModel and passes it to Game.battleScene.AddAct; none of them
    /// changes the targets directly. More than one target marks the act as isAllAttack. The lunge
    /// is started after queueing and plays only for non-heroes.
    /// </summary>
    public void Act_CardAttack(int value,
        List<BattleUnit> toUnitList,CardModel theCard,
        float triggerTime = 0f,bool isRandTarget = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.attack;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.card;
        model.cardModel = theCard;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.attackTime;
        model.isRandTarget = isRandTarget;
        if (toUnitList.Count > 1)
        {
            model.isAllAttack = true;
        }
        Game.battleScene.AddAct(model);
        
        AniAttackMove();
    }

    /// <summary>
    /// Same as Act_CardAttack but tagged as equipment, with isPriority passed through and no lunge
    /// animation.
    /// </summary>
    public void Act_EquipAttack(int value,
        List<BattleUnit> toUnitList,EquipModel theEquip,
        float triggerTime = 0f,bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.attack;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.equip;
        model.equipModel = theEquip;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.attackTime;
        model.isPriority = isPriority;
        if (toUnitList.Count > 1)
        {
            model.isAllAttack = true;
        }
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Unlike the other builders, triggerTime defaults to 0.1 and finishTime is chosen by the
    /// caller rather than taken from ConfigData.
    /// </summary>
    public void Act_OtherAttack(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0.1f,float finishTime = 0f,
        bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.attack;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        model.isPriority = isPriority;
        if (toUnitList.Count > 1)
        {
            model.isAllAttack = true;
        }
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Uses actType hurt instead of attack. No finishTime is set and no isAllAttack flag, whatever
    /// the number of targets.
    /// </summary>
    public void Act_CardHurt(int value,
        List<BattleUnit> toUnitList,CardModel theCard,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.hurt;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        model.cardModel = theCard;
        Game.battleScene.AddAct(model);
    }

    public void Act_EquipHurt(int value,
        List<BattleUnit> toUnitList,EquipModel theEquip,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.hurt;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.equip;
        model.equipModel = theEquip;
        model.triggerTime = triggerTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_OtherHurt(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.hurt;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Defence acts use ConfigData.shieldTime as their finishTime; the target list says whose
    /// shield is raised.
    /// </summary>
    public void Act_CardDefence(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.defence;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.shieldTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_EquipDefence(int value,
        List<BattleUnit> toUnitList,EquipModel theModel,
        float triggerTime = 0f,bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.defence;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.equip;
        model.equipModel = theModel;
        model.triggerTime = triggerTime;
        model.isPriority = isPriority;
        model.finishTime = ConfigData.shieldTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_OtherDefence(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.defence;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.shieldTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// After the act is queued, buffID is looked up in TableData.TBuffData, and the lunge plays
    /// only when that entry's isPower is 0.
    /// </summary>
    public void Act_CardBuff(int buffID,int level,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f,float finishTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.buffID = buffID;
        model.level = level;
        model.actType = eActType.buff;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.buffTime;
        Game.battleScene.AddAct(model);
        
        if (TableData.TBuffData[buffID].isPower == 0)
        {
            AniAttackMove();
        }
    }

    /// <summary>
    /// Same fields as Act_CardBuff plus the equipment and isPriority, with no animation.
    /// </summary>
    public void Act_EquipBuff(int buffID,int level,
        List<BattleUnit> toUnitList,EquipModel theModel,
        float triggerTime = 0f,bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.buffID = buffID;
        model.level = level;
        model.actType = eActType.buff;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.equip;
        model.equipModel = theModel;
        model.triggerTime = triggerTime;
        model.isPriority = isPriority;
        model.finishTime = ConfigData.buffTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_OtherBuff(int buffID,int level,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.buffID = buffID;
        model.level = level;
        model.actType = eActType.buff;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = ConfigData.buffTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_CardRecover(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.recover;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// The card version leaves finishTime unset; the equipment and other versions take it as a
    /// parameter.
    /// </summary>
    public void Act_EquipRecover(int value,
        List<BattleUnit> toUnitList,EquipModel theModel,
        float triggerTime = 0f,float finishTime = 0f,bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.recover;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.equip;
        model.equipModel = theModel;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        model.isPriority = isPriority;
        Game.battleScene.AddAct(model);
    }

    public void Act_OtherRecover(int value,
        List<BattleUnit> toUnitList,
        float triggerTime = 0f,float finishTime = 0f,bool isPriority = false)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.value = value;
        model.actType = eActType.recover;
        model.toUnitList = toUnitList;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        model.isPriority = isPriority;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Queues one getCard act per card, each targeting only this unit, and each act carries the
    /// full count in value. Example: value 3 queues three acts, each with value 3. A value of zero
    /// or less queues nothing.
    /// </summary>
    public void Act_CardGetCard(int value,CardModel theCard,float triggerTime = 0f)
    {
        for (int i = 0; i < value; i++)
        {
            ActModel model = new ActModel();
            model.fromUnit = this;
            model.value = value;
            model.actType = eActType.getCard;
            model.toUnitList = new List<BattleUnit>();
            model.toUnitList.Add(this);
            model.fromType = eFromType.card;
            model.cardModel = theCard;
            model.triggerTime = triggerTime;
            model.finishTime = ConfigData.getCardTime;
            Game.battleScene.AddAct(model);
        }
    }
    
    /// <summary>
    /// Same loop as Act_CardGetCard, with the equipment and isPriority copied onto every act.
    /// </summary>
    public void Act_EquipGetCard(int value,EquipModel theEquip,float triggerTime = 0f,bool isPriority = false)
    {
        for (int i = 0; i < value; i++)
        {
            ActModel model = new ActModel();
            model.fromUnit = this;
            model.value = value;
            model.actType = eActType.getCard;
            model.toUnitList = new List<BattleUnit>();
            model.toUnitList.Add(this);
            model.fromType = eFromType.equip;
            model.equipModel = theEquip;
            model.triggerTime = triggerTime;
            model.finishTime = ConfigData.getCardTime;
            model.isPriority = isPriority;
            Game.battleScene.AddAct(model);
        }
    }
    
    public void Act_OtherGetCard(int value,float triggerTime = 0f)
    {
        for (int i = 0; i < value; i++)
        {
            ActModel model = new ActModel();
            model.fromUnit = this;
            model.value = value;
            model.actType = eActType.getCard;
            model.toUnitList = new List<BattleUnit>();
            model.toUnitList.Add(this);
            model.fromType = eFromType.other;
            model.triggerTime = triggerTime;
            model.finishTime = ConfigData.getCardTime;
            Game.battleScene.AddAct(model);
        }
    }

    /// <summary>
    /// Has a fixed finishTime of 0.7 and no target list; cardID and the count num go on the act,
    /// and the lunge animation follows.
    /// </summary>
    public void Act_GiveCard(int cardID,int num,float triggerTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.cardID = cardID;
        model.value = num;
        model.actType = eActType.giveCard;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = 0.7f;
        Game.battleScene.AddAct(model);
        
        AniAttackMove();
    }
    
    /// <summary>
    /// The int parameter pos hides the Vector3 field of the same name, so model.pos receives the
    /// slot argument and not the unit's rest position.
    /// </summary>
    public void Act_AddUnit(int unitID,CardModel theCard,int pos = 0,int value = 0,float triggerTime = 0f,float finishTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.unitID = unitID;
        model.pos = pos;
        model.value = value;
        model.actType = eActType.addUnit;
        model.fromType = eFromType.card;
        model.cardModel = theCard;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// The removed unit, not this one, goes in fromUnit, so the act names its subject as the
    /// source. Act_DieUnit follows the same pattern.
    /// </summary>
    public void Act_RemoveUnit(BattleUnit unit,float triggerTime = 0f,float finishTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = unit;
        model.actType = eActType.removeUnit;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// Targets itself through fromUnit; no target list is filled.
    /// </summary>
    public void Act_AwakeUnit(float triggerTime = 0f,float finishTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = this;
        model.actType = eActType.awakeUnit;
        model.fromType = eFromType.other;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        Game.battleScene.AddAct(model);
    }

    public void Act_DieUnit(BattleUnit unit,float triggerTime = 0f,float finishTime = 0f)
    {
        ActModel model = new ActModel();
        model.fromUnit = unit;
        model.actType = eActType.dieUnit;
        model.fromType = eFromType.card;
        model.triggerTime = triggerTime;
        model.finishTime = finishTime;
        Game.battleScene.AddAct(model);
    }

    /// <summary>
    /// DOKill(true) completes any running tween before the transform snaps to pos, so hits that
    /// come quickly one after another do not stack offsets. An enemy at x 2 moves to 2.1 and then
    /// 1.9, 0.1 seconds each; a hero mirrors this because dir is -1.
    /// </summary>
    public void AniBeHitMove()
    {
        int dir = 1;
        gameObject.transform.DOKill(true);
        gameObject.transform.position = pos;
        if (isHero)
        {
            dir = -1;    
        }
        Sequence seq = DOTween.Sequence();
        
        Tweener tween1 = gameObject.transform.DOLocalMoveX(0.1f * dir + pos.x, 0.1f)
            .SetEase(Ease.OutSine);  
        Tweener tween2 = gameObject.transform.DOLocalMoveX(0.1f * -dir+ pos.x, 0.1f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            // Restores x to pos.x and keeps the current y; the new Vector3 has z 0.
            gameObject.transform.position = new Vector3(pos.x,gameObject.transform.position.y);
        });
        
        seq.Append(tween1);
        seq.Append(tween2);
    }

    /// <summary>
    /// Only enemies lunge. The unit moves 0.6 local units left relative to where it is, then back
    /// by the same amount, each over ConfigData.attackMoveTime, and ends snapped to pos.
    /// </summary>
    private void AniAttackMove()
    {
        if(isHero) return;
        gameObject.transform.DOKill(true);
        gameObject.transform.position = pos;

        Sequence seq = DOTween.Sequence();
        
        Tweener tween1 = gameObject.transform.DOLocalMoveX(- 0.6f, ConfigData.attackMoveTime)
            .SetEase(Ease.InSine).SetRelative();  
        Tweener tween2 = gameObject.transform.DOLocalMoveX( 0.6f, ConfigData.attackMoveTime).SetEase(Ease.OutSine).SetRelative().OnComplete(() =>
        {
            gameObject.transform.position = pos;
        });
        
        seq.Append(tween1);
        seq.Append(tween2);
    }

    /// <summary>
    /// Changes theModel.trueValue in place, and BeAttack reads it afterwards to decide on BeHurt.
    /// With no shield, nothing happens and the full damage passes through.
    /// </summary>
    private void DefenseDamage(ActModel theModel)
    {
        int oldDamage = theModel.trueValue;
        if (unitModel.shield > 0)
        {
            //比值为正,护盾有剩余
            if (unitModel.shield >= theModel.trueValue)
            {
                // Example: shield 8 and damage 5 leave shield 3. The text shows the absorbed 5
                // (oldDamage) and trueValue becomes 0.
                OnLoseShield(- theModel.trueValue);
                Game.musicMgr.PlaySound("ft_hitShield");
                Game.battleScene.CreateFightText(this, oldDamage,eFightTextType.shield);
                Game.battleScene.CreateHitEffect(this,true);
                if (Game.optionData.isShake)
                {
                    CameraShake.ShakeFor(0.3f, 0.25f);
                }
                theModel.trueValue = 0;
            }
            //比值为负,护盾破掉了
            else
            {
                // The subtraction must come before OnLoseShield, because it reads the shield
                // before the shield drops to zero. Example: damage 10 and shield 4 give trueValue
                // 6. This branch plays no sound, text or effect.
                theModel.trueValue = theModel.trueValue - unitModel.shield;
                OnLoseShield(- unitModel.shield);
            }

            uiInfo.UpdateInfo();
        }
    }

    /// <summary>
    /// A given theUnit short-circuits the lookup and becomes the only target. Otherwise the result
    /// is always a new list filled from the scene's lists, so changing it does not affect them.
    /// </summary>
    public List<BattleUnit> GetTargetList(eTargetType type,BattleUnit theUnit = null)
    {
        List<BattleUnit> list = new List<BattleUnit>();
        if (theUnit != null)
        {
            list.Add(theUnit);
            return list;
        }
        
        switch (type)
        {
            // For the hero this is the first entry of the scene's targetList, or nothing when that
            // list is empty; an enemy always gets unit 0 from unitControl.
            case eTargetType.other:
                if (isHero)
                {
                    if(Game.battleScene.targetList.Count > 0)
                        list.Add(Game.battleScene.targetList[0]);
                }
                else
                {
                    list.Add(Game.battleScene.unitControl.GetUnit(0));
                }
                break;
            case eTargetType.self:
                list.Add(this);
                break;
            // For an enemy, "all others" is unit 0 only; for the hero it is every enemy that can
            // act.
            case eTargetType.allOther:
                if (isHero)
                {
                    List<BattleUnit> tempList = Game.battleScene.unitControl.GetActionEnemyList();
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        list.Add(tempList[i]);
                    }
                }
                else
                {
                    list.Add(Game.battleScene.unitControl.GetUnit(0));
                }
                break;
            case eTargetType.allSelf:
                if (isHero)
                {
                    list.Add(this);
                }
                else
                {
                    List<BattleUnit> tempList = Game.battleScene.unitControl.GetActionEnemyList();
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        list.Add(tempList[i]);
                    }
                }
                break;
            case eTargetType.all:
                List<BattleUnit> tempLa = Game.battleScene.unitControl.GetActionList();
                    
                for (int i = 0; i < tempLa.Count; i++)
                {
                    list.Add(tempLa[i]);
                }
                break;
            // Returns an empty list.
            case eTargetType.Enemy:
                break;
            
            case eTargetType.last:
                list.Add(Game.battleScene.unitControl.GetLastActionEnemy());
                break;
            
            // Needs at least one acting enemy, because Random.Range(0, Count) returns an index
            // from 0 to Count - 1.
            case eTargetType.rand:
                List<BattleUnit> templist = Game.battleScene.unitControl.GetActionEnemyList();
                int index = UnityEngine.Random.Range(0, templist.Count);
                list.Add(templist[index]);
                break;
        }
        return list;
    }

    /// <summary>
    /// The flag is set before the act is queued; delayTime becomes the act's triggerTime.
    /// </summary>
    public virtual void UseHandCard(CardModel theCard,float delayTime = 0f)
    {
        isUseCard = true;
        Act_UseCard(theCard,delayTime);
    }

    /// <summary>
    /// Empty hook that subclasses can override; this class never calls it.
    /// </summary>
    public virtual void OnUseHandCard(CardModel theCard){}
}
