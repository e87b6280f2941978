using UnityEngine;

/// <summary>
/// GM设置（测试用），默认全部关闭
/// </summary>
public class GMcontrol : MonoBehaviour
{
	//开局额外的宝石
	public int beginGem = 0;
	//地图上精英房间数量翻倍
	public bool eliteX2 = false;
	//指定战斗的怪物组，0为随机
	public int enemyGroup = 0;
	//敌人只有1点生命
	public bool enenmHp1 = false;
	//指定事件ID，0为随机
	public int eventID = 0;

	/// <summary>
	/// Registers itself as Game.gmControl so other code can read these switches.
	/// </summary>
	void Awake()
	{
		Game.gmControl = this;
	}
}
