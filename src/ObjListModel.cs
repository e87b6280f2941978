/// <summary>
/// 宝箱、营地场景的物品列表（场景只声明了这个字段）
/// </summary>
public class ObjListModel : BaseModel
{
}
