/*
 * Pointer handlers for UI events; each wraps index in ValueArgs and broadcasts it through
 * Game.msgMgr so listeners can tell which cell is under the pointer.
 */
using UnityEngine;

/// <summary>
/// 鼠标移入/移出时发出touch_in/touch_out，index为第几个（事件的选项按钮）
/// </summary>
public class TouchCell : MonoBehaviour {
  public int index;

  public void PointEnter() {
    Game.msgMgr.SendMsg(MsgEvent.touch_in, ValueArgs.Create(index));
  }
  public void PointExit() {
    Game.msgMgr.SendMsg(MsgEvent.touch_out, ValueArgs.Create(index));
  }
}
