using System.Collections.Generic;

public class ObjListModel : BaseModel
{
    public List<ShopObjModel> objList;

    public static ObjListModel Create()
    {
        return new ObjListModel()
        {
            objList = new List<ShopObjModel>(),
        };
    }
}
