/*
 * Keeps the one saved run of a hero and writes it as JSON to hero.dat under
 * Application.persistentDataPath. Create builds a record from the unit table row and the current
 * Game.upLevel, then Init resets the run's progress and saves it. Equipment, map, battle and shop
 * state are each stored as a string made by that model's ToStringData and rebuilt by its Create;
 * each getter returns null while its string is empty. Most setters call Save right away, so the
 * file follows the object after each change. Load reads the file without checking, so IsCreate
 * should be true before it is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroData {

    public int heroID;

    //当前的英雄HP
    public int nowHp;

    //当前的英雄最大HP
    public int maxHp;

    //英雄拥有的宝石
    public int gemNum;

    //当前拥有的卡牌
    public string ownCard;

    //拥有的装备数据
    public string ownEquipData;

    //当前关卡
    public int section;

    //地图数据
    public string mapData;

    //当前position
    public int chooseIndex;

    //当前关卡地图中，是否完成过一个房间，0为否,1为是
    public int isFinishRoom;

    //随机小怪列表
    public int[] enemyArray;

    //随机事件列表
    public int[] eventArray;

    //随机房间列表
    public int[] roomArray;

    //屠杀精英怪个数
    public int killEliteNum;

    //战斗房间的怪物组
    public int enemyGroupID;
    //战斗房间战斗信息
    public string battleData;

    //事件的ID
    public int eventID;
    //房间类型
    public int roomType;
    //休息点是否完成
    public int isFinishFire;
    //宝箱是否完成
    public int isFinishBox;

    //商店数据
    public string shopData;
    //商店内卡牌移除次数
    public int removeCount;
    //最大承受伤害
    public int maxDamage;
    //单次伤害最大值
    public int maxHurt;
    //当前游戏进度：0正常游戏,1已唤醒boss,2:唤醒boss但胜利
    public int gameState;
    //当前等级
    public int upLevel;

    public bool isGetDayGift;

    /// <summary>
    /// The thresholds are strict, so upLevel 8 gives no penalty. Example: table hp 80 at upLevel 18
    /// gives maxHp 80-8-8=64 and nowHp 80-10-10=60. nowHp is taken from the table hp, not from the
    /// reduced maxHp.
    /// </summary>
    public static HeroData Create(int id)
    {
        HeroData tempData = new HeroData();
        tempData.heroID = id;
        TUnit tTemp = TableData.TUnitData[id];
        tempData.maxHp = tTemp.hp;
        if (Game.upLevel > 8)
        {
            tempData.maxHp -= 8;
        }
        if (Game.upLevel > 17)
        {
            tempData.maxHp -= 8;
        }

        tempData.nowHp = tTemp.hp;
        if (Game.upLevel > 4)
        {
            tempData.nowHp -= 10;
        }
        if (Game.upLevel > 13)
        {
            tempData.nowHp -= 10;
        }

        // Above level 20 one extra card id is added, using the same ';' separator that SetOwnCard
        // writes.
        tempData.ownCard = tTemp.constGroup;
        if (Game.upLevel > 20)
        {
            tempData.ownCard += ";16041";
        }
        // Init leaves heroID, maxHp, nowHp and ownCard as set above, and it ends by saving, so a
        // new record is on disk as soon as Create returns.
        tempData.Init();

        return tempData;
    }

    public void Init()
    {
        section = 1;
        enemyGroupID = 0;
        eventID = 0;
        // 选择全部设置为-1
        chooseIndex = -1;
        //房间设置为没有走过的状态
        isFinishRoom = 0;
        isFinishFire = 0;
        isFinishBox = 0;
        removeCount = 0;
        roomType = 0;
        killEliteNum = 0;
        maxDamage = 0; 
        maxHurt = 0;
        gameState = 0;
        isGetDayGift = false;
        // The record keeps the level that was active when the run began. The next line adds the GM
        // bonus to the base starting gems, so a bonus of 0 gives ConfigData.beginGemNum, which is
        // 120.
        upLevel = Game.upLevel;
        //初始宝石数量
        gemNum = ConfigData.beginGemNum + Game.gmControl.beginGem;
        // These are fixed arrays of 100 slots, and 0 marks an empty slot, which AddRoomArray
        // relies on when it looks for a free place.
        enemyArray = new int[100];
        eventArray = new int[100];
        roomArray = new int[100];
        for (int i = 0; i < enemyArray.Length; i++)
        {
            enemyArray[i] = 0;
            eventArray[i] = 0;
            roomArray[i] = 0;
        }

        // Passing null sets each string field to empty and returns without saving. The Save below
        // then writes all the cleared fields at once. The empty strings also keep the later
        // .Length checks in the getters from failing on null.
        SetOwnEquipData(null);
        SetMapData(null);
        SetBattleData(null);
        SetShopData(null);
        Save();
        
    }

    public void SetUpLevel(int level)
    {
        upLevel = level;
        Save();
    }

    public int GetUpLevel()
    {
        return upLevel;
    }

    /// <summary>
    /// 设置玩家的卡牌组
    /// </summary>
    /// <param name="cardList"></param>
    public void SetOwnCard(List<CardModel> cardList)
    {
        // The ids are joined with ';' and no separator is added after the last one, so ids 101 and
        // 102 give "101;102", and an empty list gives an empty string.
        string str = string.Empty;
        for (int i = 0; i < cardList.Count; i++)
        {
            str += cardList[i].id;
            if (i != cardList.Count - 1)
            {
                str += ";";
            }
        }
        // This writes to Game.heroData, not to this instance, so it only takes effect on the
        // record that Game holds.
        Game.heroData.ownCard = str;
        Game.heroData.Save();
    }


    /// <summary>
    /// 获得玩家拥有的装备数据
    /// </summary>
    /// <param name="model"></param>
    public void SetOwnEquipData(SaveEquipListModel model)
    {
        // A null model clears the stored string but does not save. A non-null model is serialized
        // and written to the file straight away.
        if(model == null)
        {
            ownEquipData = string.Empty;
            return;
        }
        ownEquipData = model.ToStringData();
        Save();
    }

    /// <summary>
    /// 获得人物拥有的神器
    /// </summary>
    /// <returns></returns>
    public SaveEquipListModel GetOwnEquipData()
    {
        // An empty string means there is no equipment. A non-empty string is parsed each time, so
        // each call returns a new model.
        if (ownEquipData.Length > 0)
        {
            SaveEquipListModel dataModel = SaveEquipListModel.Create(ownEquipData);
            return dataModel;
        }
        return null;
    }

    public void SetMapData(MapModel model)
    {
        if(model == null)
        {
            mapData = string.Empty;
            return;
        }
        mapData = model.ToStringData();
        Save();
    }

    public MapModel GetMapData()
    {
        if (mapData.Length > 0)
        {
            MapModel dataModel = MapModel.Create(mapData);
            return dataModel;
        }
        return null;
    }
    
    /// <summary>
    /// 获得战斗数据
    /// </summary>
    /// <returns></returns>
    public void SetBattleData(SaveBattleModel model)
    {
        if(model == null)
        {
            battleData = string.Empty;
            return;
        }
        battleData = model.ToStringData();
        Save();
    }

    public SaveBattleModel GetBattleData()
    {
        if(battleData.Length > 0)
        {
            SaveBattleModel dataModel = SaveBattleModel.Create(battleData);
            return dataModel;
        }
        return null;
    }

    /// <summary>
    /// 获得商店数据
    /// </summary>
    /// <returns></returns>
    public ShopModel GetShopData()
    {
        if (shopData.Length > 0)
        {
            ShopModel dataModel = ShopModel.Create(shopData);
            return dataModel;
        }
        return null;
    }

    public void SetShopData(ShopModel model)
    {
        if(model == null)
        {
            shopData = string.Empty;
            return;
        }
        shopData = model.ToStringData();
        Save();
    }

    /// <summary>
    /// 设置休息点数据
    /// </summary>
    /// <param name="isUsed"></param>
    public void SetFireData(bool isUsed)
    {
        isFinishFire = Tools.BoolToInt(isUsed);
        Save();
    }

    public bool GetFireData()
    {
        return Tools.IntToBool(isFinishFire);
    }

    /// <summary>
    /// 设置宝箱是否打开过未开数据
    /// </summary>
    /// <param name="isUsed"></param>
    public void SetBoxData(bool isUsed)
    {
        isFinishBox = Tools.BoolToInt(isUsed);
        Save();
    }

    public bool GetBoxData()
    {
        return Tools.IntToBool(isFinishBox);
    }

    /// <summary>
    /// 获得商店卡牌移除次数
    /// </summary>
    /// <returns></returns>
    public int GetRemoveCount()
    {
        return removeCount;
    }

    /// <summary>
    /// 商店卡牌移除次数添加1
    /// </summary>
    /// <returns></returns>
    public void AddRemoveCount()
    {
        removeCount++;
        Save();
    }

    /// <summary>
    /// 设置房间类型
    /// </summary>
    /// <returns></returns>
    public void SetRoomType(int theRoomType)
    {
        roomType = theRoomType;
        Save();
    }

    public int GetRoomType()
    {
        return roomType;
    }

    /// <summary>
    /// The type goes into the first slot that holds 0. This does not call Save. Once all 100 slots
    /// are filled, the call changes nothing.
    /// </summary>
    public void AddRoomArray(int type)
    {
        for (int i = 0; i < roomArray.Length; i++)
        {
            if (roomArray[i] == 0)
            {
                roomArray[i] = type;
                return;
            }
        }
    }
    //添加已击杀精英怪数量
    public void AddKillEliteNum()
    {
        killEliteNum++;
        Save();
    }

    //获取已击毙精英怪数量
    public int GetKillEliteNum()
    {
        return killEliteNum;
    }

    //设置承受的最大伤害
    public void SetMaxDamage(int damage)
    {
        // Only a larger value replaces the stored maximum, but Save runs on every call, even when
        // nothing changed.
        if (damage > maxDamage)
        {
            maxDamage = damage;
        }
        Save();
    }

    public int GetMaxDamage()
    {
        return maxDamage;
    }

    /// <summary>
    /// This has the same running-maximum rule as SetMaxDamage, applied to the largest single hit.
    /// </summary>
    public void SetMaxHurt(int hurt)
    {
        if (hurt > maxHurt)
        {
            maxHurt = hurt;
        }
        Save();
    }

    public int GetMaxHurt()
    {
        return maxHurt;
    }

    /// <summary>
    /// 设置游戏状态
    /// </summary>
    /// <param name="state"></param>
    public void SetGameState(int state)
    {
        gameState = state;
        Save();
    }

    public int GetGameState()
    {
        return gameState;
    }

    public static bool IsCreate()
    {
        // A run counts as existing only when the save file is present. Clear removes that file.
        if (System.IO.File.Exists(Application.persistentDataPath + "/hero.dat"))
        {
            return true;
        }
        return false;
    }

    public void Save()
    {
        // JsonUtility serializes every public field, including the 100-slot arrays, and
        // WriteAllText replaces the whole file each time.
        string jsonData = JsonUtility.ToJson(this);
        System.IO.File.WriteAllText(Application.persistentDataPath + "/hero.dat", jsonData);
    }

    public static HeroData Load()
    {
        // ReadAllText throws if the file is missing. Fields that are absent from the JSON keep
        // their default values.
        string jsonData = System.IO.File.ReadAllText(Application.persistentDataPath + "/hero.dat");
        return JsonUtility.FromJson<HeroData>(jsonData);
    }

    public static void Clear()
    {
        // File.Delete does not throw when the file is already gone.
        System.IO.File.Delete(Application.persistentDataPath + "/hero.dat");
    }
}
