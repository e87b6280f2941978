using UnityEngine;

public class ConfigData 
{
    /// <summary>
    /// Version string for this build, kept as a plain static string.
    /// </summary>
    public static string version = "1.0.2";

    /// <summary>
    /// logo界面等待时间
    /// </summary>
    public static float logoWaitTime = 1f;
    /// <summary>
    /// 场景之间的切换时间
    /// </summary>
    public static float sceneChangeTime = 0.4f;
    /// <summary>
    /// 房间之间的切换时间
    /// </summary>
    public static float roomChangeTime = 0.8f;

    // 地图的宽度, 高度
    public static int mapRow = 16;
    public static int mapCol = 7;

    //默认语言为中文
    public static int defaultLanguage = 1;
    //队伍最多英雄数
    public static int maxHeroNum = 3;
    //总的层数
    public static int totalSection = 3;
    //房间一层总数
    public static int maxRoomNum = 16;

    //房间布局行数
    public static int roomRow = 3;
    //房间布局列数
    public static int roomCol = 6;

    public static int buffInfoRow = 7;

    /// <summary>
    /// Highest ascension level. HeroData.Create's last penalty applies above 20, so only level 21
    /// gets every penalty.
    /// </summary>
    public static int MaxUpLevel = 21;

    public static int maxDayGiftNum = 3;

    public static float EnemySpace = 3.5f;

    /// <summary>
    /// 卡牌宽度
    /// </summary>
    public static float cardWidth = 224f;
    /// <summary>
    /// 卡牌高度
    /// </summary>
    public static float cardHeight = 312f;

    /// <summary>
    /// 卡牌选中放大效果
    /// </summary>
    public static float cardSelectScale = 1.5f;

    /// <summary>
    /// 卡牌的最大品质
    /// </summary>
    public static int cardMaxLv = 2;

    /// <summary>
    /// 奖励卡牌数
    /// </summary>
    public static int awardCardNum = 3;
    /// <summary>
    /// 商店卡牌数
    /// </summary>
    public static int shopCardNum = 6;
    /// <summary>
    /// 商店装备数
    /// </summary>
    public static int shopEquipNum = 3;
    /// <summary>
    /// 宝箱装备数
    /// </summary>
    public static int boxEquipNum = 2;
    /// <summary>
    /// boss房间战斗后的选择胜利神器数
    /// </summary>
    public static int bossEquipNum = 3;
    /// <summary>
    /// 精英房间战斗后的选择胜利神器数
    /// </summary>
    public static int eliteEquipNum = 1;


    /// <summary>
    /// 移除卡牌的价格
    /// </summary>
    public static int removeCardPrice = 75;

    /// <summary>
    /// 移除卡牌时价格上涨的钱数
    /// </summary>
    public static int removeCardPriceAdd = 25;

    //英雄宝石信息
    public static int beginGemNum = 120;


    /// <summary>
    /// 休息点回血数量
    /// </summary>
    public static int restHpBack = 30;

    public static int eliteRareEquipPer = 30;

    public static int enemyWinGemMin = 12;
    public static int enemyWinGemMax = 24;
    public static int eliteWinGemMin = 35;
    public static int eliteWinGemMax = 50;
    public static int BossWinGemMin = 80;
    public static int BossWinGemMax = 100;
    /// <summary>
    /// Three rows of two prices each. The layers shown only read prices already stored in
    /// ShopModel.
    /// </summary>
    public static int[,] cardBuyPrice ={{ 40, 60 }, { 70, 90 }, { 130, 160 } };
    
    public static int[,] equipBuyPrice = { { 130, 160 }, { 230, 260 } };

    /// <summary>
    /// Values rise and end at 100, like the floor tables below.
    /// </summary>
    public static int[] dayEquipPer ={ 60, 90,100};

    public static int daZhePer = 50;

    /// <summary>
    /// 事件出现的机率(-1为不出现)
    /// </summary>
    public static int eventOtherPer = 25;
    /// <summary>
    /// 怪物战斗机率，包括精英和书记特殊事件
    /// </summary>
    public static int eventEnemyPer = 70;
    /// <summary>
    ///  商店出现机率
    /// </summary>
    public static int eventShopPer = 90;

    /// <summary>
    /// 宝箱出现的机率
    /// </summary>
    public static int eventBoxPer = 10;

    //1:血量期望13.3次。2:血量期望10.85次。3:血量期望9.67次
    public static int[,] floorCardQuality = { { 70, 100, 100 }, { 60, 94, 100 }, { 50, 90, 100 } };
    /// <summary>
    /// Like floorCardQuality, each row rises and ends at 100. There is one row per section,
    /// matching totalSection = 3.
    /// </summary>
    public static int[,] floorCardLevel = { { 100, 100 }, { 80, 100 }, { 60, 100 } };
    
    


    /// <summary>
    /// 攻击过程动画速度
    /// </summary>
    public static float attackMoveTime = 0.3f;
    /// <summary>
    /// 添加buff动画时间
    /// </summary>
    public static float buffTime = 0.15f;
    /// <summary>
    /// 播放攻击动画时间
    /// </summary>
    public static float attackTime = 0.15f;
    /// <summary>
    /// 播放护盾动画时间
    /// </summary>
    public static float shieldTime = 0.15f;
    /// <summary>
    /// 抽取牌的动画时间
    /// </summary>
    public static float getCardTime = 0.22f;

    /// <summary>
    /// 手牌上限
    /// </summary>
    public static int maxHandCard = 12;

    // NORMAL SCREEN SIZE
    public static int normal_height = 1080;
    public static int normal_width = 1920;

    /// <summary>
    /// For example, a logic value of 2.5 becomes 250 view units.
    /// </summary>
    public static float UNIT_RATIO = 100;                 // coordinate scale ratio from Logic to View
    /// <summary>
    /// This is about π/180. For example, 90 * 0.01745 = 1.5705, close to π/2 (1.5708).
    /// </summary>
    public static float radian = 0.01745f;				// 角度换算成弧度的系数
}
