/*
 * Holds static references to the game's managers, scene objects and current run data, shared by
 * the rest of the program. Awake keeps this object across scene loads and builds the scene and
 * message managers, options, tables, time scale and card and equip lock models. CreatePlayer
 * starts a run from a hero id, and InitPlayer loads a saved one. Both build heroData before Player
 * and Map and call topUi.Init last. ResetPlayer drops the run references, and CleanPlayer clears
 * saved hero data, the top UI and layers.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static SceneMgr sceneMgr;
    public static MsgMgr msgMgr;
    public static MusicMgr musicMgr;
    public static PoolMgr poolMgr;
    public static Player player;
    public static Map map;
    public static TopUi topUi;
    public static TipsCell tipsCell;
    public static Fade fadeImg;
    public static LayerRoot layerRoot;
    public static BattleScene battleScene;
    public static StartScene startScene;
    public static OptionData optionData;
    public static HeroData heroData;
    public static GMcontrol gmControl;
    public static LockCardModel lockCardModel;
    public static LockEquipModel lockEquipModel;
    public static int upLevel;

    private void Awake()
    {
        // DontDestroyOnLoad keeps this object and its Init across scene changes, so the statics
        // are set up once.
        DontDestroyOnLoad(gameObject);
        Init();
    }

    private void Init()
    {
        sceneMgr = new SceneMgr();
        sceneMgr.Init();

        msgMgr = new MsgMgr();
        msgMgr.Init();

        //读取游戏设置选项
        optionData = OptionData.Create();

        TableData.Init();

        // Every time-scaled delay runs 1.4 times faster, so a 1 second delay takes about 0.71 real
        // seconds.
        Time.timeScale = 1.4f;

        Obberel.AppLogger.init("YOUR_APP_KEY", "android");
        #region GM数据版本控制
        // The save is written only when the stored version differs from 1, so later starts skip
        // the write.
        if (optionData.saveVerison != 1)
        {
            optionData.saveVerison = 1;
            optionData.Save();
        }
        #endregion
        // Shake is turned on at every start whatever was stored, and this value is not saved here.
        optionData.isShake = true;
        lockCardModel = LockCardModel.Create(optionData.GetLockCardData());
        lockEquipModel=LockEquipModel.Create(optionData.GetLockEquipData());
    }

    public static void CreatePlayer(int heroID)
    {
        #region 英雄数据初始化：health，damage，coin，shield,deltaHealth...
        heroData = HeroData.Create(heroID);
        #endregion

        #region 玩家创建：deck，maxMana，mana,equipRow...
        player = Player.Create(heroID);
        #endregion

        map = Map.Create();

        topUi.Init();
    }

    public static void InitPlayer()
    {
        #region 英雄数据初始化：health，damage，coin，shield,deltaHealth...
        heroData = HeroData.Load();
        #endregion

        #region 玩家创建：deck，maxMana，mana,equipRow...
        // Player.Create reads heroData.heroID, so the saved hero data must load first.
        player = Player.Create(heroData.heroID);
        #endregion

        map = Map.Create();

        topUi.Init();
    }

    public static void ResetPlayer()
    {
        // Only the references are dropped. CleanPlayer is the method that clears stored hero data
        // and UI.
        player = null;
        heroData = null;
        map = null;
    }

    public static void CleanPlayer()
    {
        HeroData.Clear();
        topUi.Clear();
        layerRoot.CleanLayer();
    }

    public static void ShowTopUi(bool isShow)
    {
        if (isShow)
        {
            topUi.Show();
            topUi.SetRenderCamera();
        }
        else
        {
            topUi.Hide();
        }
    }

    public static void ShowTips(int id)
    {
        tipsCell.Show(id);
    }

    private void Update()
    {

    }
}
