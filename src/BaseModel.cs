/// <summary>
/// 数据模型基类
/// </summary>
public class BaseModel
{
}
