/*
 * Fills TableData.TRoomData with eleven room kinds, ids 11 through 21, each holding a display
 * name, a bracketed function label and a description. Init builds each row and adds it keyed by
 * its id field, so lookups use those ids rather than the local variable names, which do not match
 * them.
 */
using UnityEngine;

public class TRoom{

	//唯一ID
	public int id;
	//名字
	public string name;
	//房间功能
	public string function;
	//房间描述
	public string describe;

	public static void Init()
	{
		
		TRoom T1 = new TRoom ();
		
		//唯一ID
		T1.id = 11;
		//名字
		T1.name = "怪物";
		//房间功能
		T1.function = "（战斗）";
		//房间描述
		T1.describe = "怪物盘踞在这里，想要通过看起来并不容易。";
		
		
		TableData.TRoomData.Add(T1.id,T1);
		
		//---------
		
		TRoom T2 = new TRoom ();
		
		//唯一ID
		T2.id = 12;
		//名字
		T2.name = "精英";
		//房间功能
		T2.function = "（战斗）";
		//房间描述
		T2.describe = "强大的怪物盘踞于此，似乎是在守护一些宝物。";
		
		
		TableData.TRoomData.Add(T2.id,T2);

		//---------
		
		TRoom T31 = new TRoom ();
		
		//唯一ID
		T31.id = 13;
		//名字
		T31.name = "未知";
		//房间功能
		T31.function = "（探索）";
		//房间描述
		T31.describe = "浓密的雾气遮挡了视线，不知道里面藏着什么。";
		
		
		// Variable T31 holds id 13; only T31.id reaches the table, so the variable name has no
		// effect on lookup.
		TableData.TRoomData.Add(T31.id,T31);
		
		//---------
		
		TRoom T41 = new TRoom ();
		
		//唯一ID
		T41.id = 14;
		//名字
		T41.name = "卡牌大师";
		//房间功能
		T41.function = "（移除卡牌）";
		//房间描述
		T41.describe = "这项神奇的服务并不收费，不后悔就好。";
		
		
		// Ids 14, 15 and 19 all carry the same name; only their function label and id tell them
		// apart.
		TableData.TRoomData.Add(T41.id,T41);
		
		//---------
		
		TRoom T51 = new TRoom ();
		
		//唯一ID
		T51.id = 15;
		//名字
		T51.name = "卡牌大师";
		//房间功能
		T51.function = "（升级卡牌）";
		//房间描述
		T51.describe = "只需要一点点费用，我就可以让你的卡牌变得更强力。";
		
		
		TableData.TRoomData.Add(T51.id,T51);
		
		//---------
		
		TRoom T61 = new TRoom ();
		
		//唯一ID
		T61.id = 16;
		//名字
		T61.name = "神秘商人";
		//房间功能
		T61.function = "（购买卡牌）";
		//房间描述
		T61.describe = "各种卡牌，会有你想要的，快来吧。";
		
		
		// Ids 16 and 17 share a name too, split by buying cards versus buying equipment.
		TableData.TRoomData.Add(T61.id,T61);
		
		//---------
		
		TRoom T71 = new TRoom ();
		
		//唯一ID
		T71.id = 17;
		//名字
		T71.name = "神秘商人";
		//房间功能
		T71.function = "（购买装备）";
		//房间描述
		T71.describe = "我这里每一件都是宝贝，不要错过了。";
		
		
		TableData.TRoomData.Add(T71.id,T71);
		
		//---------
		
		TRoom T81 = new TRoom ();
		
		//唯一ID
		T81.id = 18;
		//名字
		T81.name = "营地";
		//房间功能
		T81.function = "（恢复）";
		//房间描述
		T81.describe = "篝火，烤肉，也许该休息下了。";
		
		
		TableData.TRoomData.Add(T81.id,T81);
		
		//---------
		
		TRoom T91 = new TRoom ();
		
		//唯一ID
		T91.id = 19;
		//名字
		T91.name = "卡牌大师";
		//房间功能
		T91.function = "（复制卡牌）";
		//房间描述
		T91.describe = "虽然是伪造的，但用起来跟真的一样，相信我。";
		
		
		TableData.TRoomData.Add(T91.id,T91);
		
		//---------
		
		TRoom T101 = new TRoom ();
		
		//唯一ID
		T101.id = 20;
		//名字
		T101.name = "宝箱";
		//房间功能
		T101.function = "（拾取）";
		//房间描述
		T101.describe = "一个宝箱孤独的放在房间中间。";
		
		
		TableData.TRoomData.Add(T101.id,T101);
		
		//---------
		
		TRoom T111 = new TRoom ();
		
		//唯一ID
		T111.id = 21;
		//名字
		T111.name = "首领";
		//房间功能
		T111.function = "（战斗）";
		//房间描述
		T111.describe = "已经是尽头了，看来一场恶战在所难免。";
		
		
		// Ids 11, 12 and 21 share the battle function label and differ only in name and
		// description.
		TableData.TRoomData.Add(T111.id,T111);
	}
}
