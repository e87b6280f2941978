/*
 * Stores the current room's battle record as a ';'-separated string: section, index, groupID,
 * roomType as an int, then each award item's own '|' string. The room uses ';' and items use '|',
 * so splitting on ';' keeps each item whole. For example, "1;3;20;2;0|1|50" gives section 1, index
 * 3, groupID 20, roomType 2 and one item.
 */
using System.Collections.Generic;

/// <summary>
/// 当前房间的战斗信息和奖励
/// </summary>
public class SaveBattleModel : BaseModel
{
    public int section;

    public int index;

    public int groupID;

    public eRoomType roomType;

    public List<SaveAwardItemModel> itemList;

    public static SaveBattleModel Create()
    {
        return new SaveBattleModel()
        {
            itemList = new List<SaveAwardItemModel>(),
        };
    }

    public static SaveBattleModel Create(string str)
    {
        var modle = new SaveBattleModel ();
        modle.itemList = new List<SaveAwardItemModel> ();

        string[] strArr = str.Split (';');
        modle.section = (int)float.Parse (strArr [0]);
        modle.index = (int)float.Parse (strArr [1]);
        modle.groupID = (int)float.Parse (strArr [2]);
        modle.roomType = (eRoomType)(int)float.Parse (strArr [3]);
        // Every field from the fifth one on is one award item; four fields give an empty itemList.
        for (int i = 4; i < strArr.Length; i++) 
        {
            SaveAwardItemModel tempModel = SaveAwardItemModel.Create (strArr [i]);
            modle.AddAwardItem (tempModel);
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        str += this.section;
        str += ';';
        str += this.index;
        str += ';';
        str += this.groupID;
        str += ';';
        str += (int)this.roomType;
        for (int i = 0; i < this.itemList.Count; i++) 
        {
            str += ';';
            str += this.itemList [i].ToStringData ();
        }
        return str;
    }

    public void AddAwardItem(SaveAwardItemModel model)
    {
        this.itemList.Add (model);
    }
}
