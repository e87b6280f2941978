/*
 * Shows one equipment choice card. Callers create it from the prefab and set lockState before
 * UpdateInfo, because UpdateInfo reads it to decide between hidden and real content. UpdateInfo
 * fills the icon, type badge, name and description from TableData.TEquipData and clears the
 * selection. IsShowDes shows or hides the keyword panels. Click plays a sound and sends click_Cell
 * with the cell's index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class ChooseEquipCell : MonoBehaviour {
  public Image choose_img;
  public Image icon_img;
  public Image type_img;
  public Text name_text;
  public Text des_text;
  public CanvasGroup group;
  public Button click_bt;
  [HideInInspector]
  public eCardLockState lockState = eCardLockState.open;
  public TEquip tableData;
  public int index;
  public Image[] infoBoardArray;
  public Text[] infoTextArray;
  bool isShowInfo;
  bool isSelect;

  //初始化
  public static ChooseEquipCell Create() {
    GameObject obj = Instantiate(Resources.Load("ui/cell/ChooseEquipCell")) as GameObject;
    obj.transform.localScale = Vector3.one;
    return obj.GetComponent<ChooseEquipCell>();
  }

  public void SetClick(bool isClick) {
    click_bt.gameObject.SetActive(isClick);
  }

  public void SetLockState(eCardLockState state) {
    lockState = state;
  }

  //更新角色信息
  public void UpdateInfo(int id) {
    tableData = TableData.TEquipData[id];
    if (lockState == eCardLockState.locked) {//未知状态
      icon_img.sprite = Resources.Load("ui/normal/yiwu_suo", typeof(Sprite)) as Sprite;
    }
    else {
      icon_img.sprite = Resources.Load("equip/eq_" + tableData.id, typeof(Sprite)) as Sprite;
    }
    int typeIndex = 0;
    // Hero and Event equipment share badge 1; every other type uses its own type number as the
    // badge.
    if (tableData.type == (int)eEquipType.hero || tableData.type == (int)eEquipType.Event) {
      typeIndex = 1;
    }
    else {
      typeIndex = tableData.type;
    }

    type_img.sprite = Resources.Load("ui/normal/et_" + typeIndex, typeof(Sprite)) as Sprite;

    if (lockState == eCardLockState.locked) {//未知状态
      name_text.text = Tools.GetContent(408);
    }
    else {
      name_text.text = tableData.name;
    }
    //未知的状态下,
    if (lockState == eCardLockState.locked || lockState == eCardLockState.unkonw) {
      des_text.text = "???";
      des_text.alignment = TextAnchor.MiddleCenter;
      des_text.fontSize = 42;
      des_text.color = Color.gray;

    }
    else {
      des_text.text = tableData.effect;
      des_text.color = Color.white;
      des_text.alignment = TextAnchor.UpperLeft;
      des_text.fontSize = 20;
    }
    SetSelect(false);
  }

  public void SetSelect(bool pRet) {
    isSelect = pRet;
    choose_img.gameObject.SetActive(pRet);
  }
  public void IsShowDes(bool isShow) {
    // The isShowInfo flag makes a repeated call with the same value do nothing.
    if (isShow && !isShowInfo) {
      isShowInfo = true;
      // describeList holds ids separated by semicolons and parsed as floats, then truncated; for
      // example "12;0" gives 12 and 0. Entries of 0 or less are skipped and leave their panel as
      // it was. Panel i matches entry i, so the arrays need at least as many slots as entries.
      string[] tempStr = tableData.describeList.Split(';');
      for (int i = 0; i < tempStr.Length; i++) {
        int wordId = (int)float.Parse(tempStr[i]);
        if (wordId > 0) {
          TWord wordInfo = TableData.TWordData[wordId];
          infoBoardArray[i].gameObject.SetActive(true);
          infoTextArray[i].text = wordInfo.name + wordInfo.effect;
          Tools.ImgSetAlpha(infoBoardArray[i], 0f);
          // The board and text start transparent and fade in over 0.2 s after a 0.2 s delay.
          infoBoardArray[i].DOFade(1, 0.2f).SetDelay(0.2f);
          Tools.TextSetAlpha(infoTextArray[i], 0f);
          infoTextArray[i].DOFade(1, 0.2f).SetDelay(0.2f);
        }
      }
    } else if (!isShow && isShowInfo) {
      isShowInfo = false;
      // Hiding turns off every panel, including ones a skipped entry left untouched.
      for (int i = 0; i < infoBoardArray.Length; i++) {
        infoBoardArray[i].gameObject.SetActive(false);
      }
    }
  }

  //点击事件
  public void Click() {
    Game.musicMgr.PlaySound("ui_click");
    Game.msgMgr.SendMsg(MsgEvent.click_Cell, ValueArgs.Create(index));
  }
  // Use this for initialization
  void Start() {
  }

  // Update is called once per frame
  void Update() {

  }
}
