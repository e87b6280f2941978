/*
 * Holds every static game table as an id-keyed dictionary. Init fills them by calling each table
 * class's own Init in a fixed order. Init must run before any lookup, because the UI cells read
 * entries straight through the indexer, such as TCardData[id] and TWordData[id], which throws for
 * missing keys.
 */
using System.Collections.Generic;

public class TableData {
	/// <summary>
	/// The dictionaries are created when the class first loads and start empty. Only the tables'
	/// Init methods fill them.
	/// </summary>
	public static Dictionary<int, TBuff> TBuffData = new Dictionary<int, TBuff>();
	public static Dictionary<int, TCard> TCardData = new Dictionary<int, TCard>();
	public static Dictionary<int, TContent> TContentData = new Dictionary<int, TContent>();
	public static Dictionary<int, TEnemyGroup> TEnemyGroupData = new Dictionary<int, TEnemyGroup>();
	public static Dictionary<int, TEquip> TEquipData = new Dictionary<int, TEquip>();
	public static Dictionary<int, TEvent> TEventData = new Dictionary<int, TEvent>();
	public static Dictionary<int, TGame> TGameData = new Dictionary<int, TGame>();
	public static Dictionary<int, TMap> TMapData = new Dictionary<int, TMap>();
	public static Dictionary<int, TRoom> TRoomData = new Dictionary<int, TRoom>();
	public static Dictionary<int, TTips> TTipsData = new Dictionary<int, TTips>();
	public static Dictionary<int, TUnit> TUnitData = new Dictionary<int, TUnit>();
	public static Dictionary<int, TWord> TWordData = new Dictionary<int, TWord>();

	public TableData() {
	}

	/// <summary>
	/// Running Init a second time throws, because the shown table Init adds entries with
	/// Dictionary.Add.
	/// </summary>
	public static void Init() {
		TBuff.Init();
		TCard.Init();
		TContent.Init();
		TEnemyGroup.Init();
		TEquip.Init();
		TEvent.Init();
		TGame.Init();
		TMap.Init();
		TRoom.Init();
		TTips.Init();
		TUnit.Init();
		// TWord.Init reads no other table, so running it last has no effect on the other tables.
		TWord.Init();
	}
}
