/// <summary>
/// One shop offer: object id, price, bought flag and discount flag, and offers made with the first
/// Create start unbought. The text form is four comma-separated numbers in that order. For example,
/// object 9 at price 50 is written as 9,50 followed by the two flag integers from Tools.BoolToInt.
/// </summary>
public class ShopObjModel : BaseModel
{
    public int objID;

    public int price;

    public bool isBuy;

    public bool isDiscount;

    public static ShopObjModel Create(int objID, int price, bool isDiscount)
    {
        return new ShopObjModel()
        {
            objID = objID,
            price = price,
            isBuy = false,
            isDiscount = isDiscount,
        };
    }

    public static ShopObjModel Create(string str)
    {
        var modle = new ShopObjModel ();

        // Four fields are expected, and each is parsed as a float and truncated to int.
        string[] strArr = str.Split (',');
        if (strArr.Length > 0) 
        {
            modle.objID = (int)float.Parse (strArr [0]);
            modle.price = (int)float.Parse (strArr [1]);
            modle.isBuy = Tools.IntToBool ((int)float.Parse (strArr [2]));
            modle.isDiscount = Tools.IntToBool ((int)float.Parse (strArr [3]));
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        str += this.objID;
        str += ',';
        str += this.price;
        str += ',';
        str += Tools.BoolToInt (this.isBuy);
        str += ',';
        str += Tools.BoolToInt (this.isDiscount);
        return str;
    }
}
