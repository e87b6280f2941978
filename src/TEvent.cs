using UnityEngine;

/// <summary>
/// One row of the event table. It holds up to three options, and each option pairs the text on its
/// button with a parameter string. The option text uses Unity rich-text color tags: gains are
/// always in #31C404FF (green) and losses in #9D1616FF (red).
/// </summary>
public class TEvent{

	//事件ID
		public int id;

	//是否触发:1.开启0.关闭
		public int active;

	//发生区域
		public int section;

	//名字
		public string name;

	//描述
		public string describe;

	//选项1
		public string chose_1;
	//参数列表1
		public string paramList_1;

	//选项2
		public string chose_2;
	//参数列表2
		public string paramList_2;

	//选项3
		public string chose_3;
	//参数列表3
		public string paramList_3;

	/// <summary>
	/// Builds every event row and adds it to TableData.TEventData, keyed by id, so each id here
	/// must be distinct. Every row is set to active = 1, and section is only ever 0 or 2.
	/// </summary>
	public static void Init()
	{

		// A single-effect option stores one number written with a decimal point, such as "6.0". An
		// option with two effects stores two numbers joined by ';'.
		TEvent T101 = new TEvent ();

		//事件ID
		T101.id = 101;

		//是否触发:1.开启0.关闭
		T101.active = 1;

		//发生区域
		T101.section = 0;

		//名字
		T101.name = "发光的水池";

		//描述
		T101.describe = "面前出现了一个发着微光的水池，似乎蕴含着某种神圣的力量。";

		//选项1
		T101.chose_1 = "【饮用】" +"<color=#31C404FF>" + "获得6点生命上限。" + "</color>";
		//参数列表1
		T101.paramList_1 = "6.0";

		//选项2
		T101.chose_2 = "【清洗】" +"<color=#31C404FF>" + "恢复18点生命。" + "</color>";
		//参数列表2
		T101.paramList_2 = "18.0";

		//选项3
		T101.chose_3 = "";
		//参数列表3
		T101.paramList_3 = "";

		// The amounts shown in chose_ text are typed separately from paramList_, so changing one
		// means changing the other to match.
		TableData.TEventData.Add(T101.id,T101);

		//-----------

		TEvent T102 = new TEvent ();

		//事件ID
		T102.id = 102;

		//是否触发:1.开启0.关闭
		T102.active = 1;

		//发生区域
		T102.section = 2;

		//名字
		T102.name = "奇异之果";

		//描述
		T102.describe = "一株不知从何处延伸过来的藤蔓，上面有一颗色彩鲜艳的果实，一股奇特的异香吸引着你。";

		//选项1
		T102.chose_1 = "【离开】";
		//参数列表1
		T102.paramList_1 = "0.0";

		//选项2
		T102.chose_2 = "【食用】"+"<color=#31C404FF>" + "获得20点生命，" + "</color>"+"<color=#9D1616FF>" + "损失5点生命上限。" + "</color>";
		//参数列表2
		T102.paramList_2 = "20;5";

		//选项3
		T102.chose_3 = "";
		//参数列表3
		T102.paramList_3 = "";

		// The ';' values follow the order in which the option text names its effects: "20;5" means
		// 20 life gained, then 5 max life lost.
		TableData.TEventData.Add(T102.id,T102);

		//-----------

		TEvent T103 = new TEvent ();

		//事件ID
		T103.id = 103;

		//是否触发:1.开启0.关闭
		T103.active = 1;

		//发生区域
		T103.section = 0;

		//名字
		T103.name = "牧师";

		//描述
		T103.describe = "一个穿着白色长袍的人走了过来，说道：我是一个牧师，只需要一点点费用，就可以治疗你的伤痛，怎么样？";

		//选项1
		T103.chose_1 = "【离开】";
		//参数列表1
		T103.paramList_1 = "0.0";

		//选项2
		T103.chose_2 = "【治疗】"+"<color=#9D1616FF>" + "失去50晶石，" + "</color>" +"<color=#31C404FF>"  + "获得30生命。" + "</color>";
		//参数列表2
		T103.paramList_2 = "50;30";

		//选项3
		T103.chose_3 = "";
		//参数列表3
		T103.paramList_3 = "";

		// Here the cost comes first: "50;30" means 50 crystals paid, then 30 life gained. The
		// order follows the text, not a fixed gain-then-loss order.
		TableData.TEventData.Add(T103.id,T103);

		//-----------

		TEvent T104 = new TEvent ();

		//事件ID
		T104.id = 104;

		//是否触发:1.开启0.关闭
		T104.active = 1;

		//发生区域
		T104.section = 2;

		//名字
		T104.name = "教授mr.杨";

		//描述
		T104.describe = "你好啊，我是mr.杨，你看起来似乎有些疲惫，没关系，我可以帮你治疗一下。";

		//选项1
		T104.chose_1 = "【离开】";
		//参数列表1
		T104.paramList_1 = "0.0";

		//选项2
		T104.chose_2 = "【电击】"+"<color=#31C404FF>" + "恢复60点生命，" + "</color>" +"<color=#9D1616FF>" + "获得诅咒牌-懊悔。" + "</color>";
		//参数列表2
		T104.paramList_2 = "60;16031";

		//选项3
		T104.chose_3 = "";
		//参数列表3
		T104.paramList_3 = "";

		TableData.TEventData.Add(T104.id,T104);

		//-----------

		TEvent T201 = new TEvent ();

		//事件ID
		T201.id = 201;

		//是否触发:1.开启0.关闭
		T201.active = 1;

		//发生区域
		T201.section = 0;

		//名字
		T201.name = "水晶簇";

		//描述
		T201.describe = "在房间的角落里，有一簇结满了晶石的水晶簇，打算采集一些吗？这可能要费点体力。";

		//选项1
		T201.chose_1 = "【离开】";
		//参数列表1
		T201.paramList_1 = "0.0";

		//选项2
		T201.chose_2 = "【采集】"+"<color=#31C404FF>" + "获得90晶石，" + "</color>" +"<color=#9D1616FF>" + "损失12点生命。" + "</color>";
		//参数列表2
		T201.paramList_2 = "90;12";

		//选项3
		T201.chose_3 = "";
		//参数列表3
		T201.paramList_3 = "";

		TableData.TEventData.Add(T201.id,T201);

		//-----------

		TEvent T202 = new TEvent ();

		//事件ID
		T202.id = 202;

		//是否触发:1.开启0.关闭
		T202.active = 1;

		//发生区域
		T202.section = 0;

		//名字
		T202.name = "残破的铁箱";

		//描述
		T202.describe = "铁箱的破损处发出了幽绿的光芒，这似乎是一些晶石。";

		//选项1
		T202.chose_1 = "【砸碎】"+"<color=#31C404FF>" + "获得80晶石。" + "</color>";
		//参数列表1
		T202.paramList_1 = "80.0";

		//选项2
		T202.chose_2 = "【撬开】"+"<color=#31C404FF>" + "获得240晶石，" + "</color>" +"<color=#9D1616FF>" + "获得 诅咒牌-疲惫。" + "</color>";
		//参数列表2
		T202.paramList_2 = "240;16011";

		//选项3
		T202.chose_3 = "";
		//参数列表3
		T202.paramList_3 = "";

		TableData.TEventData.Add(T202.id,T202);

		//-----------

		TEvent T203 = new TEvent ();

		//事件ID
		T203.id = 203;

		//是否触发:1.开启0.关闭
		T203.active = 1;

		//发生区域
		T203.section = 0;

		//名字
		T203.name = "吸血鬼";

		//描述
		T203.describe = "我需要一些鲜血，你能给我一些吗,我会给予你报酬。";

		//选项1
		T203.chose_1 = "【离开】";
		//参数列表1
		T203.paramList_1 = "0.0";

		//选项2
		T203.chose_2 = "【抽取】"+"<color=#9D1616FF>" + "损失30生命，" + "</color>"+"<color=#31C404FF>" + "获得160晶石。" + "</color>";
		//参数列表2
		T203.paramList_2 = "30;160";

		//选项3
		T203.chose_3 = "【抽取】"+"<color=#9D1616FF>" + "损失10生命，" + "</color>"+"<color=#31C404FF>" + "获得40晶石。" + "</color>";
		//参数列表3
		T203.paramList_3 = "10;40";

		// This row uses the third option. Rows with only two options leave chose_3 and paramList_3
		// as empty strings.
		TableData.TEventData.Add(T203.id,T203);

		//-----------

		TEvent T301 = new TEvent ();

		//事件ID
		T301.id = 301;

		//是否触发:1.开启0.关闭
		T301.active = 1;

		//发生区域
		T301.section = 0;

		//名字
		T301.name = "赌徒";

		//描述
		T301.describe = "来吧，来吧，我这里都是好东西，要试试运气吗？";

		//选项1
		T301.chose_1 = "【离开】";
		//参数列表1
		T301.paramList_1 = "0.0";

		//选项2
		T301.chose_2 = "【押注】"+"<color=#9D1616FF>" + "消耗80晶石 ，" + "</color>"+"<color=#31C404FF>" + "70%概率获得一件遗物。" + "</color>";
		//参数列表2
		T301.paramList_2 = "80;70";

		//选项3
		T301.chose_3 = "【押注】"+"<color=#9D1616FF>" + "消耗20晶石，" + "</color>"+"<color=#31C404FF>" + "30%概率获得一件遗物。" + "</color>";
		//参数列表3
		T301.paramList_3 = "20;30";

		// The second value is the percent chance printed in the text: "80;70" costs 80 crystals
		// for a 70% chance of a relic, and "20;30" costs 20 for a 30% chance.
		TableData.TEventData.Add(T301.id,T301);

		//-----------

		TEvent T302 = new TEvent ();

		//事件ID
		T302.id = 302;

		//是否触发:1.开启0.关闭
		T302.active = 1;

		//发生区域
		T302.section = 0;

		//名字
		T302.name = "幽暗密室";

		//描述
		T302.describe = "在一阵机关运作的声音过后，墙壁上出现了一扇门，里面幽暗而阴冷，不过或许里面有什么宝贝。";

		//选项1
		T302.chose_1 = "【离开】";
		//参数列表1
		T302.paramList_1 = "0.0";

		//选项2
		T302.chose_2 = "【探索】"+"<color=#31C404FF>" + "获得一件遗物，" + "</color>" +"<color=#9D1616FF>" + "随机丢失一张牌。" + "</color>";
		//参数列表2
		T302.paramList_2 = "1;1";

		//选项3
		T302.chose_3 = "";
		//参数列表3
		T302.paramList_3 = "";

		TableData.TEventData.Add(T302.id,T302);

		//-----------

		TEvent T303 = new TEvent ();

		//事件ID
		T303.id = 303;

		//是否触发:1.开启0.关闭
		T303.active = 1;

		//发生区域
		T303.section = 0;

		//名字
		T303.name = "沸腾泥潭";

		//描述
		T303.describe = "这个泥潭不断的翻滚着，看起来似乎有些危险，不过泥潭的中散发着幽幽的光，似乎是一件宝物。";

		//选项1
		T303.chose_1 = "【离开】";
		//参数列表1
		T303.paramList_1 = "0.0";

		//选项2
		T303.chose_2 = "【打捞】"+"<color=#9D1616FF>" + "损失25点生命，" + "</color>"+"<color=#31C404FF>" + "获得一件遗物。" + "</color>";
		//参数列表2
		T303.paramList_2 = "25;100";

		//选项3
		T303.chose_3 = "";
		//参数列表3
		T303.paramList_3 = "";

		TableData.TEventData.Add(T303.id,T303);

		//-----------

		TEvent T304 = new TEvent ();

		//事件ID
		T304.id = 304;

		//是否触发:1.开启0.关闭
		T304.active = 1;

		//发生区域
		T304.section = 0;

		//名字
		T304.name = "尘封的墓碑";

		//描述
		T304.describe = "这个墓碑静静的躺在地上，上面写着：不可能！我的手段如此高明，怎么可能会被发现！好不甘心，我还会再来的！";

		//选项1
		T304.chose_1 = "【同情】"+"<color=#9D1616FF>" + "扔1个晶石。" + "</color>";
		//参数列表1
		T304.paramList_1 = "1.0";

		//选项2
		T304.chose_2 = "【崇拜】"+"<color=#31C404FF>" + "获得遗物-作弊指南，" + "</color>" +"<color=#9D1616FF>" + "获得诅咒牌-堕落。" + "</color>";
		//参数列表2
		T304.paramList_2 = "501;16021";

		//选项3
		T304.chose_3 = "";
		//参数列表3
		T304.paramList_3 = "";

		TableData.TEventData.Add(T304.id,T304);

		//-----------

		TEvent T305 = new TEvent ();

		//事件ID
		T305.id = 305;

		//是否触发:1.开启0.关闭
		T305.active = 1;

		//发生区域
		T305.section = 2;

		//名字
		T305.name = "寒冰之剑";

		//描述
		T305.describe = "一把破损的剑静静的插在地上，散发着冰冷的气息，周围的空气似乎都凝结了，要拔出来吗？";

		//选项1
		T305.chose_1 = "【离开】";
		//参数列表1
		T305.paramList_1 = "0.0";

		//选项2
		T305.chose_2 = "【拔出】"+"<color=#31C404FF>" + "获得遗物-雪之哀伤，" + "</color>"+"<color=#9D1616FF>" + "损失20点生命上限。" + "</color>";
		//参数列表2
		T305.paramList_2 = "502;20";

		//选项3
		T305.chose_3 = "";
		//参数列表3
		T305.paramList_3 = "";

		// The second value, 20, matches the max life loss printed in chose_2. The next row uses
		// the same 20.
		TableData.TEventData.Add(T305.id,T305);

		//-----------

		TEvent T306 = new TEvent ();

		//事件ID
		T306.id = 306;

		//是否触发:1.开启0.关闭
		T306.active = 1;

		//发生区域
		T306.section = 2;

		//名字
		T306.name = "烈焰之锤";

		//描述
		T306.describe = "面前的石台上有一把双手锤，上面燃烧着火焰，仿佛永远也不会熄灭。";

		//选项1
		T306.chose_1 = "【离开】";
		//参数列表1
		T306.paramList_1 = "0.0";

		//选项2
		T306.chose_2 = "【拾起】"+"<color=#31C404FF>" + "获得遗物-炎之愤怒，" + "</color>"+"<color=#9D1616FF>" + "损失20点生命上限。" + "</color>";
		//参数列表2
		T306.paramList_2 = "503;20";

		//选项3
		T306.chose_3 = "";
		//参数列表3
		T306.paramList_3 = "";

		TableData.TEventData.Add(T306.id,T306);

		//-----------

		TEvent T401 = new TEvent ();

		//事件ID
		T401.id = 401;

		//是否触发:1.开启0.关闭
		T401.active = 1;

		//发生区域
		T401.section = 0;

		//名字
		T401.name = "熔炉";

		//描述
		T401.describe = "这个熔炉的旁边立着一个牌子，写着：投入60晶石，再投入你的卡牌，叮，升级成功！";

		//选项1
		T401.chose_1 = "【离开】";
		//参数列表1
		T401.paramList_1 = "0.0";

		//选项2
		T401.chose_2 = "【淬炼】"+"<color=#9D1616FF>" + "消耗60晶石，" + "</color>"+"<color=#31C404FF>" + "随机升级两张牌。" + "</color>";
		//参数列表2
		T401.paramList_2 = "60;2";

		//选项3
		T401.chose_3 = "";
		//参数列表3
		T401.paramList_3 = "";

		TableData.TEventData.Add(T401.id,T401);

		//-----------

		TEvent T402 = new TEvent ();

		//事件ID
		T402.id = 402;

		//是否触发:1.开启0.关闭
		T402.active = 1;

		//发生区域
		T402.section = 2;

		//名字
		T402.name = "破旧的书";

		//描述
		T402.describe = "一本破旧的书静静的躺在桌子上，上面积满了灰尘，看来很久没有被翻阅过了。";

		//选项1
		T402.chose_1 = "【离开】";
		//参数列表1
		T402.paramList_1 = "0.0";

		//选项2
		T402.chose_2 = "【阅读】"+"<color=#31C404FF>" + "随机获得一张升级的防御牌。" + "</color>";
		//参数列表2
		T402.paramList_2 = "1.0";

		//选项3
		T402.chose_3 = "【阅读】"+"<color=#31C404FF>" + "随机获得一张升级的攻击牌。" + "</color>";
		//参数列表3
		T402.paramList_3 = "1.0";

		TableData.TEventData.Add(T402.id,T402);

		//-----------

		TEvent T403 = new TEvent ();

		//事件ID
		T403.id = 403;

		//是否触发:1.开启0.关闭
		T403.active = 1;

		//发生区域
		T403.section = 0;

		//名字
		T403.name = "奇怪的圆盘";

		//描述
		T403.describe = "房间的中央，有一个奇怪的石质圆盘，中心有一个方形的凹槽，似乎是要放入一张卡牌。";

		//选项1
		T403.chose_1 = "【离开】";
		//参数列表1
		T403.paramList_1 = "0.0";

		//选项2
		T403.chose_2 = "【放入】"+"<color=#31C404FF>" + "转变一张牌。" + "</color>";
		//参数列表2
		T403.paramList_2 = "0.0";

		//选项3
		T403.chose_3 = "";
		//参数列表3
		T403.paramList_3 = "";

		TableData.TEventData.Add(T403.id,T403);

		//-----------

		TEvent T404 = new TEvent ();

		//事件ID
		T404.id = 404;

		//是否触发:1.开启0.关闭
		T404.active = 1;

		//发生区域
		T404.section = 0;

		//名字
		T404.name = "神像";

		//描述
		T404.describe = "一座神像伫立在你的前方，上面环绕着神圣的光辉，你不由自主的走上前去。";

		//选项1
		T404.chose_1 = "【净化】"+"<color=#31C404FF>" + "移除一张牌。" + "</color>";
		//参数列表1
		T404.paramList_1 = "0.0";

		//选项2
		T404.chose_2 = "【祷告】"+"<color=#31C404FF>" + "升级一张牌。" + "</color>";
		//参数列表2
		T404.paramList_2 = "0.0";

		//选项3
		T404.chose_3 = "";
		//参数列表3
		T404.paramList_3 = "";

		// Options where the player acts on a chosen card carry "0.0" as their parameter, the same
		// value the leave options use.
		TableData.TEventData.Add(T404.id,T404);

		//-----------

		TEvent T405 = new TEvent ();

		//事件ID
		T405.id = 405;

		//是否触发:1.开启0.关闭
		T405.active = 1;

		//发生区域
		T405.section = 0;

		//名字
		T405.name = "纯净光束";

		//描述
		T405.describe = "一束明亮的光束从高处照射下来，光线照射的地方异常纯净，似乎连一粒尘埃也没有。";

		//选项1
		T405.chose_1 = "【离开】";
		//参数列表1
		T405.paramList_1 = "0.0";

		//选项2
		T405.chose_2 = "【照射】"+"<color=#31C404FF>" + "移除一张牌。" + "</color>";
		//参数列表2
		T405.paramList_2 = "0.0";

		//选项3
		T405.chose_3 = "";
		//参数列表3
		T405.paramList_3 = "";

		TableData.TEventData.Add(T405.id,T405);

		//-----------

		TEvent T406 = new TEvent ();

		//事件ID
		T406.id = 406;

		//是否触发:1.开启0.关闭
		T406.active = 1;

		//发生区域
		T406.section = 0;

		//名字
		T406.name = "地精魔术师";

		//描述
		T406.describe = "嘿，大个子，对我们魔术师而言，无中生有并不困难，你想试试吗，放心吧，这是“免费”的。";

		//选项1
		T406.chose_1 = "【选择】"+"<color=#31C404FF>" + "复制一张牌。" + "</color>";
		//参数列表1
		T406.paramList_1 = "0.0";

		//选项2
		T406.chose_2 = "【选择】"+"<color=#31C404FF>" + "升级一张牌。" + "</color>";
		//参数列表2
		T406.paramList_2 = "0.0";

		//选项3
		T406.chose_3 = "";
		//参数列表3
		T406.paramList_3 = "";

		TableData.TEventData.Add(T406.id,T406);

		//-----------

		TEvent T501 = new TEvent ();

		//事件ID
		T501.id = 501;

		//是否触发:1.开启0.关闭
		T501.active = 1;

		//发生区域
		T501.section = 0;

		//名字
		T501.name = "滚石";

		//描述
		T501.describe = "背后突然传来一阵巨大的响声，当你回头时，发现一个巨石向你滚来，必须尽快做出选择。";

		//选项1
		T501.chose_1 = "【躲开】"+"<color=#9D1616FF>" + "损失3点生命上限。" + "</color>";
		//参数列表1
		T501.paramList_1 = "3.0";

		//选项2
		T501.chose_2 = "【抵挡】"+"<color=#9D1616FF>" + "损失10点生命。" + "</color>";
		//参数列表2
		T501.paramList_2 = "10.0";

		//选项3
		T501.chose_3 = "";
		//参数列表3
		T501.paramList_3 = "";

		// Neither option here is a free leave. Both options cost something, one in max life
		// ("3.0") and one in life ("10.0").
		TableData.TEventData.Add(T501.id,T501);

		//-----------

		TEvent T502 = new TEvent ();

		//事件ID
		T502.id = 502;

		//是否触发:1.开启0.关闭
		T502.active = 1;

		//发生区域
		T502.section = 0;

		//名字
		T502.name = "神秘祭坛";

		//描述
		T502.describe = "这座祭坛上只摆放着一些水果，和一个盒子。你感觉有些怪异，当你准备上前查看时，几只利箭向你射来，时间只够你选取一个了。";

		//选项1
		T502.chose_1 = "【水果】"+"<color=#31C404FF>" + "恢复15点生命值。" + "</color>";
		//参数列表1
		T502.paramList_1 = "15.0";

		//选项2
		T502.chose_2 = "【盒子】"+"<color=#31C404FF>" + "40%概率获得一件遗物。" + "</color>";
		//参数列表2
		T502.paramList_2 = "40.0";

		//选项3
		T502.chose_3 = "";
		//参数列表3
		T502.paramList_3 = "";

		// "15.0" is the life restored and "40.0" is the percent chance of a relic, matching the
		// numbers in each option's text.
		TableData.TEventData.Add(T502.id,T502);

		//-----------

		TEvent T503 = new TEvent ();

		//事件ID
		T503.id = 503;

		//是否触发:1.开启0.关闭
		T503.active = 1;

		//发生区域
		T503.section = 0;

		//名字
		T503.name = "尖刺陷阱";

		//描述
		T503.describe = "这个房间的地面布满尖刺，看来想通过没有那么容易了。";

		//选项1
		T503.chose_1 = "【绕开】"+"<color=#9D1616FF>" + "丢失" + "</color>";
		//参数列表1
		T503.paramList_1 = "0.0";

		//选项2
		T503.chose_2 = "【穿过】"+"<color=#9D1616FF>" + "丢失" + "</color>";
		//参数列表2
		T503.paramList_2 = "0.0";

		//选项3
		T503.chose_3 = "【破坏】"+"<color=#9D1616FF>" + "丢失" + "</color>";
		//参数列表3
		T503.paramList_3 = "0.0";

		TableData.TEventData.Add(T503.id,T503);
	}
}
