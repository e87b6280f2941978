/// <summary>
/// Registers thirteen short player-facing messages in TableData.TTipsData under ids 1 through 13,
/// each built and added in turn; most are refusals such as lacking energy, cards, armor, crystals
/// or health, a full hand, an unplayable card and a per-turn shuffle limit.
/// </summary>
public class TTips {

	//唯一ID
	public int id;
	//文本
	public string words;

	public static void Init()
	{
		TTips T1 = new TTips ();

		//唯一ID
		T1.id = 1;
		//文本
		T1.words = "没有足够的能量";

		// Each tip is keyed by its id field, which here matches the variable number, so callers
		// fetch text by the numbers 1 to 13.
		TableData.TTipsData.Add (T1.id, T1);

		//----------
		
		TTips T2 = new TTips ();
		
		//唯一ID
		T2.id = 2;
		//文本
		T2.words = "手牌中没有防护牌";
		
		TableData.TTipsData.Add (T2.id, T2);
		
		//----------
		
		TTips T3 = new TTips ();
		
		//唯一ID
		T3.id = 3;
		//文本
		T3.words = "手牌中有防御牌";
		
		TableData.TTipsData.Add (T3.id, T3);
		
		//----------
		
		TTips T4 = new TTips ();
		
		//唯一ID
		T4.id = 4;
		//文本
		T4.words = "手牌中没有攻击牌";
		
		TableData.TTipsData.Add (T4.id, T4);
		
		//----------
		
		TTips T5 = new TTips ();
		
		//唯一ID
		T5.id = 5;
		//文本
		T5.words = "当前无法行动";
		
		TableData.TTipsData.Add (T5.id, T5);
		
		//----------
		
		TTips T6 = new TTips ();
		
		//唯一ID
		T6.id = 6;
		//文本
		T6.words = "没有护甲";
		
		TableData.TTipsData.Add (T6.id, T6);

		//----------
		
		TTips T7 = new TTips ();
		
		//唯一ID
		T7.id = 7;
		//文本
		T7.words = "手牌中没有其余手牌";
		
		TableData.TTipsData.Add (T7.id, T7);

		//----------
		
		TTips T8 = new TTips ();
		
		//唯一ID
		T8.id = 8;
		//文本
		T8.words = "晶石不足";
		
		TableData.TTipsData.Add (T8.id, T8);

		//----------
		
		TTips T9 = new TTips ();
		
		//唯一ID
		T9.id = 9;
		//文本
		T9.words = "这张手牌不能被打出";
		
		TableData.TTipsData.Add (T9.id, T9);

		//----------
		
		TTips T10 = new TTips ();
		
		//唯一ID
		T10.id = 10;
		//文本
		T10.words = "无法打出卡牌";
		
		TableData.TTipsData.Add (T10.id, T10);

		//----------
		
		TTips T11 = new TTips ();
		
		//唯一ID
		T11.id = 11;
		//文本
		T11.words = "生命不足";
		
		TableData.TTipsData.Add (T11.id, T11);

		//----------
		
		TTips T12 = new TTips ();
		
		//唯一ID
		T12.id = 12;
		//文本
		T12.words = "手牌达到上限了";
		
		// Tip 12 reports that the hand has reached its limit.
		TableData.TTipsData.Add (T12.id, T12);

		//----------
		
		TTips T13 = new TTips ();
		
		//唯一ID
		T13.id = 13;
		//文本
		T13.words = "本回合不能再洗牌了";
		
		// Tip 13 says no more shuffling this turn, the only tip tied to a turn limit.
		TableData.TTipsData.Add (T13.id, T13);
	}
}
