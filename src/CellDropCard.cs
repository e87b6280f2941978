/*
 * Shows how many cards the hero has in the right-hand pile and pulses the number or the whole cell
 * when that count changes. Start sets the count to zero and subscribes four handlers on
 * Game.msgMgr, and OnDestroy removes the same four so a destroyed cell gets no further messages.
 * The handlers run when other code sends card_lose_right, card_to_right or one of the two colour
 * messages; CellGetCard sends card_lose_right itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class CellDropCard : MonoBehaviour {
  public Button getCard_bt;
  public Text cardNum_text;
  public int cardNum;
  public int newNum;

  // Use this for initialization
  void Start() {
    //注册事件
    cardNum = 0;
    cardNum_text.text = cardNum + "";
    Game.msgMgr.AddListener(MsgEvent.card_lose_right, CardLoseRight);
    Game.msgMgr.AddListener(MsgEvent.card_to_right, CardToRight);
    Game.msgMgr.AddListener(MsgEvent.card_text_red, SetTextRed);
    Game.msgMgr.AddListener(MsgEvent.card_text_green, SetTextGreen);
  }

  void OnDestroy() {
    Game.msgMgr.RemoveListener(MsgEvent.card_lose_right, CardLoseRight);
    Game.msgMgr.RemoveListener(MsgEvent.card_to_right, CardToRight);
    Game.msgMgr.RemoveListener(MsgEvent.card_text_red, SetTextRed);
    Game.msgMgr.RemoveListener(MsgEvent.card_text_green, SetTextGreen);
  }


  //设置文字的颜色
  public void SetTextRed(System.EventArgs theArgs) {
    cardNum_text.color = Color.red;
  }

  //设置文字的颜色
  public void SetTextGreen(System.EventArgs theArgs) {
    cardNum_text.color = Color.green;
  }

  //丢右边的牌
  public void CardLoseRight(System.EventArgs theArgs) {

    cardNum = 0;
    cardNum_text.text = cardNum + "";
    Tools.ObjSetScale(cardNum_text.gameObject, 1);
    // Pop the number: its scale is first reset to 1 so a pop that starts mid-animation begins from
    // rest, then it grows to 1.2 and shrinks back to 1, each step 0.1 s, 0.2 s in total.
    Sequence mySeq1 = DOTween.Sequence();
    Tweener BIG1 = cardNum_text.transform.DOScale(1.2f, 0.1f);
    Tweener SMALL1 = cardNum_text.transform.DOScale(1f, 0.1f);
    mySeq1.Append(BIG1);
    mySeq1.Append(SMALL1);

    // The whole cell pops as well, with slower 0.15 s steps, 0.3 s in total.
    Tools.ObjSetScale(gameObject, 1);
    Sequence mySeq2 = DOTween.Sequence();
    Tweener BIG2 = gameObject.transform.DOScale(1.2f, 0.15f);
    Tweener SMALL2 = gameObject.transform.DOScale(1f, 0.15f);
    mySeq2.Append(BIG2);
    mySeq2.Append(SMALL2);

  }

  //丢到右边的卡牌
  public void CardToRight(System.EventArgs theArgs) {
    // The text is read straight from throwCardList.Count and cardNum is left unchanged, so the
    // field keeps its last value, which is 0 after CardLoseRight.
    cardNum_text.text = Game.player.heroUnit.unitModel.throwCardList.Count + "";
    Tools.ObjSetScale(cardNum_text.gameObject, 1);
    Sequence mySeq = DOTween.Sequence();
    Tweener BIG = cardNum_text.transform.DOScale(1.2f, 0.1f);
    Tweener SMALL = cardNum_text.transform.DOScale(1f, 0.1f);
    mySeq.Append(BIG);
    mySeq.Append(SMALL);

  }


}
