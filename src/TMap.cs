/*
 * Registers map 1 with an eighteen-entry semicolon-separated room list in TableData.TMapData.
 */
using UnityEngine;

public class TMap {

	//房间ID
		public int id;

	//房间编号
		public string roomList;

	public static void Init()
	{

		TMap T1 = new TMap ();

		//房间ID
		T1.id = 1;

		//房间编号
		T1.roomList = "1;4;6;1;2;5;7;4;1;4;6;1;2;3;4;1;1;4";
		

		TableData.TMapData.Add(T1.id,T1);
	}
}
