/*
 * Holds one reward entry and converts it to and from a '|'-separated string: index, item type as
 * an int, value, then one field for each offered card through SaveCardModel. ToStringData writes
 * the fields in the order Create(string) reads them, so a round trip keeps them. For example,
 * index 2, type 3 and value 50 with cards 101 and 102 gives "2|3|50|101|102".
 */
using System.Collections.Generic;

/// <summary>
/// 战斗奖励中的一项：宝石、装备、选卡牌或选装备
/// </summary>
public class SaveAwardItemModel : BaseModel
{
    public int index;

    public eAwardItemType itemType;

    //宝石数量或装备ID
    public int value;

    //可选的卡牌或装备
    public List<SaveCardModel> cardList;

    public static SaveAwardItemModel Create()
    {
        return new SaveAwardItemModel()
        {
            cardList = new List<SaveCardModel>(),
        };
    }

    public static SaveAwardItemModel Create(string str)
    {
        var modle = new SaveAwardItemModel ();
        modle.cardList = new List<SaveCardModel> ();

        string[] strArr = str.Split ('|');
        // Numbers are parsed as floats and truncated to int.
        modle.index = (int)float.Parse (strArr [0]);
        modle.itemType = (eAwardItemType)(int)float.Parse (strArr [1]);
        modle.value = (int)float.Parse (strArr [2]);
        // Fields from the fourth one on are card ids; a string with only three fields gives an
        // empty cardList.
        for (int i = 3; i < strArr.Length; i++) 
        {
            SaveCardModel tempModel = SaveCardModel.Create (strArr [i]);
            modle.AddCard (tempModel);
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        str += this.index;
        str += '|';
        str += (int)this.itemType;
        str += '|';
        str += this.value;
        for (int i = 0; i < this.cardList.Count; i++) 
        {
            str += '|';
            str += this.cardList [i].ToStringData ();
        }
        return str;
    }

    public void AddCard(SaveCardModel model)
    {
        this.cardList.Add (model);
    }
}
