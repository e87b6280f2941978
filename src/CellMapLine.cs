/*
 * Draws a dotted connector between two map nodes. SetLine lays small images along the local x axis
 * and then rotates the whole cell. SetNode sets their brightness from the two node states.
 * ChangeAlpha affects only dots already in lineList, so SetLine has to run before SetNode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CellMapLine : MonoBehaviour {
  public MapNodeModel fromModel;
  public MapNodeModel toModel;
  public List<Image> lineList = new List<Image>();
  //--------初始化------------

  public static CellMapLine Create() {
    GameObject obj = Instantiate(Resources.Load("ui/cell/Cell_MapLine")) as GameObject;
    obj.transform.localScale = Vector3.one;
    return obj.GetComponent<CellMapLine>();
  }

  public void SetNode(MapNodeModel fromNode, MapNodeModel toNode) {
    fromModel = fromNode;
    toModel = toNode;
    // The line is shown at full alpha when it starts at a selected node and leads to an open or
    // selected one; all other pairs get 0.5.
    if (fromModel.state == eMapNodeState.selected && toModel.state == eMapNodeState.open) {
      ChangeAlpha(true);
    }
    else if (fromModel.state == eMapNodeState.selected && toModel.state == eMapNodeState.selected) {
      ChangeAlpha(true);
    }
    else {
      ChangeAlpha(false);
    }
  }

  //外部调用进行创建的
  public void SetLine(float length, float angle) {
    //计算
    int num = (int)(length / 20f);
    // One dot per 20 units, leaving the first three and last two slots empty. For example, a
    // length of 200 gives num 10, so dots sit at i = 3 to 7, x = 60 to 140.
    for (int i = 3; i < num - 2; i++) {
      GameObject obj = Instantiate(Resources.Load("ui/cell/Cell_SmallLine")) as GameObject;
      obj.transform.SetParent(gameObject.transform);
      Tools.ObjSetScale(obj, 0.8f);
      Image smallImg = obj.GetComponent<Image>();
      // The dots start at 0.4 alpha until ChangeAlpha sets 1 or 0.5.
      Tools.ImgSetAlpha(smallImg, 0.4f);
      // The integer Random.Range excludes its upper bound, so the vertical jitter is between -2
      // and 1.
      int rand = Random.Range(-2, 2);
      obj.transform.localPosition = new Vector3(i * 20, rand, 0);
      lineList.Add(smallImg);
    }
    gameObject.transform.localRotation = Quaternion.Euler(0, 0, angle);

  }


  public void ChangeAlpha(bool isShow) {
    float alpha = 1f;
    if (!isShow) {
      alpha = 0.5f;
    }
    for (int i = 0; i < lineList.Count; i++) {
      Tools.ImgSetAlpha(lineList[i], alpha);
    }
  }
}
