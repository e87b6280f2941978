/*
 * Represents one room node on the map. SetModel stores the model and its index, then UpdateInfo
 * loads the icon by room type, tilts the finish image and applies the state. A click marks the
 * node selected, restarts the finish fill at 0 and schedules EnterRoom. EnterRoom sends
 * click_map_node with the index. Meanwhile Update fills the finish image at 2.5 per second, which
 * takes about 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CellMapNode : MonoBehaviour {
  public int index;
  public Button node_bt;
  public Image node_img;
  public Image finish_img;
  [HideInInspector]
  public MapNodeModel nodeModel;
  //--------初始化------------

  public static CellMapNode Create() {
    GameObject obj = Instantiate(Resources.Load("ui/cell/Cell_MapNode")) as GameObject;
    obj.transform.localScale = Vector3.one;
    return obj.GetComponent<CellMapNode>();
  }

  public void SetModel(MapNodeModel theModel) {
    nodeModel = theModel;
    index = nodeModel.index;
    UpdateInfo();
  }

  //更新数据
  public void UpdateInfo() {

    node_img.sprite = Resources.Load("ui/normal/node_" + (int)nodeModel.type, typeof(Sprite)) as Sprite;
    node_img.SetNativeSize();

    //倾斜
    finish_img.transform.localRotation = Quaternion.Euler(0, 0, nodeModel.angle);

    ChangeState(nodeModel.state);

  }

  //改变状态
  public void ChangeState(eMapNodeState state) {
    nodeModel.state = state;
    // Existing tweens on the button are killed and its scale is reset, so a node that leaves the
    // open state stops pulsing at normal size.
    DOTween.Kill(node_bt.transform, false);
    Tools.ObjSetScale(node_bt.gameObject, 1);
    switch (state) {
      case eMapNodeState.locked:
        //点击不可用
        node_bt.interactable = false;
        // The locked and open states never hide finish_img; only selected changes it.
        break;
      case eMapNodeState.open:
        //点击可用
        node_bt.interactable = true;
        //延时后循环缩放
        float delay = Random.Range(0, 5) / 10f;
        Tools.ObjSetScale(node_bt.gameObject, 0.9f);
        // The button pulses between 0.9 and 1.2 every 0.7 s, going back and forth forever until
        // the next ChangeState kills the tween.
        node_bt.transform.DOScale(1.2f, 0.7f).SetDelay(delay).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);

        break;
      case eMapNodeState.selected:
        //把finish开了
        finish_img.gameObject.SetActive(true);
        break;
    }

  }

  public void OnButtonClick() {
    Game.musicMgr.PlaySound("ui_click");
    ChangeState(eMapNodeState.selected);
    finish_img.fillAmount = 0;
    //0.4秒后进入房间
    InvokeRepeating("EnterRoom", 0.4f, 0);
  }

  //进入房间
  public void EnterRoom() {
    // The index here is the one copied from the model in SetModel.
    Game.msgMgr.SendMsg(MsgEvent.click_map_node, ValueArgs.Create(index));
  }
  void Update() {
    // Boss nodes never fill their finish image.
    if (finish_img.gameObject.activeSelf && nodeModel.type != eRoomType.boss) {
      if (finish_img.fillAmount <= 1f) {
        finish_img.fillAmount += Time.deltaTime * (2.5f);
      }
    }
  }

}
