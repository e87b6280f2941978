/// <summary>
/// 图鉴中每件装备的解锁状态，保存在OptionData中，格式与卡牌相同
/// 没有记录的装备为未解锁
/// </summary>
public class LockEquipModel : LockCardModel
{
    /// <summary>
    /// Hides the base Create so the loaded object is a LockEquipModel; it uses the same string
    /// format and rules.
    /// </summary>
    public static new LockEquipModel Create(string str)
    {
        var modle = new LockEquipModel ();
        modle.Load (str);
        return modle;
    }

    /// <summary>
    /// Equipment ids share the same storage and the same forward-only rule as cards.
    /// </summary>
    public eCardLockState GetEquipState(int id)
    {
        return this.GetCardState (id);
    }

    public void SetEquipState(int id, eCardLockState state)
    {
        this.SetCardState (id, state);
    }
}
