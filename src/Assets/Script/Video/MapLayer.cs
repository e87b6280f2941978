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

			MapNodeModel mapNodeModelModel = mapModel.mapNodeList [i];
			if (mapNodeList.Count <= i) {
				CellMapNode mapNode = CellMapNode.Create ();
				mapNode.SetModel (mapNodeModelModel);
				mapNode.gameObject.transform.SetParent (nodeRoot.transform);

				Tools.ObjSetScale (mapNode.gameObject, 0.6f);

				mapNode.gameObject.transform.localPosition = new Vector3 (mapNodeModelModel.xPos, mapNodeModelModel.yPos, 0);

				mapNodeList.Add (mapNode);
			}else
			{
				mapNodeList [i].SetModel (mapNodeModelModel);
			}
			if (mapNodeModelModel.row == ConfigData.mapRow - 2) {
				if (mapNodeModelModel.col >= 2 || mapNodeModelModel.col <= 5) {
					MapNodeModel bossModel = Game.map.nodeArray [15, 3];
					DrawLine (mapNodeModelModel, bossModel);
				}
			} else if (mapNodeModelModel.row < ConfigData.mapRow - 2) {
				for (int j = 0; j < 3; j++) {
					if (mapNodeModelModel.CheckLine (j + 1)) {
						MapNodeModel toModel = Game.map.nodeArray [mapNodeModelModel.row + 1, mapNodeModelModel.col - 1 + j];

						DrawLine (mapNodeModelModel, toModel);
					}
				}
			}
		}

		int currRow = Game.heroData.chooseIndex;
		if (currRow == -1) {
			currRow = 0;
		}

		int locationRow = Game.map.mapModel.mapNodeList [currRow].row;


		content.gameObject.GetComponent<Image> ().rectTransform.anchoredPosition = new Vector3 (0, 3680 - locationRow * 265, 0);

	}

	public void DrawLine (MapNodeModel fromModel, MapNodeModel toModel)
	{
		CellMapLine isLine = null;

		for (int i = 0; i < mapLineList.Count; i++) {

			if (mapLineList [i].fromModel.index == fromModel.index && mapLineList [i].toModel.index == toModel.index) {
				isLine = mapLineList [i];
				break;
			}
		}
		if (isLine == null) {
			float xLen = fromModel.xPos - toModel.xPos;
			float yLen = fromModel.yPos - toModel.yPos;


			float lineLen = Mathf.Sqrt (xLen * xLen + yLen * yLen);
			float thisDu = Mathf.Asin (xLen / lineLen) / ConfigData.radian + 90;
			isLine = CellMapLine.Create ();
			isLine.gameObject.transform.SetParent (lineRoot.transform);

			Tools.ObjSetScale (isLine.gameObject, 1f);

			isLine.gameObject.transform.localPosition = mapNodeList [fromModel.index].transform.localPosition;


			isLine.SetLine (lineLen, thisDu);
			mapLineList.Add (isLine);
		}
		isLine.SetNode (fromModel, toModel);


	}
}
