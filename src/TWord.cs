/// <summary>
/// Keyword glossary table: Init makes 13 fixed entries, each with an id, a name and an effect text,
/// and adds them to TableData.TWordData keyed by id. Each effect text starts with a full-width
/// colon, so CellCard can join name and effect into "name: effect". CellCard also colors every
/// keyword name it finds in a card's effect text. Card describeList entries are looked up in this
/// table by id.
/// </summary>
public class TWord {
	public int id;
	public string name;
	public string effect;

	public TWord() {
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so a second call to Init, or two entries with the
	/// same id, throws ArgumentException. TableData.Init calls this once.
	/// </summary>
	public static void Init() {
		TWord TWord_0_Temp;
		TWord_0_Temp = new TWord();
		TWord_0_Temp.id = 1;
		TWord_0_Temp.name = "易伤";
		TWord_0_Temp.effect = "：受到攻击的伤害增加35%。";
		TableData.TWordData.Add(TWord_0_Temp.id, TWord_0_Temp);
		TWord TWord_1_Temp;
		TWord_1_Temp = new TWord();
		TWord_1_Temp.id = 2;
		TWord_1_Temp.name = "碎甲";
		TWord_1_Temp.effect = "：获得的护甲降低35%。";
		TableData.TWordData.Add(TWord_1_Temp.id, TWord_1_Temp);
		TWord TWord_2_Temp;
		TWord_2_Temp = new TWord();
		TWord_2_Temp.id = 3;
		TWord_2_Temp.name = "虚弱";
		TWord_2_Temp.effect = "：攻击造成的伤害降低35%。";
		TableData.TWordData.Add(TWord_2_Temp.id, TWord_2_Temp);
		TWord TWord_3_Temp;
		TWord_3_Temp = new TWord();
		// The ids are not contiguous: 4 is never added. Looking up any id not listed here with the
		// indexer, as CellCard.IsShowDes does, throws KeyNotFoundException.
		TWord_3_Temp.id = 5;
		TWord_3_Temp.name = "消耗";
		TWord_3_Temp.effect = "：战斗结束前将卡牌移出牌组。";
		TableData.TWordData.Add(TWord_3_Temp.id, TWord_3_Temp);
		TWord TWord_4_Temp;
		TWord_4_Temp = new TWord();
		TWord_4_Temp.id = 6;
		TWord_4_Temp.name = "锁定";
		TWord_4_Temp.effect = "：这张牌不能打出。";
		TableData.TWordData.Add(TWord_4_Temp.id, TWord_4_Temp);
		TWord TWord_5_Temp;
		TWord_5_Temp = new TWord();
		TWord_5_Temp.id = 7;
		TWord_5_Temp.name = "虚无";
		TWord_5_Temp.effect = "：行动结束时，自动移除出牌组。";
		TableData.TWordData.Add(TWord_5_Temp.id, TWord_5_Temp);
		TWord TWord_6_Temp;
		TWord_6_Temp = new TWord();
		TWord_6_Temp.id = 8;
		TWord_6_Temp.name = "抑制";
		TWord_6_Temp.effect = "：回合开始时，能量恢复降低。";
		TableData.TWordData.Add(TWord_6_Temp.id, TWord_6_Temp);
		TWord TWord_7_Temp;
		TWord_7_Temp = new TWord();
		TWord_7_Temp.id = 9;
		TWord_7_Temp.name = "力量";
		TWord_7_Temp.effect = "：攻击造成的伤害增加。";
		TableData.TWordData.Add(TWord_7_Temp.id, TWord_7_Temp);
		TWord TWord_8_Temp;
		TWord_8_Temp = new TWord();
		TWord_8_Temp.id = 10;
		TWord_8_Temp.name = "稳定";
		TWord_8_Temp.effect = "：总是会优先抽取到手牌中。";
		TableData.TWordData.Add(TWord_8_Temp.id, TWord_8_Temp);
		TWord TWord_9_Temp;
		TWord_9_Temp = new TWord();
		TWord_9_Temp.id = 11;
		TWord_9_Temp.name = "能量";
		TWord_9_Temp.effect = "：打出卡牌需要消耗对应能量。";
		TableData.TWordData.Add(TWord_9_Temp.id, TWord_9_Temp);
		TWord TWord_10_Temp;
		TWord_10_Temp = new TWord();
		TWord_10_Temp.id = 12;
		TWord_10_Temp.name = "体格";
		TWord_10_Temp.effect = "：防御获得的护甲提升。";
		TableData.TWordData.Add(TWord_10_Temp.id, TWord_10_Temp);
		TWord TWord_11_Temp;
		TWord_11_Temp = new TWord();
		TWord_11_Temp.id = 13;
		TWord_11_Temp.name = "抗性";
		TWord_11_Temp.effect = "：抵消受到的虚弱，易伤，碎甲效果。";
		TableData.TWordData.Add(TWord_11_Temp.id, TWord_11_Temp);
		TWord TWord_12_Temp;
		TWord_12_Temp = new TWord();
		TWord_12_Temp.id = 14;
		TWord_12_Temp.name = "唯一";
		TWord_12_Temp.effect = "：这张牌的效果不能叠加。";
		// Names are plain strings that CellCard replaces in card text, so a name that is part of
		// another name would be colored inside it.
		TableData.TWordData.Add(TWord_12_Temp.id, TWord_12_Temp);
	}
}
