/// <summary>
/// Game-wide enumerations for battle actions and stages, buffs, cards, rooms, layers, scenes and
/// settings. Members without an explicit value count up by one from the previous member, or from 0
/// when the first member is unset. Reordering or inserting members therefore shifts the numbers
/// that later members cast to and from int. Several enums start at 1, so a zero-initialized field
/// of those types holds no named member.
/// </summary>
public enum eActType
{
    /// <summary>
    /// attack is 0 and the rest count up by position, so dieUnit is 15.
    /// </summary>
    attack = 0,
    hurt,
    defence,
    recover,
    buff,
    getCard,
    addUnit,
    giveCard,
    GetEnemy,
    wait,
    useCard,
    actEndDropCard,
    other,
    removeUnit,
    awakeUnit,
    dieUnit,
}
public enum eBannerType
{
    battleBegin = 1,
    heroRound = 2,
    enemyRound = 3,
    battleWin = 4,
    battleLose = 5,
}
public enum eBattleState
{
    none = 0,
    roundBegin,
    rounding,
    roundEnd,
}
//buffid
public enum eBuffType
{
    /// <summary>
    /// Every buff value is set explicitly and out of numeric order, all are distinct and none is 0,
    /// so a new buff needs its own unused number.
    /// </summary>
    QingXi = 7,
    KuangNu = 8,
    YiZhi = 9,
    BenZhuo = 10,
    MinRui = 15,
    YiShang = 1,
    JianCi = 205,
    HunLuan = 17,
    LiLiang = 101,
    TiGe = 102,
    ZiBao = 206,//自曝
    BengSui = 21,//崩碎
    PoSui = 44,//破碎
    BengKui = 240,//崩溃
    LianJie = 207,
    ShiXue = 241,
    SuoBing = 50,
    ZhuoRe = 208,
    KuangWang = 209,
    ZuiE = 11,
    ChongSheng = 210,
    HuWei = 202,
    ChenZhong = 13,
    LuMang = 14,
    GuoRe = 211,
    JianXiao = 212,
    XuWu = 203,
    WuXing = 204,
    TouQie = 213,
    MaiChong = 214,
    JianGu = 16,
    SuiJia = 2,
    JianYing = 23,
    CanBao = 4,
    XuRuo = 3,
    KangXing = 18,
    YingJia = 19,
    WuLi = 5,
    BiLei = 6,
    GongMing = 20,
    JianZai = 29,
    PiBei = 22,
    ZhanYi = 24,
    FanJi = 25,
    YanTi = 26,
    XueXing = 30,
    FengKuang = 27,
    WuJin = 33,
    ShuFu = 28,
    ZhenShe = 34,
    KuangZi = 35,
    ChiHuan = 36,
    YaYi = 37,
    Wujian = 43,
    DieJia = 38,
    LingTi = 39,
    ShaYi = 40,
    BaiZhan = 41,
    ShiBu = 42,
    QaingJian = 45,
    FuSu = 32,
    Siyao = 201,
    LingMin = 220,
    JiHun = 219,
    FenNu = 222,
    RongJin = 223,//熔金
    RongHe = 224,//熔核
    DuYe = 225,//堵液
    NianYe = 226,
    ZaiSheng = 227,
    FanShe = 228,
    FenLie = 229,
    LieSheng = 230,
    TunShi = 231,
    ChongNeng = 232,
    ZhaoYa = 233,
    HeiAn = 234,
    NingJu = 236,
    ChengJie = 237,
    PingZhang = 238,
    QiangRen = 239,
    LingHun = 242,
    JieJie = 243,
    YiShi = 244,
}

public enum eCardInfoType
{
    none = 0,
    showCard,
    destoryCard,
    upLvCard,
    copyCard,
    buyCard,
    changeCard,
    chooseCard,
}

public enum eCardListType
{
    getCardList = 0,
    ThrowCardList,
    ownCardList,
    removeCard,
    uplvCard,
    copyCard,
    changeCard,
    chooseCard,
    allCard,
}
public enum eEquipInfoType
{
    shopEquip = 0,//商店购买
    bookEquip = 1,//图鉴展示
}
public enum eCardLockState
{
    /// <summary>
    /// locked = 0 is also the value of an unset field; open is the state that SetBaseLockCard and
    /// SetBaseLockEquip assign.
    /// </summary>
    locked = 0,
    unkonw, //未知
    open,//已解锁
}

public enum eCardModeType
{
    ChuPai = 0,
    XuanPai,
}

public enum eCardQualityType
{
    gray = 1,
    blue = 2,
    yellow = 3,
}

public enum eCellTouchType
{
    drop = 1,
    bag,
    equip,
}

public enum eCheckType
{
    nowHp = 0,
    gem,
}

public enum eDirTag
{
    none,
    left,
    right,
    up,
    down,
}

public enum eEndLayerType
{
    win = 1,//胜利
    lose = 2,//失败
}
public enum eEnemyCardType
{
    /// <summary>
    /// Counting up from GongJi = 11, FangYu is 12 and the last member, FangZeng, is 19.
    /// </summary>
    GongJi=11,
    FangYu,
    SunHai,
    ZengYi,
    HuiFu,
    WeiZhi,
    GongFang,
    GongSun,
    FangZeng,
}


public enum eEquipType
{
    /// <summary>
    /// hero = 1 is the value each equipment table entry's type is compared against when the base
    /// unlock list is built.
    /// </summary>
    hero = 1,
    normal,
    rare,
    boss,
    Event,
}

public enum eFightTextType
{
    damage = 1,
    recover,
    shield,
}
//解锁类型
public enum eFromType
{
    card,
    equip,
    other,
}

public enum eGetCardType
{
    none,
    getCard,
    handCard,
    throwCard,
}

public enum eGetType
{
    removeCard = 0,
    getCard,
    uplvCard,
}


public enum eHeroCardType
{
    /// <summary>
    /// Hero card types run from 1 to 7, ending at NengLi.
    /// </summary>
    GongJi = 1,
    FangYu,
    HuiFu,
    ZhanShu,
    ZhuangTai,
    ZuZhou,
    NengLi,
}

public enum eLanguageType
{
    /// <summary>
    /// Languages are numbered by position from EN = 0 up to HY = 17.
    /// </summary>
    EN = 0,
    CN,
    EY,
    DY,
    PTYY,
    WKLY,
    JKY,
    BLY,
    FY,
    XBYY,
    HLY,
    TEQY,
    BJLYY,
    XLY,
    FLY,
    YDLY,
    RY,
    HY,
}

public enum eLayerTag
{
    SetLayer = 0,
    optionLayer,
    CardListLayer,
    EndLayer,
    AwardLayer,
    ShopCardLayer,
    ShopEquipLayer,
    EventLayer,
    EquipAwardLayer,
    RoomChooseLayer,
    RestLayer,
    CardInfoLayer,
    EquipInfoLayer,
    GetCardLayer,
    TeachLayer,
    MapLayer,
    AwardListLayer,
    CardBookLayer,
    EquipBookLayer,
    SureLayer,
    DayGiftLayer,
    NoticeLayer,
    LockUpLayer,
    /// <summary>
    /// none is listed last, so its value is 23, and it moves whenever a layer tag is inserted above
    /// it.
    /// </summary>
    none,
}

public enum eMapNodeState
{
    locked = 0,
    open,
    selected,
}

public enum eMusicType
{
    none = 0,
    battle ,
    boss,
    resume,
}

public enum eObjType
{
    card = 1,
    equip,
}

public enum ePlayCardState
{
    playCard = 0,
    clickCard,
    showCard,
}

public enum eRoomType
{
    start = 0,
    /// <summary>
    /// enemy, elite and boss take 1 to 3 here and in eAwardType but 2 to 4 in eUnitType, so the
    /// three enums do not share numbers.
    /// </summary>
    enemy,
    elite,
    boss,
    unknow,
    shop, //兑换
    fire,
    box,
}

public enum eAwardType
{
    none = 0,
    enemy = 1,
    elite,
    boss,
}

public enum eAwardItemType
{
    none =0 ,
    gem = 1,//金币
    equip= 2,//装备
    chooseEquip =3,
    chooseCard= 4,
}

public enum eSceneTag
{
    logo = 1,
    main,
    hero,
    start,
    battle,
    shop,
    fire,
    Event,
    box,
}

public enum eStageType
{
    none,
    /// <summary>
    /// Members come in start and finish pairs numbered from 1 after none = 0, ending with
    /// ActionEndFinish = 16.
    /// </summary>
    BattlePreparesStart,
    BattlePreparesEnd,
    battleBeginStart,
    battleBeginFinish,
    battleEndStart,
    battleEndFinish,
    RoundBeginStart,
    RoundBeginFinish,
    RoundEndStart,
    RoundEndFinish,
    ActionBeginStart,
    ActionBeginFinish,
    PlayCardStart,
    PlayCardEnd,
    ActionEndStart,
    ActionEndFinish,
}
public enum eTargetType
{
    other= 1,
    self ,
    allOther,
    allSelf,
    all,
    Enemy,
    last,
    rand,
}

public enum eUnitType
{
    hero = 1,
    enemy,
    elite,
    boss,
}

public enum eSureLayerType
{
    resetGame = 1,
    clearData,
    exitGame,
}
