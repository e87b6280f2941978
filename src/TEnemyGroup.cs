/// <summary>
/// Registers the game's fixed enemy-group rows into TableData.TEnemyGroupData, keyed by id, in a
/// single Init pass. Each row pairs a battle type with two semicolon-separated strings, enemylist
/// and poslist, which hold one entry per enemy at matching positions, plus a minLv–maxLv band. Init
/// builds each row as a fresh object and adds it under its own id, so it has to run before the
/// table is read, and the ids must stay distinct. Nothing here splits or converts the strings; they
/// are stored exactly as written.
/// </summary>
public class TEnemyGroup{
	/// <summary>
	/// Every row shown follows the same id pattern. The hundreds digit is type minus one (1001 is
	/// type 1, 1101 type 2, 1201 type 3). The thousands digit rises with the level bands: 1xxx
	/// stays within 1–18, 2xxx within 17–36 and 3xxx within 33–52.
	/// </summary>
	public int id;
	//战斗类型(1.普通怪；2.道中精英；3.首领)
	public int type;
	//敌人列表
	public string enemylist;
	//出现位置
	public string poslist;
	/// <summary>
	/// This is the lower end of the group's level band. Bands overlap across types: elite group
	/// 1101 covers 1–16, while the normal groups split that span into 1–8 and 9–16.
	/// </summary>
	public int minLv;
	/// <summary>
	/// This is the upper end of the band. Nothing here checks that minLv &lt;= maxLv, though every
	/// row shown keeps that order.
	/// </summary>
	public int maxLv;

	/// <summary>
	/// Rows are added in source order and nothing checks for an existing key. A second call
	/// therefore re-adds every id, and the result depends on how TableData.TEnemyGroupData treats a
	/// repeated key.
	/// </summary>
	public static void Init(){

		TEnemyGroup row0 = new TEnemyGroup();
		row0.id = 1001;
		row0.type = 1;
		// A single-entry row carries a trailing .0 in both enemylist and poslist, as in 12010.0
		// and 500160.0, while multi-entry strings have none. Whatever reads these fields therefore
		// sees both forms.
		row0.enemylist = @"12010.0";
		row0.poslist = @"500160.0";
		row0.minLv = 1;
		row0.maxLv = 8;
		TableData.TEnemyGroupData.Add (row0.id, row0);

		TEnemyGroup row1 = new TEnemyGroup();
		row1.id = 1002;
		row1.type = 1;
		row1.enemylist = @"12050.0";
		row1.poslist = @"500160.0";
		row1.minLv = 1;
		row1.maxLv = 8;
		TableData.TEnemyGroupData.Add (row1.id, row1);

		TEnemyGroup row2 = new TEnemyGroup();
		row2.id = 1003;
		row2.type = 1;
		// In multi-entry rows, enemies and positions are listed in the same order. Here 14020
		// appears twice, so an enemy id may repeat, and each copy gets its own position entry.
		row2.enemylist = @"14020;14020;14100";
		row2.poslist = @"154143;436174;718147";
		row2.minLv = 1;
		row2.maxLv = 8;
		TableData.TEnemyGroupData.Add (row2.id, row2);

		TEnemyGroup row3 = new TEnemyGroup();
		row3.id = 1004;
		row3.type = 1;
		row3.enemylist = @"14010.0";
		row3.poslist = @"500160.0";
		row3.minLv = 1;
		row3.maxLv = 8;
		TableData.TEnemyGroupData.Add (row3.id, row3);

		TEnemyGroup row4 = new TEnemyGroup();
		row4.id = 1005;
		row4.type = 1;
		row4.enemylist = @"11010;11020;11010";
		row4.poslist = @"154143;436174;718147";
		row4.minLv = 1;
		row4.maxLv = 8;
		TableData.TEnemyGroupData.Add (row4.id, row4);

		TEnemyGroup row5 = new TEnemyGroup();
		row5.id = 1006;
		row5.type = 1;
		row5.enemylist = @"14100;14110";
		row5.poslist = @"210160;550160";
		row5.minLv = 1;
		row5.maxLv = 8;
		TableData.TEnemyGroupData.Add (row5.id, row5);

		TEnemyGroup row6 = new TEnemyGroup();
		row6.id = 1007;
		row6.type = 1;
		row6.enemylist = @"13010;13010";
		row6.poslist = @"210160;550160";
		row6.minLv = 1;
		row6.maxLv = 8;
		TableData.TEnemyGroupData.Add (row6.id, row6);

		TEnemyGroup row7 = new TEnemyGroup();
		row7.id = 1008;
		row7.type = 1;
		row7.enemylist = @"14030.0";
		row7.poslist = @"500160.0";
		row7.minLv = 9;
		row7.maxLv = 16;
		TableData.TEnemyGroupData.Add (row7.id, row7);

		TEnemyGroup row8 = new TEnemyGroup();
		row8.id = 1009;
		row8.type = 1;
		row8.enemylist = @"13070;13020";
		row8.poslist = @"210160;550160";
		row8.minLv = 9;
		row8.maxLv = 16;
		TableData.TEnemyGroupData.Add (row8.id, row8);

		TEnemyGroup row9 = new TEnemyGroup();
		row9.id = 1010;
		row9.type = 1;
		row9.enemylist = @"14020;14020;14120";
		row9.poslist = @"154143;436174;718147";
		row9.minLv = 9;
		row9.maxLv = 16;
		TableData.TEnemyGroupData.Add (row9.id, row9);

		TEnemyGroup row10 = new TEnemyGroup();
		row10.id = 1011;
		row10.type = 1;
		row10.enemylist = @"11030.0";
		row10.poslist = @"500160.0";
		row10.minLv = 9;
		row10.maxLv = 16;
		TableData.TEnemyGroupData.Add (row10.id, row10);

		TEnemyGroup row11 = new TEnemyGroup();
		row11.id = 1012;
		row11.type = 1;
		row11.enemylist = @"12020;12030;12100";
		row11.poslist = @"154143;436174;718147";
		row11.minLv = 9;
		row11.maxLv = 16;
		TableData.TEnemyGroupData.Add (row11.id, row11);

		TEnemyGroup row12 = new TEnemyGroup();
		row12.id = 1013;
		row12.type = 1;
		// This is the only four-entry normal group. Its poslist also has four entries, so
		// enemylist and poslist have the same count, as they do in every row of this table.
		row12.enemylist = @"11040;11040;11040;11040";
		row12.poslist = @"25150;275120;525180;775140";
		row12.minLv = 9;
		row12.maxLv = 16;
		TableData.TEnemyGroupData.Add (row12.id, row12);

		TEnemyGroup row13 = new TEnemyGroup();
		row13.id = 1014;
		row13.type = 1;
		row13.enemylist = @"12060.0";
		row13.poslist = @"500160.0";
		row13.minLv = 9;
		row13.maxLv = 16;
		TableData.TEnemyGroupData.Add (row13.id, row13);

		TEnemyGroup row14 = new TEnemyGroup();
		row14.id = 1015;
		row14.type = 1;
		row14.enemylist = @"14110;14120";
		row14.poslist = @"210160;550160";
		row14.minLv = 9;
		row14.maxLv = 16;
		TableData.TEnemyGroupData.Add (row14.id, row14);

		TEnemyGroup row15 = new TEnemyGroup();
		row15.id = 1101;
		row15.type = 2;
		row15.enemylist = @"12070.0";
		row15.poslist = @"500160.0";
		row15.minLv = 1;
		row15.maxLv = 16;
		TableData.TEnemyGroupData.Add (row15.id, row15);

		TEnemyGroup row16 = new TEnemyGroup();
		row16.id = 1102;
		row16.type = 2;
		row16.enemylist = @"11040;11040;11060";
		row16.poslist = @"154143;436174;718147";
		row16.minLv = 1;
		row16.maxLv = 16;
		TableData.TEnemyGroupData.Add (row16.id, row16);

		TEnemyGroup row17 = new TEnemyGroup();
		row17.id = 1103;
		row17.type = 2;
		row17.enemylist = @"13030;13030;13030";
		row17.poslist = @"154143;436174;718147";
		row17.minLv = 1;
		row17.maxLv = 16;
		TableData.TEnemyGroupData.Add (row17.id, row17);

		TEnemyGroup row18 = new TEnemyGroup();
		row18.id = 1201;
		row18.type = 3;
		// In this boss row the first three enemylist entries are 0 and 11070 comes last. Its
		// fourth position repeats the second (436174), so two entries share a position value.
		row18.enemylist = @"0;0;0;11070";
		row18.poslist = @"154143;436174;718147;436174";
		// This band starts at 16, which normal groups 1008–1015 also reach at their upper end. It
		// then runs into 17–18, where the 2xxx normal groups begin.
		row18.minLv = 16;
		row18.maxLv = 18;
		TableData.TEnemyGroupData.Add (row18.id, row18);

		TEnemyGroup row19 = new TEnemyGroup();
		row19.id = 1202;
		row19.type = 3;
		row19.enemylist = @"11050.0";
		row19.poslist = @"500160.0";
		row19.minLv = 16;
		row19.maxLv = 18;
		TableData.TEnemyGroupData.Add (row19.id, row19);

		TEnemyGroup row20 = new TEnemyGroup();
		row20.id = 2001;
		row20.type = 1;
		row20.enemylist = @"14010;14030";
		row20.poslist = @"210176;550160";
		row20.minLv = 17;
		row20.maxLv = 24;
		TableData.TEnemyGroupData.Add (row20.id, row20);

		TEnemyGroup row21 = new TEnemyGroup();
		row21.id = 2002;
		row21.type = 1;
		row21.enemylist = @"24060.0";
		row21.poslist = @"500160.0";
		row21.minLv = 17;
		row21.maxLv = 24;
		TableData.TEnemyGroupData.Add (row21.id, row21);

		TEnemyGroup row22 = new TEnemyGroup();
		row22.id = 2003;
		row22.type = 1;
		row22.enemylist = @"24020;24030;24020";
		row22.poslist = @"154143;436174;718147";
		row22.minLv = 17;
		row22.maxLv = 24;
		TableData.TEnemyGroupData.Add (row22.id, row22);

		TEnemyGroup row23 = new TEnemyGroup();
		row23.id = 2004;
		row23.type = 1;
		row23.enemylist = @"24010.0";
		row23.poslist = @"500160.0";
		row23.minLv = 17;
		row23.maxLv = 24;
		TableData.TEnemyGroupData.Add (row23.id, row23);

		TEnemyGroup row24 = new TEnemyGroup();
		row24.id = 2005;
		row24.type = 1;
		row24.enemylist = @"21010.0";
		row24.poslist = @"500160.0";
		row24.minLv = 17;
		row24.maxLv = 24;
		TableData.TEnemyGroupData.Add (row24.id, row24);

		TEnemyGroup row25 = new TEnemyGroup();
		row25.id = 2006;
		row25.type = 1;
		row25.enemylist = @"24040.0";
		row25.poslist = @"500160.0";
		row25.minLv = 25;
		row25.maxLv = 32;
		TableData.TEnemyGroupData.Add (row25.id, row25);

		TEnemyGroup row26 = new TEnemyGroup();
		row26.id = 2007;
		row26.type = 1;
		row26.enemylist = @"24050;24050;24050";
		row26.poslist = @"154143;436174;718147";
		row26.minLv = 25;
		row26.maxLv = 32;
		TableData.TEnemyGroupData.Add (row26.id, row26);

		TEnemyGroup row27 = new TEnemyGroup();
		row27.id = 2008;
		row27.type = 1;
		// Enemy ids are not tied to the group's thousands digit. Group 2008 reuses 12010 and
		// 12060, which 1001 and 1014 also use, and boss group 3202 below uses 12090 and 12080.
		row27.enemylist = @"12010;12060";
		row27.poslist = @"210176;550160";
		row27.minLv = 25;
		row27.maxLv = 32;
		TableData.TEnemyGroupData.Add (row27.id, row27);

		TEnemyGroup row28 = new TEnemyGroup();
		row28.id = 2009;
		row28.type = 1;
		row28.enemylist = @"22040.0";
		row28.poslist = @"500160.0";
		row28.minLv = 25;
		row28.maxLv = 32;
		TableData.TEnemyGroupData.Add (row28.id, row28);

		TEnemyGroup row29 = new TEnemyGroup();
		row29.id = 2010;
		row29.type = 1;
		row29.enemylist = @"22020;22030";
		row29.poslist = @"210176;550160";
		row29.minLv = 25;
		row29.maxLv = 32;
		TableData.TEnemyGroupData.Add (row29.id, row29);

		TEnemyGroup row30 = new TEnemyGroup();
		row30.id = 2101;
		row30.type = 2;
		row30.enemylist = @"22010;22010;22010";
		row30.poslist = @"154143;436174;718147";
		row30.minLv = 17;
		row30.maxLv = 32;
		TableData.TEnemyGroupData.Add (row30.id, row30);

		TEnemyGroup row31 = new TEnemyGroup();
		row31.id = 2102;
		row31.type = 2;
		row31.enemylist = @"22050.0";
		row31.poslist = @"500160.0";
		row31.minLv = 17;
		row31.maxLv = 32;
		TableData.TEnemyGroupData.Add (row31.id, row31);

		TEnemyGroup row32 = new TEnemyGroup();
		row32.id = 2103;
		row32.type = 2;
		row32.enemylist = @"25030;25040;22060";
		row32.poslist = @"154143;436174;718147";
		row32.minLv = 17;
		// Group 2103's band ends at 36, not at 32 like the other 2xxx elite groups. It therefore
		// overlaps the boss band 30–36 used by 2201 and 2202.
		row32.maxLv = 36;
		TableData.TEnemyGroupData.Add (row32.id, row32);

		TEnemyGroup row33 = new TEnemyGroup();
		row33.id = 2201;
		row33.type = 3;
		// This boss row has three entries, and the first two enemylist entries are 0. As in 1201
		// and 2202, a boss row can hold 0 entries alongside real enemy ids, each still paired with
		// a position.
		row33.enemylist = @"0;0;22070";
		row33.poslist = @"4140;251140;550140";
		row33.minLv = 30;
		row33.maxLv = 36;
		TableData.TEnemyGroupData.Add (row33.id, row33);

		TEnemyGroup row34 = new TEnemyGroup();
		row34.id = 2202;
		row34.type = 3;
		row34.enemylist = @"0;24260;24270;24240";
		row34.poslist = @"1140;224140;424140;733185";
		row34.minLv = 30;
		row34.maxLv = 36;
		TableData.TEnemyGroupData.Add (row34.id, row34);

		TEnemyGroup row35 = new TEnemyGroup();
		row35.id = 3001;
		row35.type = 1;
		row35.enemylist = @"24070.0";
		row35.poslist = @"500160.0";
		row35.minLv = 33;
		row35.maxLv = 40;
		TableData.TEnemyGroupData.Add (row35.id, row35);

		TEnemyGroup row36 = new TEnemyGroup();
		row36.id = 3002;
		row36.type = 1;
		row36.enemylist = @"24100;24100";
		row36.poslist = @"210160;550160";
		row36.minLv = 33;
		row36.maxLv = 40;
		TableData.TEnemyGroupData.Add (row36.id, row36);

		TEnemyGroup row37 = new TEnemyGroup();
		row37.id = 3003;
		row37.type = 1;
		row37.enemylist = @"24110;24110;24110";
		row37.poslist = @"88143;419174;743147";
		row37.minLv = 33;
		row37.maxLv = 40;
		TableData.TEnemyGroupData.Add (row37.id, row37);

		TEnemyGroup row38 = new TEnemyGroup();
		row38.id = 3004;
		row38.type = 1;
		row38.enemylist = @"24120.0";
		row38.poslist = @"500160.0";
		row38.minLv = 33;
		row38.maxLv = 40;
		TableData.TEnemyGroupData.Add (row38.id, row38);

		TEnemyGroup row39 = new TEnemyGroup();
		row39.id = 3005;
		row39.type = 1;
		row39.enemylist = @"24130.0";
		row39.poslist = @"500160.0";
		row39.minLv = 33;
		row39.maxLv = 40;
		TableData.TEnemyGroupData.Add (row39.id, row39);

		TEnemyGroup row40 = new TEnemyGroup();
		row40.id = 3006;
		row40.type = 1;
		row40.enemylist = @"24140.0";
		row40.poslist = @"500160.0";
		row40.minLv = 41;
		row40.maxLv = 48;
		TableData.TEnemyGroupData.Add (row40.id, row40);

		TEnemyGroup row41 = new TEnemyGroup();
		row41.id = 3007;
		row41.type = 1;
		row41.enemylist = @"24150.0";
		row41.poslist = @"500160.0";
		row41.minLv = 41;
		row41.maxLv = 48;
		TableData.TEnemyGroupData.Add (row41.id, row41);

		TEnemyGroup row42 = new TEnemyGroup();
		row42.id = 3008;
		row42.type = 1;
		row42.enemylist = @"24160.0";
		row42.poslist = @"500160.0";
		row42.minLv = 41;
		row42.maxLv = 48;
		TableData.TEnemyGroupData.Add (row42.id, row42);

		TEnemyGroup row43 = new TEnemyGroup();
		row43.id = 3009;
		row43.type = 1;
		row43.enemylist = @"24080;24090";
		row43.poslist = @"210160;550160";
		row43.minLv = 41;
		row43.maxLv = 48;
		TableData.TEnemyGroupData.Add (row43.id, row43);

		TEnemyGroup row44 = new TEnemyGroup();
		row44.id = 3010;
		row44.type = 1;
		row44.enemylist = @"24180;24180;24170";
		row44.poslist = @"54140;419140;743147";
		row44.minLv = 41;
		row44.maxLv = 48;
		TableData.TEnemyGroupData.Add (row44.id, row44);

		TEnemyGroup row45 = new TEnemyGroup();
		row45.id = 3101;
		row45.type = 2;
		row45.enemylist = @"24200;24210;24190";
		row45.poslist = @"64140;367140;677147";
		row45.minLv = 33;
		row45.maxLv = 48;
		TableData.TEnemyGroupData.Add (row45.id, row45);

		TEnemyGroup row46 = new TEnemyGroup();
		row46.id = 3102;
		row46.type = 2;
		row46.enemylist = @"24220.0";
		row46.poslist = @"500160.0";
		row46.minLv = 33;
		row46.maxLv = 48;
		TableData.TEnemyGroupData.Add (row46.id, row46);

		TEnemyGroup row47 = new TEnemyGroup();
		row47.id = 3201;
		row47.type = 3;
		row47.enemylist = @"24230.0";
		// This single-enemy boss row uses 511240.0 as its position. Every other single-entry row
		// in the table uses 500160.0.
		row47.poslist = @"511240.0";
		row47.minLv = 46;
		row47.maxLv = 52;
		TableData.TEnemyGroupData.Add (row47.id, row47);

		TEnemyGroup row48 = new TEnemyGroup();
		row48.id = 3202;
		row48.type = 3;
		row48.enemylist = @"12090;12080";
		row48.poslist = @"210160;550160";
		// Groups 3201 and 3202 share the 46–52 band, the highest levels in this table. Both are
		// type 3 and overlap the 41–48 normal and 33–48 elite bands at 46–48.
		row48.minLv = 46;
		row48.maxLv = 52;
		TableData.TEnemyGroupData.Add (row48.id, row48);

	}
}
