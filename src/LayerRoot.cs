/*
 * Keeps one instance per layer tag under this object, creating each from a Resources prefab the
 * first time it is opened and reusing it afterwards. Start registers this root in Game.layerRoot
 * so other code can reach it. OpenLayer shows the layer, gives it the next stacking number from
 * layerCount and broadcasts layer_open; CloseLayer lowers the count and broadcasts layer_close.
 * RemoveLayer and CleanLayer destroy instances and drop them from the dictionary, so a later
 * OpenLayer builds a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayerRoot : MonoBehaviour
{
	/// <summary>
	/// Running count of opened layers. OpenLayer adds one when it shows a layer and CloseLayer
	/// subtracts one, e.g. open A (1), open B (2), close B (1), open C (2).
	/// </summary>
	[HideInInspector]
	public
	int layerCount;

	public Canvas theCanvas;
	/// <summary>
	/// Keyed by tag, so at most one instance exists per tag.
	/// </summary>
	public Dictionary<eLayerTag,BaseLayer> layerDict = new Dictionary<eLayerTag, BaseLayer> ();

	void Start ()
	{
		Game.layerRoot = this;
	}

	public virtual void OpenLayer (eLayerTag tag, BaseModel model = null)
	{
		if (!layerDict.ContainsKey(tag)) {
			BaseLayer theLayer = CreateLayerWithTag (tag);
			if (theLayer != null) {
				layerDict.Add (tag, theLayer);
				theLayer.Show (model);
				layerCount++;
				// Show runs before layerNum is set, so during Show the layer still holds its
				// previous number.
				theLayer.layerNum = layerCount;
			}
		} else {
			layerDict [tag].Show (model);
			layerCount++;
			layerDict [tag].layerNum = layerCount;

		}
		Game.msgMgr.SendMsg (MsgEvent.layer_open, ValueArgs.Create ((int)tag));
	}

	public virtual void CloseLayer (eLayerTag tag)
	{
		// The tag must already be in the dictionary, or the indexer throws KeyNotFoundException.
		// This method only updates bookkeeping and does not hide the layer itself.
		layerCount--;
		layerDict [tag].layerNum = 0;
		Game.msgMgr.SendMsg (MsgEvent.layer_close, ValueArgs.Create ((int)tag));
	}

	public virtual void RemoveLayer (eLayerTag tag)
	{
		if (layerDict.ContainsKey (tag)) {
			// Destroys the instance whether or not it is showing.
			Destroy (layerDict [tag].gameObject);
			layerDict.Remove (tag);
		}
	}

	public BaseLayer GetLayer (eLayerTag tag)
	{
		if (layerDict.ContainsKey (tag)) {
			return layerDict [tag];
		} else {
			return null;
		}
	}

	/// <summary>
	/// Counts layers whose isShow is set, independently of layerCount.
	/// </summary>
	public int GetActiveLayerNum ()
	{
		int num = 0;
		foreach (KeyValuePair<eLayerTag, BaseLayer> pair in layerDict) {
			if (pair.Value.isShow) {
				num++;
			}
		}
		return num;
	}

	public void CleanLayer ()
	{
		// Keys are collected first and removed afterwards because removing from a Dictionary while
		// enumerating it throws InvalidOperationException; Unity defers Destroy itself to the end
		// of the frame.
		List<eLayerTag> keyList = new List<eLayerTag> ();
		foreach (KeyValuePair<eLayerTag, BaseLayer> pair in layerDict) {
 
			if (pair.Value.isShow == false) { 
				keyList.Add (pair.Key);
				Destroy (pair.Value.gameObject);
			}
		}
		for (int k = 0; k < keyList.Count; k++) {
			layerDict.Remove (keyList [k]);
		}
	}

	/// <summary>
	/// Maps each tag to the prefab of the same name under Resources/layer and to its matching
	/// component, then fits the new object to this root.
	/// </summary>
	BaseLayer CreateLayerWithTag (eLayerTag tag, bool isTop = false)
	{
		BaseLayer theLayer = null;
		GameObject layerObj = null;
		switch (tag) {              
		case eLayerTag.SetLayer:
			layerObj = Instantiate (Resources.Load ("layer/SetLayer")) as GameObject;
			theLayer = layerObj.GetComponent<SetLayer> ();
			break;
		case eLayerTag.CardListLayer:
			layerObj = Instantiate (Resources.Load ("layer/CardListLayer")) as GameObject;
			theLayer = layerObj.GetComponent<CardListLayer> ();
			break;
		case eLayerTag.EndLayer:
			layerObj = Instantiate (Resources.Load ("layer/EndLayer")) as GameObject;
			theLayer = layerObj.GetComponent<EndLayer> ();
			break;
		case eLayerTag.AwardLayer:
			layerObj = Instantiate (Resources.Load ("layer/AwardLayer")) as GameObject;
			theLayer = layerObj.GetComponent<AwardLayer> ();
			break;	
		case eLayerTag.ShopCardLayer:
			layerObj = Instantiate (Resources.Load ("layer/ShopCardLayer")) as GameObject;
			theLayer = layerObj.GetComponent<ShopCardLayer> ();
			break;		
		case eLayerTag.ShopEquipLayer:
			layerObj = Instantiate (Resources.Load ("layer/ShopEquipLayer")) as GameObject;
			theLayer = layerObj.GetComponent<ShopEquipLayer> ();
			break;	
		case eLayerTag.EventLayer:
			layerObj = Instantiate (Resources.Load ("layer/EventLayer")) as GameObject;
			theLayer = layerObj.GetComponent<EventLayer> ();
			break;
		case eLayerTag.EquipAwardLayer:
			layerObj = Instantiate (Resources.Load ("layer/EquipAwardLayer")) as GameObject;
			theLayer = layerObj.GetComponent<EquipAwardLayer> ();
			break;
		case eLayerTag.RestLayer:
			layerObj = Instantiate (Resources.Load ("layer/RestLayer")) as GameObject;
			theLayer = layerObj.GetComponent<RestLayer> ();
			break;
		case eLayerTag.CardInfoLayer:
			layerObj = Instantiate (Resources.Load ("layer/CardInfoLayer")) as GameObject;
			theLayer = layerObj.GetComponent<CardInfoLayer> ();
			break;
		case eLayerTag.EquipInfoLayer:
			layerObj = Instantiate (Resources.Load ("layer/EquipInfoLayer")) as GameObject;
			theLayer = layerObj.GetComponent<EquipInfoLayer> ();
			break;
		case eLayerTag.GetCardLayer:
			layerObj = Instantiate (Resources.Load ("layer/GetCardLayer")) as GameObject;
			theLayer = layerObj.GetComponent<GetCardLayer> ();
			break;
		case eLayerTag.TeachLayer:
			layerObj = Instantiate (Resources.Load ("layer/TeachLayer")) as GameObject;
			theLayer = layerObj.GetComponent<TeachLayer> ();
			break;
		case eLayerTag.MapLayer:
			layerObj = Instantiate (Resources.Load ("layer/MapLayer")) as GameObject;
			theLayer = layerObj.GetComponent<MapLayer> ();
			break;	
		case eLayerTag.AwardListLayer:
			layerObj = Instantiate (Resources.Load ("layer/AwardListLayer")) as GameObject;
			theLayer = layerObj.GetComponent<AwardListLayer> ();
			break;
		case eLayerTag.CardBookLayer:
			layerObj = Instantiate (Resources.Load ("layer/CardBookLayer")) as GameObject;
			theLayer = layerObj.GetComponent<CardBookLayer> ();
			break;
		case eLayerTag.EquipBookLayer:
			layerObj = Instantiate (Resources.Load ("layer/EquipBookLayer")) as GameObject;
			theLayer = layerObj.GetComponent<EquipBookLayer> ();
			break;
		case eLayerTag.SureLayer:
			layerObj = Instantiate (Resources.Load ("layer/SureLayer")) as GameObject;
			theLayer = layerObj.GetComponent<SureLayer> ();
			break;
		case eLayerTag.DayGiftLayer:
			layerObj = Instantiate (Resources.Load ("layer/DayGiftLayer")) as GameObject;
			theLayer = layerObj.GetComponent<DayGiftLayer> ();
			break;
		case eLayerTag.NoticeLayer:
			layerObj = Instantiate (Resources.Load ("layer/NoticeLayer")) as GameObject;
			theLayer = layerObj.GetComponent<NoticeLayer> ();
			break;
		case eLayerTag.LockUpLayer:
			layerObj = Instantiate (Resources.Load ("layer/LockUpLayer")) as GameObject;
			theLayer = layerObj.GetComponent<LockUpLayer> ();
			break;
		}
		// SetParent keeps the world transform, so position and scale are reset afterwards. Zero
		// offsets make the RectTransform's edges coincide with its anchors.
		layerObj.transform.SetParent (this.gameObject.transform);
		layerObj.transform.position = Vector3.zero;
		layerObj.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		layerObj.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		layerObj.transform.localScale = Vector3.one;


		return theLayer;
	}
}
