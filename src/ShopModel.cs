/*
 * Holds one shop's state: section, index, a removed flag, and lists of card and equipment offers,
 * all serialized as one ';'-separated string. Create(string) reads the three header numbers, then
 * exactly ConfigData.shopCardNum card offers and ConfigData.shopEquipNum equipment offers, each
 * parsed by ShopObjModel. ToStringData writes them back in the same order.
 */
using System.Collections.Generic;

public class ShopModel : BaseModel
{
    public int section;

    public int index;

    public bool isRemove;

    public List<ShopObjModel> cardObjList;

    public List<ShopObjModel> equipObjList;

    public static ShopModel Create()
    {
        return new ShopModel ()
        {
            cardObjList = new List<ShopObjModel>(),
            equipObjList = new List<ShopObjModel>(),
        };
    }

    public static ShopModel Create(string str)
    {
        var modle = new ShopModel ();
        modle.cardObjList = new List<ShopObjModel> ();
        modle.equipObjList = new List<ShopObjModel> ();

        string[] strArr = str.Split (';');
        modle.section = (int)float.Parse (strArr [0]);
        modle.index = (int)float.Parse (strArr [1]);
        modle.isRemove = Tools.IntToBool ((int)float.Parse (strArr [2]));

        // Card offers occupy fixed positions starting at 3; with 2 cards they are strArr[3] and
        // strArr[4], and the equipment offers start at strArr[5].
        for (int i = 3; i < 3 + ConfigData.shopCardNum; i++)
        {
            ShopObjModel tempModel = ShopObjModel.Create (strArr [i]);
            modle.cardObjList.Add (tempModel);
        }

        for (int i = 3 + ConfigData.shopCardNum; i < 3 + ConfigData.shopCardNum + ConfigData.shopEquipNum; i++)
        {
            ShopObjModel tempModel = ShopObjModel.Create (strArr [i]);
            modle.equipObjList.Add (tempModel);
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
        str += Tools.BoolToInt(this.isRemove);
        str += ';';
        // Each card offer is followed by ';' so the equipment offers continue the same sequence.
        // The list lengths must match the ConfigData counts for Create(string) to read them back.
        for (int i = 0; i < this.cardObjList.Count; i++) {
            str += this.cardObjList [i].ToStringData ();
            str += ';';
        }
        for (int i = 0; i < this.equipObjList.Count; i++) {
            str += this.equipObjList [i].ToStringData ();
            if (i == this.equipObjList.Count - 1) {
                break;
            }
            str += ';';
        }
        return str;
    }

    public void AddCardObj(ShopObjModel model)
    {
        this.cardObjList.Add (model);
    }

    public void AddEquipObj(ShopObjModel model)
    {
        this.equipObjList.Add (model);
    }
}
