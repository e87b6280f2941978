/*
 * Builds a card from its TCardData row, parsing the table's semicolon-separated parameters once
 * into paramList. Battle code changes a separate list through setNewParam, and changes energyCost
 * directly. Refresh restores both from paramList and battleEnergyCost. getParam always reads the
 * table values, while getNewParam reads the changed ones.
 */
using System.Collections.Generic;

/// <summary>
/// 卡牌数据：表中的参数和战斗中改变后的参数
/// </summary>
public class CardModel : BaseModel
{
    public int id;

    public TCard tableData;

    //表中的参数
    public List<int> paramList;

    //战斗中改变后的参数
    private List<int> newParamList;

    //当前的能量消耗（在手牌中可被改变，洗牌时恢复）
    public int energyCost;

    //本场战斗的能量消耗
    public int battleEnergyCost;

    //本场战斗记录的数值（打出次数等）
    public int value;

    //让这张牌被抽上来的牌
    public CardModel fromCard;

    //手牌中显示这张牌的卡牌
    public PlayCard theCard;

    public static CardModel Create(int id)
    {
        var modle = new CardModel ();
        modle.tableData = TableData.TCardData [id];
        modle.id = modle.tableData.id;
        modle.paramList = new List<int> ();
        modle.newParamList = new List<int> ();

        // Each parameter is parsed as a float and truncated to int, so a table value of 2.5 is
        // stored as 2.
        string[] strArr = modle.tableData.paramList.Split (';');
        for (int i = 0; i < strArr.Length; i++) 
        {
            modle.paramList.Add ((int)float.Parse (strArr [i]));
        }
        modle.battleEnergyCost = modle.tableData.energy;
        modle.value = 0;
        modle.Refresh ();
        return modle;
    }

    /// <summary>
    /// 恢复表中的参数和本场战斗的能量消耗
    /// </summary>
    public void Refresh()
    {
        this.energyCost = this.battleEnergyCost;
        this.newParamList.Clear ();
        // AddRange copies the elements, so setNewParam never changes paramList.
        this.newParamList.AddRange (this.paramList);
    }

    public int getParam(int index)
    {
        return this.paramList [index];
    }

    public int getNewParam(int index)
    {
        //一夫当关：每打出一次，所有同名牌的伤害增加参数1
        if (index == 0 && this.id / 10 * 10 == 11420) 
        {
            // Integer division drops the last digit, so ids 11420 through 11429 match. With
            // newParam 6, value 2 and table parameter 1 at 3, the result is 6 + 2 * 3 = 12.
            return this.newParamList [0] + this.value * this.paramList [1];
        }
        return this.newParamList [index];
    }

    public void setNewParam(int index, int num)
    {
        this.newParamList [index] = num;
    }
}
