/// <summary>
/// 单位身上的一个buff
/// </summary>
public class BuffModel : BaseModel
{
    public int id;

    /// <summary>
    /// Looked up from TableData by id in Create; getParam and the isLock and isPower checks read
    /// it.
    /// </summary>
    public TBuff tableData;

    //层数（力量、体格为点数，可为负）
    public int level;

    //施加者
    public BattleUnit fromUnit;

    public BuffCell cell;

    //每回合（或一次性）的触发标记，ResetBuff时清除
    public bool isTrigger;

    //计数，ResetBuff时清除
    public int value;

    public static BuffModel Create(int id, int level, BattleUnit fromUnit)
    {
        return new BuffModel()
        {
            id = id,
            tableData = TableData.TBuffData[id],
            level = level,
            fromUnit = fromUnit,
        };
    }

    /// <summary>
    /// Splits paramList on ';' on every call and casts the parsed float to int, truncating toward
    /// zero, so a stored 2.5 gives 2. An index past the list throws.
    /// </summary>
    public int getParam(int index)
    {
        string[] paramArr = tableData.paramList.Split(';');
        return (int)float.Parse(paramArr[index]);
    }
}
