/// <summary>
/// 装备检查时传入/传出的数据：数值、是否生效、触发的事件，以及触发它的行动或卡牌类型
/// </summary>
public class CheckEquipModel : BaseModel
{
    public int value;

    public bool isAble;

    /// <summary>
    /// Selects the branch for equipment 412 in CheckEquip: "energy", "checkCard" or "useCard"; any
    /// other value changes nothing.
    /// </summary>
    public string theEvent;

    public ActModel actModel;

    public eHeroCardType cardType;

    /// <summary>
    /// Each overload sets a single field and leaves the rest at their defaults, so CheckEquip cases
    /// that read the action need the ActModel overload.
    /// </summary>
    public static CheckEquipModel Create(int value)
    {
        return new CheckEquipModel()
        {
            value = value,
        };
    }

    public static CheckEquipModel Create(bool isAble)
    {
        return new CheckEquipModel()
        {
            isAble = isAble,
        };
    }

    public static CheckEquipModel Create(ActModel actModel)
    {
        return new CheckEquipModel()
        {
            actModel = actModel,
        };
    }

    public static CheckEquipModel Create(eHeroCardType cardType)
    {
        return new CheckEquipModel()
        {
            cardType = cardType,
        };
    }
}
