/*
 * Maps scene tags to Unity scene names and loads them through SceneManager, recording the tag as
 * the current one. Init sets the starting tag to logo and clears isChangeing.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理器
/// </summary>
public class SceneMgr
{
    public BaseScene runningScene;  //正在运行的场景
    public eSceneTag nowSceneTag;   //当前场景标签
    public bool isChangeing;        //是否正在切换场景

    public void Init()
    {
        nowSceneTag = eSceneTag.logo;
        isChangeing = false;
    }

    /// <summary>
    /// 加载标签对应的场景
    /// </summary>
    public void runScene(eSceneTag tag)
    {
        // The tag is recorded before LoadScene is called, so nowSceneTag already names the scene
        // being loaded.
        nowSceneTag = tag;
        SceneManager.LoadScene(GetSceneName(tag));
    }

    /// <summary>
    /// 标签对应的场景名
    /// </summary>
    string GetSceneName(eSceneTag tag)
    {
        switch (tag)
        {
            case eSceneTag.logo:
                return "LogoScene";
            case eSceneTag.main:
                return "MainScene";
            case eSceneTag.hero:
                return "HeroScene";
            case eSceneTag.start:
                return "StartScene";
            case eSceneTag.battle:
                return "BattleScene";
            case eSceneTag.shop:
                return "ShopScene";
            case eSceneTag.fire:
                return "FireScene";
            case eSceneTag.Event:
                return "EventScene";
            case eSceneTag.box:
                return "BoxScene";
        }
        // A tag with no case here yields an empty scene name.
        return string.Empty;
    }
}
