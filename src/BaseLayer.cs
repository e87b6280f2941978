/*
 * Base class for windows. Show brings the layer to the front, plays ShowAni, registers listeners
 * and only then fills data. Hide deactivates the object, asks Game.layerRoot to close the layer by
 * its tag, and removes the listeners. Subclasses override the virtual steps and call
 * base.OnButtonClick to get the click sound. The default ShowAni expects child objects named
 * "mask" (with an Image) and "board".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 窗口基类
/// </summary>
public class BaseLayer : MonoBehaviour
{
    /// <summary>
    /// Game.layerRoot.CloseLayer receives this tag when the layer hides.
    /// </summary>
    public eLayerTag layerTag;

    /// <summary>
    /// CheckIsTopLayer compares this number with the running scene's layerCount.
    /// </summary>
    [HideInInspector] public int layerNum;
    [HideInInspector]
    public bool isShow;


    void Start()
    {

    }

    /// <summary>
    /// 控制显示
    /// </summary>
    /// <param name="model"></param>
    public virtual void Show(BaseModel model=null)
    {
        isShow = true;
        // As the last sibling, the layer draws above the other layers under the same parent.
        transform.SetAsLastSibling();
        ShowAni();
        AddListener();
        // Data is filled after listeners are added, so handlers are in place before the view
        // refreshes.
        UpdateData(model);
    }

    /// <summary>
    /// 窗口退出
    /// </summary>
    /// <param name="isAni"></param>
    public virtual void Hide(bool isAni=true)
    {
        isShow = false;
        HideAni(isAni);
        Game.layerRoot.CloseLayer(layerTag);
        RemoveListener();
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    public virtual void ShowAni()
    {
        gameObject.SetActive(true);
        Image floor = gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(floor, 0);
        // The mask fades from 0 to 0.9 alpha over 0.3 s while the board scales from 0.859 to 1.03
        // and then to 1.0.
        floor.DOFade(0.9f, 0.3f).SetEase(Ease.OutCubic);


        GameObject go = gameObject.transform.FindChild("board").gameObject;
        Tools.ObjSetScale(go, 0.859f);
        Sequence oSeq = DOTween.Sequence();
        Tweener tweener1 = go.transform.DOScale(1.03f, 0.25f);
        Tweener tweener2 = go.transform.DOScale(1.0f, 0.05f);

        tweener1.SetEase(Ease.OutSine);
        tweener2.SetEase(Ease.OutSine);
        oSeq.Append(tweener1);
        oSeq.Append(tweener2);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public virtual void HideAni(bool isAni=true)
    {

        gameObject.SetActive(false);

    }
    /// <summary>
    /// 添加监听
    /// </summary>
    public virtual void AddListener()
    {

    }

    /// <summary>
    /// 移除监听
    /// </summary>
    public virtual void RemoveListener()
    {
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    public virtual void UpdateData(BaseModel model=null)
    {

    }

    public virtual void OnButtonClick(string tag)
    {
        Game.musicMgr.PlaySound("ui_click");
    }

    /// <summary>
    /// Returns true only when layerNum equals the running scene's layerCount.
    /// </summary>
    public bool CheckIsTopLayer()
    {
        if (layerNum == Game.sceneMgr.runningScene.layerCount)
            return true;
        return false;
    }


    void Update()
    {

    }
}
