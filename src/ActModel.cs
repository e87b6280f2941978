/*
 * Holds one battle action as a plain record: its source, targets, card or equipment, raw value and
 * adjusted trueValue, buff id and level, timing and flags. BuffControl.CheckBuff and
 * EquipControl.CheckEquip rewrite value, trueValue and level in place on this object while it is
 * resolved.
 */
using System.Collections.Generic;

/// <summary>
/// 战斗中的一个行动
/// </summary>
public class ActModel : BaseModel
{
    public eActType actType;

    public eFromType fromType;

    public BattleUnit fromUnit;

    public List<BattleUnit> toUnitList;

    public CardModel cardModel;

    public EquipModel equipModel;

    //行动的数值
    public int value;

    //计算加成和护盾后的实际数值
    public int trueValue;

    public int buffID;

    public int level;

    public int cardID;

    public int unitID;

    //召唤单位的位置：千位以上为x*100，后三位为-y*100，0为空位
    public int pos;

    //开始前的等待时间
    public float triggerTime;

    //开始后到结束的时间
    public float finishTime;

    public bool isTrigger;

    //插到当前行动之后
    public bool isPriority;

    public bool isRandTarget;

    public bool isAllAttack;

    public static ActModel CreateWaitModel(float time)
    {
        // A wait action sets only actType and finishTime, so its targets stay null and every
        // number stays zero.
        return new ActModel()
        {
            actType = eActType.wait,
            finishTime = time,
        };
    }
}
