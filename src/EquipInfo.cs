/*
 * Shows a popup with an equipment's name, effect and keyword panels. Show places the popup by slot
 * index, brings it in front of its siblings, fills the text and shows the panels. Hide hides the
 * panels and the popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EquipInfo : MonoBehaviour {

  public EquipModel equipModel;
  public Image[] infoBoardArray;
  public Text[] infoTextArray;
  bool isShowInfo;

  //根据index计算位置
  public void Show(EquipModel theModel, int index) {
    // The index wraps into 0 to 21. Slots 0 to 13 go on the upper row at x = 100 + 90·index, y =
    // 43. Slots 14 to 21 go lower at x = -700 + 90·index, y = -57; for example slot 14 is at x
    // 560.
    index = index % 22;
    if (index % 22 < 14) {
      gameObject.transform.localPosition = new Vector3(100 + index * 90, 43, 0);
    }
    else {
      gameObject.transform.localPosition = new Vector3(-700 + index * 90, -57, 0);
    }
    gameObject.transform.SetAsLastSibling();
    gameObject.SetActive(true);
    equipModel = theModel;
    UpdateInfo();
    // The panels are rebuilt only after Hide has cleared isShowInfo. If Show is called twice in a
    // row, the panels from the first model stay.
    IsShowDes(true);
  }

  public void Hide() {
    IsShowDes(false);
    gameObject.SetActive(false);
  }

  public void IsShowDes(bool isShow) {
    if (isShow && !isShowInfo) {
      isShowInfo = true;
      string[] tempStr = equipModel.tableData.describeList.Split(';');
      for (int i = 0; i < tempStr.Length; i++) {
        // Each id is parsed as a float and truncated. Ids of 0 or less are skipped, and panel i
        // matches entry i.
        int wordId = (int)float.Parse(tempStr[i]);
        if (wordId > 0) {
          TWord wordInfo = TableData.TWordData[wordId];
          infoBoardArray[i].gameObject.SetActive(true);
          infoTextArray[i].text = wordInfo.name + wordInfo.effect;
          Tools.ImgSetAlpha(infoBoardArray[i], 0f);
          infoBoardArray[i].DOFade(1, 0.2f).SetDelay(0.2f);
          Tools.TextSetAlpha(infoTextArray[i], 0f);
          infoTextArray[i].DOFade(1, 0.2f).SetDelay(0.2f);
        }
      }
    } else if (!isShow && isShowInfo) {
      isShowInfo = false;
      for (int i = 0; i < infoBoardArray.Length; i++) {
        infoBoardArray[i].gameObject.SetActive(false);
      }
    }
  }

  public void UpdateInfo() {
    //名称
    Text name_text = gameObject.transform.FindChild("name_text").gameObject.GetComponent<Text>();
    name_text.text = equipModel.tableData.name;
    //描述
    Text des_text = gameObject.transform.FindChild("des_text").gameObject.GetComponent<Text>();
    des_text.text = equipModel.tableData.effect;
  }

}
