/*
 * Runs a scene change in two halves of ConfigData.sceneChangeTime. ChangeScene ignores requests
 * while Game.sceneMgr.isChangeing is set; otherwise it stores the target tag and fades the overlay
 * in. When that half ends, OnChangeSceneEnd hides every layer in Game.layerRoot and hands the
 * stored tag to Game.sceneMgr.runScene. BeChangeSceneBegin, on the scene being entered, registers
 * it as running, fades out and refreshes its data; BeChangeSceneEnd clears the flag so later
 * changes are accepted.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseScene : MonoBehaviour {

    private eSceneTag toSceneTag;
    [HideInInspector]
    public int layerCount;  //场景里存储的层数

    /// <summary>
    /// 切换场景
    /// </summary>
    public void ChangeScene(eSceneTag sceneTag)
    {
        // A second request during a transition is dropped rather than queued, so the first target
        // wins.
        if (Game.sceneMgr.isChangeing == false) {
            toSceneTag = sceneTag;
            OnChangeSceneBegin();
        }
    }

    /// <summary>
    /// 退出此场景开始
    /// </summary>
    public virtual void OnChangeSceneBegin()
    {
        Game.sceneMgr.isChangeing = true;
        Game.fadeImg.FadeIn(ConfigData.sceneChangeTime/2);
        // Delays the end step by the same half time as the fade, so layers are hidden only once
        // the screen is covered.
        InvokeRepeating("OnChangeSceneEnd", ConfigData.sceneChangeTime / 2, 0f);
    }

    /// <summary>
    /// 退出此场景时结束调用
    /// </summary>
    public virtual void OnChangeSceneEnd()
    {
        foreach (KeyValuePair<eLayerTag, BaseLayer> valuePair in Game.layerRoot.layerDict){
            valuePair.Value.Hide(false);
        }
        Game.sceneMgr.runScene(toSceneTag);
    }

    /// <summary>
    /// 进入此场景开始时调用
    /// </summary>
    public virtual void BeChangeSceneBegin()
    {
        Game.sceneMgr.runningScene = this;
        Game.fadeImg.FadeOut(ConfigData.sceneChangeTime / 2);
        InvokeRepeating("BeChangeSceneEnd", ConfigData.sceneChangeTime / 2, 0f);
        // Data refreshes at the start of the fade-out, so the scene's contents are updated while
        // it is still being revealed.
        UpdateData();
    }

    /// <summary>
    /// 进入此场景时结束调用
    /// </summary>
    public virtual void BeChangeSceneEnd()
    {
        Game.sceneMgr.isChangeing = false;
    }

    /// <summary>
    /// 在此场景按钮点击事件
    /// </summary>
    public virtual void OnButtonClick(string tag)
    {

    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public virtual void UpdateData()
    {

    }

}
