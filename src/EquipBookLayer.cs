/*
 * Displays a scrollable catalogue of every equipment in TableData.TEquipData, split into four tabs
 * by equipment type. ChangePage resets the scroll, marks the active tab button, rebuilds
 * equipIdList for the tab, sizes the content rect to the row count and restarts loading. Cells are
 * filled lazily: LoadCard places up to 15 more per call in a five-column grid, and Update keeps
 * calling it every frame until the whole list is placed. ReSetShow hides cells whose world y lies
 * outside a fixed band. Clicking a cell opens EquipInfoLayer in book mode for that equipment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class EquipBookLayer : BaseLayer {

    /// <summary>
    /// Cell pool reused across tabs. Entry i shows equipIdList[i] once loaded, and the pool only
    /// grows.
    /// </summary>
    private List<ChooseEquipCell> equipList = new List<ChooseEquipCell>();

    public GameObject content;
    public GameObject board_img;
    public List<Button> buttonList;
    private int pageIndex;

    /// <summary>
    /// Number of cells already filled for the current tab; ChangePage resets it to 0 and LoadCard
    /// advances it.
    /// </summary>
    private int LoadCount;

    /// <summary>
    /// Equipment ids of the current tab in dictionary enumeration order. The cell index sent with
    /// click_Cell indexes into this list.
    /// </summary>
    private List<int> equipIdList = new List<int>();

    /// <summary>
    /// Showing and hiding toggle the object directly, with no animation.
    /// </summary>
    public override void ShowAni()
    {
        gameObject.SetActive(true);
    }

    public override void HideAni(bool isAni = true)
    {
        gameObject.SetActive(false);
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
        // The click's value is the cell index assigned in LoadCard. It is used both as the model
        // index and to look up the equipment id.
        EquipInfoModel model = EquipInfoModel.Create(args.value, equipIdList[args.value]);
        model.type = eEquipInfoType.bookEquip;
        Game.layerRoot.OpenLayer(eLayerTag.EquipInfoLayer, model);
    }

    public override void OnButtonClick(string tag)
    {
        base.OnButtonClick(tag);
        switch (tag)
        {
            case "close":
                Hide(true);
                break;

            // The four tab tags set pageIndex 0 to 3, which must match the order of buttonList for
            // the active tab to be highlighted.
            case "putong":
                pageIndex = 0;
                ChangePage();
                break;
            case "xiyou":
                pageIndex = 1;
                ChangePage();
                break;
            case "shouling":
                pageIndex = 2;
                ChangePage();
                break;
            case "teshu":
                pageIndex = 3;
                ChangePage();
                break;
        }
    }

    public override void UpdateData(BaseModel theModel = null)
    {
        pageIndex = 0;
        ChangePage();
    }

    /// <summary>
    /// 页码切换
    /// </summary>
    public void ChangePage()
    {
        // Resetting the content position scrolls back to the top for the new tab.
        content.gameObject.GetComponent<Image>().rectTransform.anchoredPosition = Vector3.zero;

        for (var i = 0; i < buttonList.Count; i++)
        {
            // The current tab's button is disabled and its child "Image" is shown; the other
            // buttons stay clickable with that child hidden.
            if (i == pageIndex)
            {
                buttonList[i].interactable = false;
                buttonList[i].gameObject.transform.FindChild("Image").gameObject.SetActive(true);
            }
            else
            {
                buttonList[i].interactable = true;
                buttonList[i].gameObject.transform.FindChild("Image").gameObject.SetActive(false);
            }
        }

        equipIdList.Clear();
        switch (pageIndex)
        {
            case 0:
                foreach (KeyValuePair<int, TEquip> keyValue in TableData.TEquipData)
                {
                    if (keyValue.Value.type == (int)eEquipType.normal)
                    {
                        equipIdList.Add(keyValue.Key);
                    }
                }
                break;
            case 1:
                foreach (KeyValuePair<int, TEquip> keyValue in TableData.TEquipData)
                {
                    if (keyValue.Value.type == (int)eEquipType.rare)
                    {
                        equipIdList.Add(keyValue.Key);
                    }
                }
                break;
            case 2:
               foreach (KeyValuePair<int, TEquip> keyValue in TableData.TEquipData)
                {
                    if (keyValue.Value.type == (int)eEquipType.boss)
                    {
                        equipIdList.Add(keyValue.Key);
                    }
                }
                break;
            case 3:
                // The fourth tab merges two types, hero and Event, into one list.
                foreach (KeyValuePair<int, TEquip> keyValue in TableData.TEquipData)
                {
                    if (keyValue.Value.type == (int)eEquipType.hero || keyValue.Value.type == (int)eEquipType.Event)
                    {
                        equipIdList.Add(keyValue.Key);
                    }
                }
                break;

        }

        int num = equipIdList.Count;
        // Integer math gives ceil(num/5) rows: for 12 ids, (12-1)/5+1 = 3 rows and a height of
        // 100+400*3 = 1300. With 0 ids the expression still gives 1 row.
        int y_count = (num - 1) / 5 + 1;
       

        int sizeY = (100 + 400 * y_count);
        Vector2 vec = content.GetComponent<GridLayoutGroup>().cellSize;
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(vec.x, sizeY);

        // When the pool holds more cells than the new tab needs, every pooled cell is made
        // transparent first. Cells that get reloaded become visible again through ReSetShow.
        for (var i = 0; i < equipList.Count; i++)
        {
            if (equipList.Count > num)
            {
                equipList[i].group.alpha = 0;
            }
        }

        LoadCount = 0;
        LoadCard();
        ReSetShow(true);
    }
    /// <summary>
    /// 位移后重置显示的内容
    /// </summary>
    private void ReSetShow(bool isFirst = false)
    {
        // Only the LoadCount cells already filled are touched. On the first pass all of them
        // become visible; afterwards a cell is visible only while its world y stays between -7 and
        // 6.
        for (var i = 0; i < LoadCount; i++)
        {
            if (isFirst)
            {
                equipList[i].group.alpha = 1;
            }
            else
            {
                if (equipList[i].transform.position.y > 6 || equipList[i].transform.position.y < -7)
                {
                    equipList[i].group.alpha = 0;
                }
                else {
                    equipList[i].group.alpha = 1;
                }
            }
        }


    }
    /// <summary>
    /// 加载卡组内卡
    /// </summary>
    private void LoadCard()
    {
        // Fills at most 15 cells per call, starting at LoadCount. With 40 ids, the calls cover
        // 0-14, 15-29 and 30-39, after which the guard makes further calls do nothing.
        int begin = LoadCount;
        int end = begin + 15;
        if (end > equipIdList.Count) end = equipIdList.Count;
        if (LoadCount < equipIdList.Count)
        {
            for (var i = begin; i < end; i++)
            {
                // Five columns 305 units apart start at x = -610, and rows 400 units apart start
                // at y = 200. Index 7 lands at column 2, row 1, so at (0, -200).
                int x_index = i % 5;
                int y_index = i / 5;

                ChooseEquipCell equip = null;
                // A new cell is created only past the pool's current size; existing cells are
                // reused.
                if (equipList.Count <= i)
                {
                    equip = ChooseEquipCell.Create();
                    equip.gameObject.transform.SetParent(board_img.transform);
                    Tools.ObjSetScale(equip.gameObject, 1.1f);
                    equipList.Add(equip);
                }
                

                // The lock state is set before UpdateInfo refreshes the cell content.
                equipList[i].SetLockState(Game.lockEquipModel.GetEquipState(equipIdList[i]));
                equipList[i].UpdateInfo(equipIdList[i]);
                equipList[i].index = i;
                equipList[i].gameObject.transform.localPosition = new Vector3(-610 + x_index * 305, 200 - 400 * y_index, 0);
                

                LoadCount++;
            }
        }
    }

    /// <summary>
    /// Each frame continues loading and re-evaluates visibility as the content scrolls.
    /// </summary>
    void Update()
    {
        LoadCard();
        ReSetShow(false);
    }
}
