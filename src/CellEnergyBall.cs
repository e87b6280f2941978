/*
 * Shows the hero's energy as "now/max" and pulses the text each time an energy_change message
 * arrives; it subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class CellEnergyBall : MonoBehaviour {
  public Text energy_text;
  public Image mask_img;

  void Start() {
    //注册事件
    Game.msgMgr.AddListener(MsgEvent.energy_change, EnergyChange);
  }
  void OnDestroy() {
    Game.msgMgr.RemoveListener(MsgEvent.energy_change, EnergyChange);
  }

  //体力改变
  private void EnergyChange(System.EventArgs theArgs) {
    int nowEnergy = Game.player.heroUnit.unitModel.nowEnergy;
    // The right-hand number comes from the table's energyRecover value, not from a separate
    // maximum.
    int MaxEnergy = Game.player.heroUnit.unitModel.tableData.energyRecover;
    energy_text.text = nowEnergy + "/" + MaxEnergy;
    mask_img.gameObject.SetActive(false);
    // The mask is hidden first and shown again only when energy is exactly 0.
    if (nowEnergy == 0) {
      mask_img.gameObject.SetActive(true);
    }
    // The text rests at scale 0.2 and pulses to 0.3 and back, 0.15 s per step.
    Tools.ObjSetScale(energy_text.gameObject, 0.2f);
    Sequence mySeq = DOTween.Sequence();
    Tweener BIG = energy_text.transform.DOScale(0.3f, 0.15f);
    Tweener SMALL = energy_text.transform.DOScale(0.2f, 0.15f);
    mySeq.Append(BIG);
    mySeq.Append(SMALL);


  }


}
