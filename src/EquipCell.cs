/*
 * Shows one owned equipment icon with its level. SetModel links model and cell both ways through
 * equipModel.cell, loads the sprite by table id into both images and refreshes the level.
 * AniTrigger plays a highlight. PointEnter and pointExit send check_equip_enter and
 * check_equip_exit with index, which callers must set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class EquipCell : MonoBehaviour {
  public Image equip_img;
  public Image ani_img;
  public Text level_text;
  [HideInInspector]
  public int index;
  public EquipModel equipModel;

  //--------初始化接口--------
  public static EquipCell Create() {
    GameObject obj = Instantiate(Resources.Load("ui/cell/equip_cell")) as GameObject;
    obj.transform.localScale = Vector3.one;
    EquipCell ec = obj.GetComponent<EquipCell>();
    return ec;
  }

  //动画触发器
  public void AniTrigger() {
    ani_img.gameObject.SetActive(true);
    // The highlight copy starts at three times size and fully transparent, then shrinks to 1 while
    // fading to 0.8 over 0.5 s, and hides itself when done.
    ani_img.transform.localScale = new Vector3(3, 3, 1);
    Tools.ImgSetAlpha(ani_img, 0);
    ani_img.DOFade(0.8f, 0.5f);
    ani_img.transform.DOScale(1, 0.5f).OnComplete(delegate () {
      ani_img.gameObject.SetActive(false);
    });

  }

  //外面的方法调用
  public void SetModel(EquipModel theModel) {
    equipModel = theModel;
    equipModel.cell = this;
    equip_img.sprite = Resources.Load("equip/eq_" + equipModel.tableData.id, typeof(Sprite)) as Sprite;
    ani_img.sprite = equip_img.sprite;
    UpdateInfo();
  }

  public void UpdateInfo() {
    level_text.text = equipModel.level + "";
    // A level of 0 hides the number instead of showing "0".
    if (equipModel.level == 0) {
      level_text.enabled = false;
    }
    else {
      level_text.enabled = true;
    }
  }

  public void PointEnter() {
    Game.msgMgr.SendMsg(MsgEvent.check_equip_enter, ValueArgs.Create(index));
  }
  public void pointExit() {
    Game.msgMgr.SendMsg(MsgEvent.check_equip_exit, ValueArgs.Create(index));
  }

}
