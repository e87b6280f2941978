/*
 * Wraps one equipment id. Create fetches the id's table row and parses the row's ';'-separated
 * parameter string into integers, which getParam then reads by position.
 */
using System.Collections.Generic;

/// <summary>
/// 英雄拥有的一件装备
/// </summary>
public class EquipModel : BaseModel
{
    public TEquip tableData;

    //本场战斗（或本回合）是否已经触发过
    public bool isTrigger;

    //计数，显示在装备格上（0不显示）
    public int level;

    //顶栏上显示这件装备的格子
    public EquipCell cell;

    private List<int> paramList;

    public static EquipModel Create(int equipID)
    {
        var modle = new EquipModel ();
        modle.tableData = TableData.TEquipData [equipID];
        modle.paramList = new List<int> ();

        string[] strArr = modle.tableData.paramList.Split (';');
        for (int i = 0; i < strArr.Length; i++) 
        {
            // Each piece is parsed as a float and truncated, so "5;1.5" gives [5, 1].
            modle.paramList.Add ((int)float.Parse (strArr [i]));
        }
        return modle;
    }

    public int getParam(int index)
    {
        // index must be below the number of parsed parameters.
        return paramList [index];
    }
}
