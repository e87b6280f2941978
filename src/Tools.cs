/*
 * Static helpers: in-place list shuffles using UnityEngine.Random, a type-then-quality comparison
 * for sorting CardModel, int/bool conversion, alpha and scale setters, content lookup by id, a
 * rich-text colour wrapper and EventTrigger listener registration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tools
{
	/// <summary>
	/// 乱序
	/// </summary>
	public static List<T> ListRandom<T>(List<T> myList)
	{
		int index = 0;
		T tempT;

		// Each position is swapped with an index drawn anywhere in the list; the same list
		// instance is mutated and returned, and an empty list is returned untouched.
		for (int i = 0; i < myList.Count; i++) {
			//获取随机数
			index = Random.Range(0, myList.Count);
			//与随机得到的数不一样则替换
			if (index != i) {
				tempT = myList[i];
				myList[i] = myList[index];
				myList[index] = tempT;
			}
		}
		return myList;
	}

	/// <summary>
	/// 乱序
	/// </summary>
	/// <param name="minIndex">开始乱序的index（从0开始）</param>
	/// <param name="maxIndex">不包含的index</param>
	public static List<T> ListRandom<T>(List<T> myList, int minIndex, int maxIndex)
	{
		int index = 0;
		T tempT;

		for (int i = minIndex; i < maxIndex; i++) {
			//获取随机数
			index = Random.Range(minIndex, maxIndex);
			//与随机得到的数不一样则替换
			if (index != i) {
				tempT = myList[i];
				myList[i] = myList[index];
				myList[index] = tempT;
			}
		}
		return myList;
	}

	/// <summary>
	/// 排序比较
	/// </summary>
	/// <returns>
	/// 小于0 是x,y
	/// 大于0 是y,x
	/// 等于0 不变
	/// </returns>
	public static int CompareCardModel(CardModel x, CardModel y)
	{
		// Sorts ascending by type, then by quality. Example: types 2 and 1 return 1, so x goes
		// after y; equal type and quality return 0.
		if (x.tableData.type > y.tableData.type)
			return 1;

		if (x.tableData.type == y.tableData.type) {

			if (x.tableData.quality > y.tableData.quality)
				return 1;
			if (x.tableData.quality == y.tableData.quality)
				return 0;
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// int 转 bool
	/// </summary>
	public static bool IntToBool(int num)
	{
		if (num == 0)
			return false;

		return true;
	}

	/// <summary>
	/// bool 转 int
	/// </summary>
	public static int BoolToInt(bool pRet)
	{
		if (pRet)
			return 1;
		return 0;
	}

	/// <summary>
	/// 图片alpha值改变
	/// </summary>
	public static void ImgSetAlpha(Image img, float alpha)
	{
		// Also forces RGB to white, discarding any tint the image had.
		img.color = new Color(1, 1, 1, alpha);
	}
	/// <summary>
	/// 文本alpha值改变
	/// </summary>
	public static void TextSetAlpha(Text text, float alpha)
	{
		text.color = new Color(1, 1, 1, alpha);
	}

	/// <summary>
	/// 改变2dsprite的alpha值
	/// </summary>
	public static void SpriteSetAlpha(SpriteRenderer sp, float alpha)
	{
		sp.color = new Color(1, 1, 1, alpha);
	}

	/// <summary>
	/// 改变GameObj缩放
	/// </summary>
	public static void ObjSetScale(GameObject obj, float scale)
	{
		// Uniform X/Y scale; Z is always reset to 1.
		obj.transform.localScale = new Vector3(scale, scale, 1);
	}

	public static void ObjSetScaleY(GameObject obj, float scale)
	{
		obj.transform.localScale = new Vector3(obj.transform.localScale.x, scale, obj.transform.localScale.z);
	}
	/// <summary>
	/// 通过content表的id获得对应的content
	/// </summary>
	public static string GetContent(int id)
	{
		return TableData.TContentData[id].content;
	}

	public static string SetColor(string str, string color)
	{
		// Produces a Unity rich-text tag, e.g. ("Hi", "#ff0000") gives <color=#ff0000>Hi</color>;
		// the receiving text must have rich text enabled.
		return "<color=" + color + ">" + str + "</color>";
	}

	/// <summary>
	/// 添加trigger事件
	/// </summary>
	public static void AddTriggersListener(GameObject obj, EventTriggerType eventID, UnityEngine.Events.UnityAction<BaseEventData> action)
	{
		// Reuses an existing EventTrigger so earlier entries are kept.
		EventTrigger eventTrigger = obj.GetComponent<EventTrigger>();
		if (eventTrigger == null) {
			eventTrigger = obj.AddComponent<EventTrigger>();
		}

		// An empty triggers list is replaced with a fresh one; a non-empty list is appended to.
		if (eventTrigger.triggers.Count == 0) {
			eventTrigger.triggers = new List<EventTrigger.Entry>();
		}

		UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>(action);

		EventTrigger.Entry entry = new EventTrigger.Entry();

		entry.eventID = eventID;
		entry.callback.AddListener(callback);
		// Every call adds a new entry, so registering the same action twice makes it fire twice
		// per event.
		eventTrigger.triggers.Add(entry);
	}
}
