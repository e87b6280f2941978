/*
 * Displays the run's map as node cells joined by lines and scrolls it to the player's current
 * position. UpdateData reads Game.map.mapModel, creating node cells on first use and re-binding
 * them afterwards, and calls DrawLine for each link; DrawLine reuses any existing line with the
 * same endpoints. Clicks arrive as click_map_node messages carrying a node index. ClickMapNode
 * locks the other nodes in that row, saves the map into hero data and enters the chosen room.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class MapLayer : BaseLayer
{

	public GameObject nodeRoot;
	public GameObject lineRoot;

	public GameObject content;

	public CanvasGroup theGroup;
	public Button back_bt;

	public GameObject panalObj;
	public MapModel mapModel;

	public List<CellMapNode> mapNodeList = new List<CellMapNode> ();
	public List<CellMapLine> mapLineList = new List<CellMapLine> ();

	public override void OnButtonClick (string tag)
	{
		base.OnButtonClick (tag);
		switch (tag) {
		case "back":
			Hide (true);
			Game.topUi.ShowLeaveBt();
			break;
		}
	}

	public override void ShowAni ()
	{
		this.gameObject.SetActive (true);
		Image mask_img = this.gameObject.transform.FindChild ("mask").gameObject.GetComponent<Image> ();
		Tools.ImgSetAlpha (mask_img, 0f / 255f);
		mask_img.DOFade (0.8f, 0.5f).SetEase (Ease.OutCubic);

		theGroup.alpha = 0f;
		theGroup.DOFade (1, 0.5f).SetEase (Ease.OutCubic);

		// The button starts at x -1250 and moves +450 relative, ending at -800; HideAni reverses
		// this from -800 to -1250.
		back_bt.transform.localPosition = new Vector3 (-1250f, -400f, 0);
		back_bt.transform.DOLocalMoveX (450, 0.6f).SetRelative ().SetEase (Ease.OutCubic);
	}

	public override void HideAni (bool isAni = true)
	{
		if (!isAni) {
			this.gameObject.SetActive (false);
		}

		Image mask_img = this.gameObject.transform.FindChild ("mask").gameObject.GetComponent<Image> ();
		Tools.ImgSetAlpha (mask_img, 0.8f);
		mask_img.DOFade (0f, 0.4f).SetEase (Ease.OutCubic);

		theGroup.alpha = 1f;
		theGroup.DOFade (0, 0.4f).SetEase (Ease.OutCubic);

		back_bt.transform.localPosition = new Vector3 (-800f, -400f, 0);
		back_bt.transform.DOLocalMoveX (-450, 0.5f).SetRelative ().SetEase (Ease.OutCubic).OnComplete (() => {
			this.gameObject.SetActive (false);
		});
	}

	public override void AddListener ()
	{
		Game.msgMgr.AddListener (MsgEvent.click_map_node, ClickMapNode);
	}

	public override void RemoveListener ()
	{
		Game.msgMgr.RemoveListener (MsgEvent.click_map_node, ClickMapNode);
	}

	public void ClickMapNode (System.EventArgs theArgs)
	{
		ValueArgs valueArgs = (ValueArgs)theArgs;
		// The message value is an index into mapNodeList, so the list order must match the model's
		// node order.
		CellMapNode clickNode = mapNodeList [valueArgs.value];
		for (int i = 0; i < mapNodeList.Count; i++) {
			if (i != valueArgs.value && mapNodeList [i].nodeModel.row == clickNode.nodeModel.row) {
				mapNodeList [i].ChangeState (eMapNodeState.locked);
			}
		}
		Game.heroData.SetMapData (mapModel);
		Game.map.EnterRoom (clickNode.nodeModel);

	}

	public override void UpdateData (BaseModel model = null)
	{
		mapModel = Game.map.mapModel;
		for (int i = 0; i < mapModel.mapNodeList.Count; i++) {

			MapNodeModel nodeModel = mapModel.mapNodeList [i];
			if (mapNodeList.Count <= i) {
				CellMapNode mapNode = CellMapNode.Create ();
				mapNode.SetModel (nodeModel);
				mapNode.gameObject.transform.SetParent (nodeRoot.transform);

				Tools.ObjSetScale (mapNode.gameObject, 0.6f);

				mapNode.gameObject.transform.localPosition = new Vector3 (nodeModel.xPos, nodeModel.yPos, 0);

				mapNodeList.Add (mapNode);
			}else
			{
				mapNodeList [i].SetModel (nodeModel);
			}
			// Nodes on the second-to-last row link to the boss node at column 3 of the last row.
			// Earlier rows check up to three links, j = 0, 1, 2, to columns col-1, col and col+1
			// of the next row.
			if (nodeModel.row == ConfigData.mapRow - 2) {
				if (nodeModel.col >= 2 || nodeModel.col <= 5) {
					MapNodeModel bossModel = Game.map.nodeArray [ConfigData.mapRow - 1, 3];
					DrawLine (nodeModel, bossModel);
				}
			} else if (nodeModel.row < ConfigData.mapRow - 2) {
				for (int j = 0; j < 3; j++) {
					if (nodeModel.CheckLine (j + 1)) {
						MapNodeModel toModel = Game.map.nodeArray [nodeModel.row + 1, nodeModel.col - 1 + j];

						DrawLine (nodeModel, toModel);
					}
				}
			}
		}

		// chooseIndex is used as a node index, not a row. The value -1 falls back to node 0, and
		// that node's row sets the scroll.
		int currRow = Game.heroData.chooseIndex;
		if (currRow == -1) {
			currRow = 0;
		}

		int locationRow = Game.map.mapModel.mapNodeList [currRow].row;


		// Each row shifts the content by 265 units from 3680, e.g. row 2 gives y 3150.
		content.gameObject.GetComponent<Image> ().rectTransform.anchoredPosition = new Vector3 (0, 3680 - locationRow * 265, 0);

	}

	public void DrawLine (MapNodeModel fromModel, MapNodeModel toModel)
	{
		CellMapLine line = null;

		for (int i = 0; i < mapLineList.Count; i++) {

			// Matching both endpoint indices keeps repeated UpdateData calls from stacking
			// duplicate lines.
			if (mapLineList [i].fromModel.index == fromModel.index && mapLineList [i].toModel.index == toModel.index) {
				line = mapLineList [i];
				break;
			}
		}
		if (line == null) {
			float xLen = fromModel.xPos - toModel.xPos;
			float yLen = fromModel.yPos - toModel.yPos;


			float lineLen = Mathf.Sqrt (xLen * xLen + yLen * yLen);
			// Asin of the horizontal share gives the tilt, which is divided by ConfigData.radian
			// and shifted by 90; a vertical link (xLen 0) gives 90.
			float thisDu = Mathf.Asin (xLen / lineLen) / ConfigData.radian + 90;
			line = CellMapLine.Create ();
			line.gameObject.transform.SetParent (lineRoot.transform);

			Tools.ObjSetScale (line.gameObject, 1f);

			// The line is anchored at the from-node, so fromModel.index must be a valid index into
			// mapNodeList.
			line.gameObject.transform.localPosition = mapNodeList [fromModel.index].transform.localPosition;


			line.SetLine (lineLen, thisDu);
			mapLineList.Add (line);
		}
		line.SetNode (fromModel, toModel);


	}
}
