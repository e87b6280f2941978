/*
 * Shows one tip text from the TTips table above its sibling UI and hides it after showTime
 * seconds; Awake registers the instance as Game.tipsCell and starts it hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsCell : MonoBehaviour {
  public Image board_img;
  public Text tips_text;

  //提示显示的时间
  float showTime = 1.5f;

  void Awake() {
    Game.tipsCell = this;
    Hide();
  }

  //显示一条提示（TTips表），一段时间后隐藏
  public void Show(int id) {
    // Cancels a pending Hide so a new tip gets its full display time.
    CancelInvoke();
    tips_text.text = TableData.TTipsData[id].words;
    board_img.gameObject.SetActive(true);
    tips_text.gameObject.SetActive(true);
    transform.SetAsLastSibling();
    InvokeRepeating("Hide", showTime, 0);
  }

  void Hide() {
    board_img.gameObject.SetActive(false);
    tips_text.gameObject.SetActive(false);
  }
}
