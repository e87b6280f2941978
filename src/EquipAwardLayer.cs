/*
 * Shows a row of equipment cards offered as a reward and lets the player pick at most one.
 * UpdateData reuses, creates or destroys ChooseEquipCell objects so the board holds exactly one
 * cell per entry of the model's cardList. It also records each offered equipment in the lock model
 * and saves that model to option data. A click_Cell message toggles selectIndex and highlights
 * only the chosen cell. The "sure" button grants the selected equipment, refreshes the box scene
 * when that scene is running, and broadcasts click_sure with the model's index; both buttons close
 * the layer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class EquipAwardLayer : BaseLayer {

    public GameObject board;

    public ObjListModel boxModel;

    public SaveAwardItemModel itemModel;

    /// <summary>
    /// Index into cellList of the chosen cell, or -1 when nothing is selected; OnButtonClick only
    /// grants equipment when it is not negative.
    /// </summary>
    [HideInInspector]
    public int selectIndex;
    [HideInInspector]
    public List<ChooseEquipCell> cellList = new List<ChooseEquipCell>();

    void Start () {
        
	}

    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_Cell, ClickCell);
    }

    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.click_Cell, ClickCell);
    }

    public void ClickCell(EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        // Clicking the already selected cell clears the selection, so a second click on cell 1
        // sets selectIndex from 1 back to -1.
        if (selectIndex == args.value)
        {
            selectIndex = -1;
        }
        else
        {
            selectIndex = args.value;
        }
        for (var i = 0; i < cellList.Count; i++)
        {
            if (i != selectIndex)
            {
                cellList[i].IsShowDes(false);
                cellList[i].SetSelect(false);
            }
            else
            {
                cellList[i].IsShowDes(true);
                // Moving the chosen cell to the last sibling draws it above its neighbours, so its
                // description is not covered.
                cellList[i].transform.SetAsLastSibling();
                cellList[i].SetSelect(true);
            }
        }
    }

    public override void UpdateData(BaseModel theModel = null)
    {
        itemModel = (SaveAwardItemModel)theModel;

        selectIndex = -1;

        for (var i = 0; i < cellList.Count; i++)
        {
            cellList[i].IsShowDes(false);
            // Surplus cells are destroyed, and the i-- keeps the loop on the same index after
            // RemoveAt shifts the list. With 3 cells and 2 cards, only cell 2 is removed.
            if (i >= itemModel.cardList.Count)
            {
                Destroy(cellList[i].gameObject);
                cellList.RemoveAt(i);
                i--;
            }
        }
        for (var i = 0; i < itemModel.cardList.Count; i++)
        {
            ChooseEquipCell cell = null;
            if (i >= cellList.Count)
            {
                cell = ChooseEquipCell.Create();
                cell.gameObject.transform.SetParent(board.transform);
                Tools.ObjSetScale(cell.gameObject, 1.3f);

                cellList.Add(cell);
            }
            else {
                cell = cellList[i];
            }
            cell.UpdateInfo(itemModel.cardList[i].cardID);
            cell.index = i;
            // Cells are spaced 400 units apart around x = 0. Two cards sit at -200 and 200, while
            // any other count uses (i-1)*400, so three cards sit at -400, 0 and 400.
            if (itemModel.cardList.Count == 2)
            {
                cell.gameObject.transform.localPosition = new Vector3(-200+i*400, 15, 0);
            }
            else {
                cell.gameObject.transform.localPosition = new Vector3((i-1) * 400, 15, 0);
            }

            // Each offered equipment is set to the unkonw lock state, and the whole lock model is
            // serialized into option data after every cell.
            Game.lockEquipModel.SetEquipState(itemModel.cardList[i].cardID, eCardLockState.unkonw);
            Game.optionData.SetLockEquipData(Game.lockEquipModel.ToStringData());
        }
    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "sure":
                if (selectIndex >= 0)
                {
                    Game.player.equipControl.CheckEquip(409, null);
                    // The chosen cell's table id is what gets granted, so selectIndex must still
                    // match the cell order built in UpdateData.
                    Game.player.GetEquip(cellList[selectIndex].tableData.id);
                    if (Game.sceneMgr.nowSceneTag == eSceneTag.box)
                    {
                        Game.heroData.SetBoxData(true);
                        BoxScene scene = (BoxScene)Game.sceneMgr.runningScene;
                        scene.checkState();
                    }
                    // Listeners of click_sure receive the model's own index, not the cell index.
                    Game.msgMgr.SendMsg(MsgEvent.click_sure, ValueArgs.Create(itemModel.index));

                }
                Hide(true);
                break;
            case "pass":
                Hide(true);
                Game.topUi.ShowLeaveBt();
                break;
        }
    }

	void Update () {
	
	}
}
