/*
 * Keeps battle units in a list of slots in which index 0 is treated apart from the rest. Every
 * enemy query starts at index 1, while GetActionList and GetEnptyIndex include slot 0. RemoveUnit
 * nulls slots instead of shrinking the list, so indices stay stable and freed slots can be found
 * by GetEnptyIndex and refilled with SetUnit. Queries skip slots that fail the implicit bool test,
 * and "can act" means isSleep is false.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitControl
{
	private List<BattleUnit> unitList = new List<BattleUnit>();

	private List<BattleUnit> tempList = new List<BattleUnit>();

	public UnitControl()
	{
	}

	/// <summary>
	/// 增加单位
	/// </summary>
	public void AddUnit(BattleUnit unit)
	{
		unitList.Add(unit);
	}
	/// <summary>
	/// 删除单位
	/// </summary>
	public void RemoveUnit(BattleUnit unit)
	{
		for (int i = 0; i < unitList.Count; ++i) 
		{
			if (unitList[i] == unit)
			{
				// Every matching slot is cleared, not just the first; the count stays unchanged.
				unitList[i] = null;
			}
		}
	}

	public void SetUnit(int index, BattleUnit unit)
	{
		// Throws for an index outside the list; it replaces a slot and cannot append.
		unitList[index] = unit;
	}

	/// <summary>
	/// 获得所有单位
	/// </summary>
	public List<BattleUnit> GetUnitList()
	{
		// Returns the live list, so callers see null slots and any changes they make affect this
		// object.
		return this.unitList;
	}

	/// <summary>
	/// 获得所有可行动单位
	/// </summary>
	public List<BattleUnit> GetActionList()
	{
		List<BattleUnit> result = new List<BattleUnit>();
		for (int i = 0; i < unitList.Count; ++i)
		{
			if (unitList[i] && !unitList[i].isSleep)
			{
				result.Add(unitList[i]);
			}
		}

		return result;
	}

	/// <summary>
	/// 获得所有敌人
	/// </summary>
	public List<BattleUnit> GetEnemyList()
	{
		List<BattleUnit> result = new List<BattleUnit>();
		for(int i=1;i<unitList.Count;++i)
		{
			if(unitList[i])
			{
				result.Add(unitList[i]);
			}
		}

		return result;
	}

	/// <summary>
	/// 获得所有可以行动的敌人
	/// </summary>
	public List<BattleUnit> GetActionEnemyList()
	{
		List<BattleUnit> result = new List<BattleUnit>();
		for (int i = 1; i < unitList.Count; ++i)
		{
			if (unitList[i] && !unitList[i].isSleep)
			{
				result.Add(unitList[i]);
			}
		}

		return result;
	}

	/// <summary>
	/// 获得所有带有嘲讽的敌人
	/// </summary>
	public List<BattleUnit> GetAllZhaoYaList()
	{
		List<BattleUnit> result = new List<BattleUnit>();
		for (int i = 1; i < unitList.Count; ++i)
		{
			// Requires a ZhaoYa buff as well as being awake; sleeping units with the buff are
			// excluded.
			if (unitList[i] && !unitList[i].isSleep && unitList[i].buffControl.GetBuff(eBuffType.ZhaoYa) != null)
			{
				result.Add(unitList[i]);
			}
		}

		return result;
	}
	
	/// <summary> 获得第一个可以战斗的敌人的index（index从0开始） </summary>
	public int GetFirshActionEnemyIndex()
	{
		for (int i = 1; i < unitList.Count; ++i)
		{
			if (unitList[i] && !unitList[i].isSleep)
			{
				return i;
			}
		}

		// -1 means no awake unit exists beyond slot 0.
		return -1;
	}

	/// <summary>
	/// 获得最后一个战斗单位
	/// </summary>
	public BattleUnit GetLastActionEnemy()
	{
		BattleUnit result = null;

		// Scans the whole list and keeps overwriting, so the highest-index awake enemy wins;
		// returns null if there is none.
		for (int i = 1; i < unitList.Count; ++i)
		{
			if (unitList[i] && !unitList[i].isSleep)
			{
				result = unitList[i];
			}
		}

		return result;
	}

	/// <summary>
	/// 获得指定index的单位
	/// </summary>
	public BattleUnit GetUnit(int index)
	{
		return unitList[index];
	}

	/// <summary>
	/// 获得第一个空位的index（index从0开始）
	/// </summary>
	public int GetEnptyIndex()
	{
		for (int i = 0; i < unitList.Count; ++i)
		{
			if (!unitList[i])
			{
				return i;
			}
		}

		// -1 means every slot is filled; callers must AddUnit instead of SetUnit.
		return -1;
	}

}
