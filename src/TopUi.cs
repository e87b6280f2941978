/*
 * Drives the top bar, which registers itself as Game.topUi in Awake and redraws from
 * Game.heroData, Game.player and Game.map. Other code calls UpdateInfo, UpdateHp and UpdateEquip
 * after changing that state. UpdateEquip rebuilds all equipment cells from scratch, and the cell
 * index carried in hover messages picks the cell whose details are shown. Listeners added in Start
 * are removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶栏：生命、宝石、牌组数量、层数、拥有的装备，以及离开房间的按钮
/// </summary>
public class TopUi : MonoBehaviour {
  public Text hp_text;
  public Text gem_text;
  public Text cardNum_text;
  public Text level_text;
  public Button leave_bt;
  public GameObject equip_obj;
  public EquipInfo equipInfo;

  List<EquipCell> equipCellList = new List<EquipCell>();

  void Awake() {
    Game.topUi = this;
  }

  void Start() {
    equipInfo.Hide();
    Game.msgMgr.AddListener(MsgEvent.check_equip_enter, CheckEquipEnter);
    Game.msgMgr.AddListener(MsgEvent.check_equip_exit, CheckEquipExit);
  }

  void OnDestroy() {
    Game.msgMgr.RemoveListener(MsgEvent.check_equip_enter, CheckEquipEnter);
    Game.msgMgr.RemoveListener(MsgEvent.check_equip_exit, CheckEquipExit);
  }

  //新的一局或读取存档后
  public void Init() {
    UpdateEquip();
    UpdateInfo();
  }

  public void Show() {
    gameObject.SetActive(true);
    UpdateInfo();
  }

  public void Hide() {
    gameObject.SetActive(false);
  }

  //清除这一局的显示
  public void Clear() {
    ClearEquip();
    hp_text.text = string.Empty;
    gem_text.text = string.Empty;
    cardNum_text.text = string.Empty;
    level_text.text = string.Empty;
  }

  //顶栏显示在当前场景的摄像机上
  public void SetRenderCamera() {
    // worldCamera is taken from Camera.main at call time, so it follows the camera of the scene
    // current at that moment.
    Canvas canvas = GetComponent<Canvas>();
    canvas.renderMode = RenderMode.ScreenSpaceCamera;
    canvas.worldCamera = Camera.main;
  }

  //从地图进入、还没有完成的战斗和事件里不显示；商店、宝箱、篝火一进入就显示
  public void ShowLeaveBt() {
    // Shown when the room is finished, when chooseIndex is below 0, or for room types ordered at
    // or after shop in eRoomType; an unfinished room reached with chooseIndex 2 and a type before
    // shop hides it.
    leave_bt.gameObject.SetActive(Game.heroData.isFinishRoom != 0 || Game.heroData.chooseIndex < 0 || Game.heroData.roomType >= (int)eRoomType.shop);
  }

  public void HideLeaveBt() {
    leave_bt.gameObject.SetActive(false);
  }

  //按存档刷新显示
  public void UpdateInfo() {
    UpdateHp(Game.heroData.nowHp, Game.heroData.maxHp);
    // Adding string.Empty turns the number into text.
    gem_text.text = Game.heroData.gemNum + string.Empty;
    cardNum_text.text = Game.player.ownCardList.Count + string.Empty;
    level_text.text = Game.map.GetLevel() + string.Empty;
  }

  public void UpdateHp(int nowHp, int maxHp) {
    hp_text.text = nowHp + "/" + maxHp;
  }

  //按拥有的装备重新生成装备格
  public void UpdateEquip() {
    ClearEquip();
    int index = 0;
    foreach (EquipModel model in Game.player.equipControl.equipDic.Values) {
      EquipCell cell = EquipCell.Create();
      cell.transform.SetParent(equip_obj.transform);
      cell.transform.localScale = Vector3.one;
      // Fourteen cells per row, 90 units apart, with each row 100 units lower; index 15 is placed
      // at (90, -100).
      cell.transform.localPosition = new Vector3(index % 14 * 90, -(index / 14) * 100, 0);
      // The index equals the cell's position in equipCellList, which CheckEquipEnter uses to find
      // it.
      cell.index = index;
      cell.SetModel(model);
      equipCellList.Add(cell);
      index++;
    }
  }

  void ClearEquip() {
    for (int i = 0; i < equipCellList.Count; i++) {
      Destroy(equipCellList[i].gameObject);
    }
    // The list is cleared after destroying the cells, so indices restart at 0 on the next rebuild.
    equipCellList.Clear();
    equipInfo.Hide();
  }

  //鼠标移到装备上显示说明
  void CheckEquipEnter(System.EventArgs theArgs) {
    ValueArgs args = (ValueArgs)theArgs;
    // args.value is used directly as an index into equipCellList.
    equipInfo.Show(equipCellList[args.value].equipModel, args.value);
  }

  void CheckEquipExit(System.EventArgs theArgs) {
    equipInfo.Hide();
  }

  public void OnButtonClick(string tag) {
    Game.musicMgr.PlaySound("ui_click");
    switch (tag) {
      case "leave":
        // The leave button is hidden before any layer opens over the bar.
        HideLeaveBt();
        Game.layerRoot.OpenLayer(eLayerTag.MapLayer, Game.map.mapModel);
        break;
      case "deck":
        HideLeaveBt();
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, CardListModel.Create(eCardListType.ownCardList, Game.player.ownCardList));
        break;
      case "set":
        HideLeaveBt();
        Game.layerRoot.OpenLayer(eLayerTag.SetLayer, null);
        break;
    }
  }
}
