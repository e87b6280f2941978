/// <summary>
/// Registers the game's fixed Chinese interface texts as TContent rows, each pairing an integer id
/// with one string, in the shared TableData.TContentData table keyed by that id. Init is the only
/// method, and it repeats one block per string: create a fresh row, set its id and text, then add
/// it under its own id. The ids identify each text, not the order of the blocks. The ids are
/// grouped into ranges by use: menu labels, card and deck screens, enemy intents, confirmation
/// prompts, ascension levels and event lines. Init has to run before anything reads these rows,
/// because until then the table holds none of them.
/// </summary>
public class TContent{
	/// <summary>
	/// This is the key the row is added under. The ids come in blocks (1–45, 51–78, 101, 201–206,
	/// 301–321, 401–416) with gaps inside and between them, so not every integer in a range has a
	/// row.
	/// </summary>
	public int id;
	/// <summary>
	/// The text is stored verbatim. Several entries are fragments rather than sentences: ids 7 and
	/// 8 sit in full-width parentheses, and 409 and 414 end in a colon with nothing after it. Ids
	/// 51, 57, 58 and 61 hold {0}/{1} composite-format slots.
	/// </summary>
	public string content;

	/// <summary>
	/// Each block adds one row, in source order. Nothing checks for an existing key, so a second
	/// call tries to add every id again. What happens then depends on how TableData.TContentData
	/// treats a repeated key.
	/// </summary>
	public static void Init(){

		// Every block creates its own object. If one instance were reused across blocks, every key
		// would point at the same reference and show the last text written to it.
		TContent row0 = new TContent();
		row0.id = 1;
		row0.content = @"移除卡牌";
		// The key is read from the row's own id field. Changing the id assignment in a block
		// therefore moves the text to the new key, and that key must not clash with another
		// block's id.
		TableData.TContentData.Add (row0.id, row0);

		TContent row1 = new TContent();
		row1.id = 2;
		row1.content = @"升级卡牌";
		TableData.TContentData.Add (row1.id, row1);

		TContent row2 = new TContent();
		row2.id = 3;
		row2.content = @"复制卡牌";
		TableData.TContentData.Add (row2.id, row2);

		TContent row3 = new TContent();
		row3.id = 4;
		row3.content = @"确认移除";
		TableData.TContentData.Add (row3.id, row3);

		TContent row4 = new TContent();
		row4.id = 5;
		row4.content = @"确认升级";
		TableData.TContentData.Add (row4.id, row4);

		TContent row5 = new TContent();
		row5.id = 6;
		row5.content = @"确认复制";
		TableData.TContentData.Add (row5.id, row5);

		TContent row6 = new TContent();
		row6.id = 7;
		row6.content = @"（晶石不足）";
		TableData.TContentData.Add (row6.id, row6);

		TContent row7 = new TContent();
		row7.id = 8;
		row7.content = @"（生命不足）";
		TableData.TContentData.Add (row7.id, row7);

		TContent row8 = new TContent();
		row8.id = 9;
		row8.content = @"手牌库 (每场战斗都会出现这些卡牌)";
		TableData.TContentData.Add (row8.id, row8);

		TContent row9 = new TContent();
		row9.id = 10;
		row9.content = @"抽牌组 (每回合从这里抽取卡牌)";
		TableData.TContentData.Add (row9.id, row9);

		TContent row10 = new TContent();
		row10.id = 11;
		row10.content = @"弃牌组 (被弃置的卡牌会进入这里)";
		TableData.TContentData.Add (row10.id, row10);

		TContent row11 = new TContent();
		row11.id = 12;
		row11.content = @"查看卡牌";
		TableData.TContentData.Add (row11.id, row11);

		TContent row12 = new TContent();
		row12.id = 13;
		row12.content = @"购买卡牌";
		TableData.TContentData.Add (row12.id, row12);

		TContent row13 = new TContent();
		row13.id = 14;
		row13.content = @"层";
		TableData.TContentData.Add (row13.id, row13);

		// Ids 15 and 33 carry the same text, as do 16 and 34, and 36 and 408. They are still
		// separate rows, so editing one of the pair leaves the other unchanged.
		TContent row14 = new TContent();
		row14.id = 15;
		row14.content = @"损害";
		TableData.TContentData.Add (row14.id, row14);

		TContent row15 = new TContent();
		row15.id = 16;
		row15.content = @"增益";
		TableData.TContentData.Add (row15.id, row15);

		TContent row16 = new TContent();
		row16.id = 17;
		row16.content = @"转变卡牌";
		TableData.TContentData.Add (row16.id, row16);

		TContent row17 = new TContent();
		row17.id = 18;
		row17.content = @"确认转变";
		TableData.TContentData.Add (row17.id, row17);

		// Ids 19–21 and the late-added 45 are the four card-category labels. Ids 31–39 below are
		// the intent category names, including the combined forms 37–39.
		TContent row18 = new TContent();
		row18.id = 19;
		row18.content = @"攻击牌";
		TableData.TContentData.Add (row18.id, row18);

		TContent row19 = new TContent();
		row19.id = 20;
		row19.content = @"防御牌";
		TableData.TContentData.Add (row19.id, row19);

		TContent row20 = new TContent();
		row20.id = 21;
		row20.content = @"战术牌";
		TableData.TContentData.Add (row20.id, row20);

		TContent row21 = new TContent();
		row21.id = 22;
		row21.content = @"失败了。。。";
		TableData.TContentData.Add (row21.id, row21);

		TContent row22 = new TContent();
		row22.id = 23;
		row22.content = @"老司机请再接再厉！！！";
		TableData.TContentData.Add (row22.id, row22);

		TContent row23 = new TContent();
		row23.id = 24;
		row23.content = @"胜利！！！";
		TableData.TContentData.Add (row23.id, row23);

		TContent row24 = new TContent();
		row24.id = 25;
		row24.content = @"感谢您的试玩！";
		TableData.TContentData.Add (row24.id, row24);

		TContent row25 = new TContent();
		row25.id = 26;
		row25.content = @"晶石";
		TableData.TContentData.Add (row25.id, row25);

		TContent row26 = new TContent();
		row26.id = 27;
		row26.content = @"选择一张卡牌加入牌组";
		TableData.TContentData.Add (row26.id, row26);

		TContent row27 = new TContent();
		row27.id = 28;
		row27.content = @"选择一件宝物";
		TableData.TContentData.Add (row27.id, row27);

		TContent row28 = new TContent();
		row28.id = 29;
		row28.content = @"跳过奖励";
		TableData.TContentData.Add (row28.id, row28);

		TContent row29 = new TContent();
		row29.id = 30;
		row29.content = @"继续";
		TableData.TContentData.Add (row29.id, row29);

		TContent row30 = new TContent();
		row30.id = 31;
		row30.content = @"攻击";
		TableData.TContentData.Add (row30.id, row30);

		TContent row31 = new TContent();
		row31.id = 32;
		row31.content = @"防御";
		TableData.TContentData.Add (row31.id, row31);

		TContent row32 = new TContent();
		row32.id = 33;
		row32.content = @"损害";
		TableData.TContentData.Add (row32.id, row32);

		TContent row33 = new TContent();
		row33.id = 34;
		row33.content = @"增益";
		TableData.TContentData.Add (row33.id, row33);

		TContent row34 = new TContent();
		row34.id = 35;
		row34.content = @"恢复";
		TableData.TContentData.Add (row34.id, row34);

		TContent row35 = new TContent();
		row35.id = 36;
		row35.content = @"未知";
		TableData.TContentData.Add (row35.id, row35);

		TContent row36 = new TContent();
		row36.id = 37;
		row36.content = @"攻击（防御）";
		TableData.TContentData.Add (row36.id, row36);

		TContent row37 = new TContent();
		row37.id = 38;
		row37.content = @"攻击（损害）";
		TableData.TContentData.Add (row37.id, row37);

		TContent row38 = new TContent();
		row38.id = 39;
		row38.content = @"攻击（增益）";
		TableData.TContentData.Add (row38.id, row38);

		TContent row39 = new TContent();
		row39.id = 40;
		row39.content = @"晋升模式";
		TableData.TContentData.Add (row39.id, row39);

		TContent row40 = new TContent();
		row40.id = 41;
		row40.content = @"第一章 前厅";
		TableData.TContentData.Add (row40.id, row40);

		TContent row41 = new TContent();
		row41.id = 42;
		row41.content = @"第二章 庭院";
		TableData.TContentData.Add (row41.id, row41);

		TContent row42 = new TContent();
		row42.id = 43;
		row42.content = @"第三章 教堂";
		TableData.TContentData.Add (row42.id, row42);

		TContent row43 = new TContent();
		row43.id = 44;
		row43.content = @"选择卡牌";
		TableData.TContentData.Add (row43.id, row43);

		// Id 51 opens the enemy-intent texts after the gap following 45. Its {0} slot takes a
		// damage value: formatting it with 12 yields 敌人打算攻击并造成12点伤害。. A caller filling it through
		// string.Format must pass at least one argument.
		TContent row44 = new TContent();
		row44.id = 51;
		row44.content = @"敌人打算攻击并造成{0}点伤害。";
		TableData.TContentData.Add (row44.id, row44);

		TContent row45 = new TContent();
		row45.id = 52;
		row45.content = @"敌人打算防御。";
		TableData.TContentData.Add (row45.id, row45);

		TContent row46 = new TContent();
		row46.id = 53;
		row46.content = @"敌人打算对你施加损害。";
		TableData.TContentData.Add (row46.id, row46);

		TContent row47 = new TContent();
		row47.id = 54;
		row47.content = @"敌人打算获得增益。";
		TableData.TContentData.Add (row47.id, row47);

		TContent row48 = new TContent();
		row48.id = 55;
		row48.content = @"敌人打算进行恢复。";
		TableData.TContentData.Add (row48.id, row48);

		TContent row49 = new TContent();
		row49.id = 56;
		row49.content = @"敌人意图未知，但是不会进行攻击。";
		TableData.TContentData.Add (row49.id, row49);

		// Ids 57 and 58 also take one {0} damage value, then add a second effect (defending, or
		// applying a debuff) in the same sentence.
		TContent row50 = new TContent();
		row50.id = 57;
		row50.content = @"敌人打算攻击并造成{0}点伤害，同时进行防御。";
		TableData.TContentData.Add (row50.id, row50);

		TContent row51 = new TContent();
		row51.id = 58;
		row51.content = @"敌人打算攻击并造成{0}点伤害，同时施加损害。";
		TableData.TContentData.Add (row51.id, row51);

		TContent row52 = new TContent();
		row52.id = 59;
		row52.content = @"敌人打算防御，同时获得增益。";
		TableData.TContentData.Add (row52.id, row52);

		// Id 61 is the only text with two slots: {0} is the damage per hit and {1} the repeat
		// count. Formatting it with 8 and 3 gives 敌人打算攻击并造成8点伤害，重复3次。
		TContent row53 = new TContent();
		row53.id = 61;
		row53.content = @"敌人打算攻击并造成{0}点伤害，重复{1}次。";
		TableData.TContentData.Add (row53.id, row53);

		// Ids 71, 77 and 78 repeat the texts of 51, 57 and 58 without the damage number, each
		// exactly 20 higher. These three contain no format slot and need no argument.
		TContent row54 = new TContent();
		row54.id = 71;
		row54.content = @"敌人打算攻击。";
		TableData.TContentData.Add (row54.id, row54);

		TContent row55 = new TContent();
		row55.id = 77;
		row55.content = @"敌人打算攻击，同时进行防御。";
		TableData.TContentData.Add (row55.id, row55);

		TContent row56 = new TContent();
		row56.id = 78;
		row56.content = @"敌人打算攻击，同时施加损害。";
		TableData.TContentData.Add (row56.id, row56);

		TContent row57 = new TContent();
		row57.id = 101;
		row57.content = @"临时功能";
		TableData.TContentData.Add (row57.id, row57);

		// Ids 201–206 come in label-and-prompt pairs. 201/202 give up the current run, 203/204
		// clear data and 205/206 quit. Each odd id is the menu label, and the even id after it is
		// that label's confirmation question.
		TContent row58 = new TContent();
		row58.id = 201;
		row58.content = @"放弃游戏";
		TableData.TContentData.Add (row58.id, row58);

		TContent row59 = new TContent();
		row59.id = 202;
		row59.content = @"确认要放弃本局游戏吗？确认后不可恢复。";
		TableData.TContentData.Add (row59.id, row59);

		TContent row60 = new TContent();
		row60.id = 203;
		row60.content = @"清除数据";
		TableData.TContentData.Add (row60.id, row60);

		TContent row61 = new TContent();
		row61.id = 204;
		row61.content = @"确认要清除所有数据吗？确认后不可恢复。";
		TableData.TContentData.Add (row61.id, row61);

		TContent row62 = new TContent();
		row62.id = 205;
		row62.content = @"退出游戏";
		TableData.TContentData.Add (row62.id, row62);

		TContent row63 = new TContent();
		row63.id = 206;
		row63.content = @"是否确认退出游戏？";
		TableData.TContentData.Add (row63.id, row63);

		// Ids 301–321 are the ascension level texts, with id = 300 + level: 305 holds 等级5 and 321
		// holds 等级21. The level number is also written inside each string, so renumbering means
		// changing both the id and the text.
		TContent row64 = new TContent();
		row64.id = 301;
		row64.content = @"等级1：更多的精英。";
		TableData.TContentData.Add (row64.id, row64);

		TContent row65 = new TContent();
		row65.id = 302;
		row65.content = @"等级2：普通敌人伤害增加。";
		TableData.TContentData.Add (row65.id, row65);

		TContent row66 = new TContent();
		row66.id = 303;
		row66.content = @"等级3：精英伤害增加。";
		TableData.TContentData.Add (row66.id, row66);

		TContent row67 = new TContent();
		row67.id = 304;
		row67.content = @"等级4：首领伤害增加。";
		TableData.TContentData.Add (row67.id, row67);

		TContent row68 = new TContent();
		row68.id = 305;
		row68.content = @"等级5：开始游戏损失生命。";
		TableData.TContentData.Add (row68.id, row68);

		TContent row69 = new TContent();
		row69.id = 306;
		row69.content = @"等级6：普通敌人生命增加。";
		TableData.TContentData.Add (row69.id, row69);

		TContent row70 = new TContent();
		row70.id = 307;
		row70.content = @"等级7：精英生命增加。";
		TableData.TContentData.Add (row70.id, row70);

		TContent row71 = new TContent();
		row71.id = 308;
		row71.content = @"等级8：首领生命增加。";
		TableData.TContentData.Add (row71.id, row71);

		TContent row72 = new TContent();
		row72.id = 309;
		row72.content = @"等级9：生命上限降低。";
		TableData.TContentData.Add (row72.id, row72);

		TContent row73 = new TContent();
		row73.id = 310;
		row73.content = @"等级10：击败首领恢复生命减少。";
		TableData.TContentData.Add (row73.id, row73);

		// Levels 11–18 (ids 311–318) repeat the effects of levels 2–9 (302–309) in the same order,
		// each nine ids later. For example, 302 and 311 both raise normal-enemy damage, and 309
		// and 318 both lower max life.
		TContent row74 = new TContent();
		row74.id = 311;
		row74.content = @"等级11：普通敌人伤害增加。";
		TableData.TContentData.Add (row74.id, row74);

		TContent row75 = new TContent();
		row75.id = 312;
		row75.content = @"等级12：精英伤害增加。";
		TableData.TContentData.Add (row75.id, row75);

		TContent row76 = new TContent();
		row76.id = 313;
		row76.content = @"等级13：首领伤害增加。";
		TableData.TContentData.Add (row76.id, row76);

		TContent row77 = new TContent();
		row77.id = 314;
		row77.content = @"等级14：开始游戏损失生命。";
		TableData.TContentData.Add (row77.id, row77);

		TContent row78 = new TContent();
		row78.id = 315;
		row78.content = @"等级15：普通敌人生命增加。";
		TableData.TContentData.Add (row78.id, row78);

		TContent row79 = new TContent();
		row79.id = 316;
		row79.content = @"等级16：精英生命增加。";
		TableData.TContentData.Add (row79.id, row79);

		TContent row80 = new TContent();
		row80.id = 317;
		row80.content = @"等级17：首领生命增加。";
		TableData.TContentData.Add (row80.id, row80);

		TContent row81 = new TContent();
		row81.id = 318;
		row81.content = @"等级18：生命上限降低。";
		TableData.TContentData.Add (row81.id, row81);

		TContent row82 = new TContent();
		row82.id = 319;
		row82.content = @"等级19：营地恢复降低。";
		TableData.TContentData.Add (row82.id, row82);

		// Id 321, level 21, is the last entry in the ascension block. No id 322 follows, and the
		// next row starts at 401.
		TContent row83 = new TContent();
		row83.id = 320;
		row83.content = @"等级20：金币获取降低。";
		TableData.TContentData.Add (row83.id, row83);

		TContent row84 = new TContent();
		row84.id = 321;
		row84.content = @"等级21：开始游戏带有诅咒牌。";
		TableData.TContentData.Add (row84.id, row84);

		// Ids 401–416 are standalone event and screen texts. In 402 and 403 the heal amounts, 30%
		// and 20%, are written into the text itself rather than passed in as a format argument.
		TContent row85 = new TContent();
		row85.id = 401;
		row85.content = @"温暖的篝火让你眼皮发沉，休息一下吗？";
		TableData.TContentData.Add (row85.id, row85);

		TContent row86 = new TContent();
		row86.id = 402;
		row86.content = @"（恢复30%生命）";
		TableData.TContentData.Add (row86.id, row86);

		TContent row87 = new TContent();
		row87.id = 403;
		row87.content = @"（恢复20%生命）";
		TableData.TContentData.Add (row87.id, row87);

		TContent row88 = new TContent();
		row88.id = 404;
		row88.content = @"去吧。。无尽的宝藏在等着你。。";
		TableData.TContentData.Add (row88.id, row88);

		TContent row89 = new TContent();
		row89.id = 405;
		row89.content = @"你见到了首领。。给你一些奖励吧。。";
		TableData.TContentData.Add (row89.id, row89);

		TContent row90 = new TContent();
		row90.id = 406;
		row90.content = @"前进";
		TableData.TContentData.Add (row90.id, row90);

		TContent row91 = new TContent();
		row91.id = 407;
		row91.content = @"奖励";
		TableData.TContentData.Add (row91.id, row91);

		TContent row92 = new TContent();
		row92.id = 408;
		row92.content = @"未知";
		TableData.TContentData.Add (row92.id, row92);

		TContent row93 = new TContent();
		row93.id = 409;
		row93.content = @"剩余次数：";
		TableData.TContentData.Add (row93.id, row93);

		TContent row94 = new TContent();
		row94.id = 410;
		row94.content = @"还未拥有过这张卡牌。";
		TableData.TContentData.Add (row94.id, row94);

		TContent row95 = new TContent();
		row95.id = 411;
		row95.content = @"还未拥有过这件遗物。";
		TableData.TContentData.Add (row95.id, row95);

		TContent row96 = new TContent();
		row96.id = 412;
		row96.content = @"购买遗物";
		TableData.TContentData.Add (row96.id, row96);

		TContent row97 = new TContent();
		row97.id = 413;
		row97.content = @"查看遗物";
		TableData.TContentData.Add (row97.id, row97);

		TContent row98 = new TContent();
		row98.id = 414;
		row98.content = @"版本号：";
		TableData.TContentData.Add (row98.id, row98);

		// Ids 415 and 416 are the two ascension-progress messages: one for unlocking the mode, and
		// one for finishing every level.
		TContent row99 = new TContent();
		row99.id = 415;
		row99.content = @"解锁了晋升模式，快去挑战吧！";
		TableData.TContentData.Add (row99.id, row99);

		TContent row100 = new TContent();
		row100.id = 416;
		row100.content = @"完美！完成了所有晋升！";
		TableData.TContentData.Add (row100.id, row100);

		// Id 45 is added last, after 416, though by number it belongs with the card-type labels.
		// Its position in Init changes only the order of insertion, not the key it is stored
		// under.
		TContent row101 = new TContent();
		row101.id = 45;
		row101.content = @"能力牌";
		TableData.TContentData.Add (row101.id, row101);

	}
}
