/// <summary>
/// 对象池管理器
/// </summary>
public class PoolMgr
{
}
