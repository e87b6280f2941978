/*
 * Shows a card's intent icon and, for some card types, a number. Show fills in the cell and sets
 * its scale to 1. Hide sets the scale to 0 instead of deactivating the object, so isShow is the
 * flag to check for visibility.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class CellIntent : MonoBehaviour {
  public Image intent_img;
  public Text value_text;
  public CardModel cardModel;
  public bool isShow;

  //-----------初始化-----------

  //外面的调用
  public  void Show(CardModel theCard) {
    isShow = true;
    cardModel = theCard;
    Tools.ObjSetScale(gameObject, 1);

    int type = cardModel.tableData.type;
    // Only types 11, 17 and 18 get a number; every other type hides the text.
    if (type != 11 && type != 17 && type != 18) {
      value_text.gameObject.SetActive(false);
    }
    else {//只有可以用数值的情况才显示
      // If the player owns equip 415, the number is hidden even for those types.
      EquipModel hasEquip = Game.player.equipControl.GetEquip(415);
      if (hasEquip != null) {//蛮荒战斧
        value_text.gameObject.SetActive(false);
      }
      else {
        value_text.gameObject.SetActive(true);
        // Cards whose id divided by 100 is 312 (for example 31205) show two parameters as "AxB";
        // all others show only the first.
        if (cardModel.tableData.id / 100 != 312) {
          value_text.text = cardModel.getNewParam(0) + "";
        }
        else {
          value_text.text = cardModel.getNewParam(0) + "x" + cardModel.getNewParam(1);
        }
      }



    }

    // The icon sprite is picked by type, for example type 17 loads "YiTu_17".
    intent_img.sprite = Resources.Load("ui/normal/YiTu_" + type, typeof(Sprite)) as Sprite;

  }

  public void Hide() {
    isShow = false;
    Tools.ObjSetScale(gameObject, 0);
  }
}
