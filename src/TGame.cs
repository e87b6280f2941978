/*
 * Creates the single game-state row, id 1 with enemy group 0, in TableData.TGameData.
 */
using UnityEngine;

public class TGame {

	//唯一ID
	public int id;

	//当前遭遇敌人组
	public int enemyGroup;

	public static void Init()
	{

		TGame T1 = new TGame ();

		//唯一ID
		T1.id = 1;
		//当前遭遇敌人组
		T1.enemyGroup = 0;

		TableData.TGameData.Add(T1.id, T1);
	}
}
