/*
 * Persists player options and per-hero progress as JSON in option.dat under
 * Application.persistentDataPath through JsonUtility. Create loads the file when it exists and
 * otherwise builds defaults through Init. Every setter then rewrites the whole file, so the data
 * on disk follows each change. Hero progress lives in 30-slot arrays indexed by heroID % 10 - 1,
 * and getters rebuild missing data before reading it. Card and equipment unlock lists are stored
 * as strings from LockCardModel and LockEquipModel and are regenerated from table data when empty.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class OptionData
{
    public bool isMusic;
    public bool isEffect;

    public int saveVerison; //保存版本
    public string gameVerison;  //游戏版本

    public bool[] teachArray;     // 标记对应关卡教学有没有操作过
    public bool[] finishArray;    // 标记对应关卡是否通关过
    public bool[] openUpArray;    // 标记对应关卡是否开过突破了
    public int[] upLevelArray;    // 标记对应关卡突破状态

    public bool isSeeBoss;       // 是否偷看过BOSS
    public int[] startAwardArray; // 起初的卡牌奖励
    public bool isShake = true;

    public string lockCardData;
    public string lockEquipData;

    public int dayNum;
    public int dayGiftNum;
    public int dayEquipId;

    #region 工厂方法
    public OptionData()
    {
    }
    /// <summary>
    /// Load returns whatever the file deserializes to and does not run Init.
    /// </summary>
    public static OptionData Create()
    {
        if (IsCreate())
            return OptionData.Load();
        else
        {
            OptionData optionData = new OptionData();
            optionData.Init();
            return optionData;
        }
    }

    public void Init()
    {
        isMusic = true;
        isEffect = true;
        isSeeBoss = false;
        isShake = true;
        // Teach data is reset first because ReSetHeroData reads the length of teachArray.
        this.ReSetTeach();
        this.ReSetHeroData();
        this.ResetAwardArray();
        // Each reset call also saves on its own, so Init writes the file several times.
        this.Save();
    }
    #endregion

    #region 功能方法
    public void SetDayEquip(int id) {
        dayEquipId = id;
        Save();
    }

    public int GetDayEquip() {
        return dayEquipId;
    }

    public void SetDayNum(int day) {
        dayNum = day;
        Save();
    }

    public int GetDayNum() {
        return dayNum;
    }

    public void SetDayGiftNum(int num) {
        dayGiftNum = num;
        Save();
    }

    public void ReduceDayGiftNum() {
        // Stops at 0, but saves even when nothing changed.
        if (dayGiftNum > 0) {
            dayGiftNum--;
        }
        Save();
    }

    public int GetDayGiftNum() {
        return dayGiftNum;
    }

    //设置基础卡牌
    public void SetBaseLockCard() {
        // Rebuilds from an empty string, opens each TCard whose isJiChu is above 0, and stores the
        // model's string form through SetLockCardData, which saves.
        this.lockCardData = string.Empty;
        LockCardModel lockCardModel = LockCardModel.Create(this.lockCardData);
        foreach (KeyValuePair<int, TCard> kv in TableData.TCardData) {
            if (kv.Value.isJiChu > 0) {
                lockCardModel.SetCardState(kv.Key, eCardLockState.open);
            }
        }
        this.SetLockCardData(lockCardModel.ToStringData());
    }
    public void SetLockCardData(string data) {
        this.lockCardData = data;
        this.Save();
    }
    public string GetLockCardData() {
        // A null or empty string triggers the rebuild, which also saves, before the value is
        // returned.
        if (this.lockCardData == null || this.lockCardData.Length == 0) {
            SetBaseLockCard();
        }
        return this.lockCardData;
    }

    public void SetBaseLockEquip() {
        this.lockEquipData = string.Empty;
        LockEquipModel lockEquipModel = LockEquipModel.Create(this.lockEquipData);
        foreach (KeyValuePair<int, TEquip> kv in TableData.TEquipData) {
            // Only equipment whose table type equals eEquipType.hero (1) starts open.
            if (kv.Value.type == (int)eEquipType.hero) {
                lockEquipModel.SetEquipState(kv.Key, eCardLockState.open);
            }
        }
        this.SetLockEquipData(lockEquipModel.ToStringData());
    }
    public void SetLockEquipData(string data) {
        this.lockEquipData = data;
        this.Save();
    }
    public string GetLockEquipData() {
        if (this.lockEquipData == null || this.lockEquipData.Length == 0) {
            SetBaseLockEquip();
        }
        return this.lockEquipData;
    }

    public int[] GetStartAwardArray()
    {
        // Refills with three zero slots when the stored array is empty.
        if (this.startAwardArray.Length == 0)
        {
            this.ResetAwardArray();
        }
        return this.startAwardArray;
    }
    public void SetStartAwardArray(List<int> cardIDList)
    {
        // Copies by position, and slots past cardIDList.Count keep their old values; the array
        // holds three slots.
        for (int i = 0; i < cardIDList.Count; i++)
        {
            this.startAwardArray[i] = cardIDList[i];
        }
        this.Save();
    }
    public void ResetAwardArray()
    {
        this.startAwardArray = new int[3];
        for (int i = 0; i < this.startAwardArray.Length; i++)
        {
            this.startAwardArray[i] = 0;
        }
        this.Save();
    }


    public void SetSeeBoss(bool isSee)
    {
        this.isSeeBoss = isSee;
        this.Save();
    }
    public bool GetSeeBoss()
    {
        return this.isSeeBoss;
    }

    public void SetUpLevel(int heroID, int level)
    {
        // heroID % 10 - 1 maps the last decimal digit to a slot: hero 12 gives 2 - 1 = slot 1, so
        // digits 1 to 9 reach slots 0 to 8.
        this.upLevelArray[(heroID % 10 - 1)] = level;
        this.Save();
    }
    public int GetUpLevel(int heroID)
    {
        if (upLevelArray == null)
        {
            // The rebuild resets all three hero arrays, isSeeBoss and the award slots, not only
            // upLevelArray.
            this.ReSetHeroData();
        }
        return this.upLevelArray[(heroID % 10 - 1)];
    }


    public void SetOpenUp(int heroID, bool isOpen)
    {
        this.openUpArray[(heroID % 10 - 1)] = isOpen;
        this.Save();
    }
    public bool GetOpenUp(int heroID)
    {
        if (this.openUpArray == null)
        {
            this.ReSetHeroData();
        }
        return this.openUpArray[(heroID % 10 - 1)];
    }

    public void ReSetHeroData()
    {
        // Each hero array gets 30 slots to match teachArray, and isSeeBoss and the award slots are
        // reset along with them.
        this.finishArray = new bool[30];
        this.openUpArray = new bool[30];
        this.upLevelArray = new int[30];
        for (int i = 0; i < this.teachArray.Length; i++)
        {
            this.finishArray[i] = false;
            this.openUpArray[i] = false;
            this.upLevelArray[i] = 0;
        }
        this.isSeeBoss = false;
        this.ResetAwardArray();
        this.Save();
    }

    public void SetFinishLevel(int heroID)
    {
        this.finishArray[(heroID % 10 - 1)] = true;
        this.Save();
    }
    public bool GetFinishLevel(int heroID)
    {
        if (this.finishArray == null)
        {
            ReSetHeroData();
        }
        return this.finishArray[(heroID % 10 - 1)];
    }


    //设置教学数据
    public void ReSetTeach()
    {
        this.teachArray = new bool[30];
        for (int i = 0; i < this.teachArray.Length; i++)
        {
            this.teachArray[i] = false;
        }
        this.Save();
    }
    //检查教学是否走过
    public bool CheckTeach(int index)
    {
        // index selects one of the 30 teach slots, 0 to 29.
        return this.teachArray[index];
    }
    public void FinishTeach(int index)
    {
        this.teachArray[index] = true;
        this.Save();
    }


    public void SetMusic(bool pRet)
    {
        this.isMusic = pRet;
        this.Save();
    }
    public bool GetMusic()
    {
        return this.isMusic;
    }


    public void SetEffect(bool pRet)
    {
        this.isEffect = pRet;
        this.Save();
    }
    public bool GetEffect()
    {
        return this.isEffect;
    }

    public static bool IsCreate()
    {
        // Checks only that the file exists, not that its contents parse.
        string dataPath = Application.persistentDataPath + "/option.dat";
        if (File.Exists(dataPath))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Save()
    {
        // JsonUtility writes this object's public fields, so all options, arrays and unlock
        // strings are rewritten together.
        string jsonStr = JsonUtility.ToJson(this);
        string dataPath = Application.persistentDataPath + "/option.dat";
        File.WriteAllText(dataPath, jsonStr);
    }

    public static OptionData Load()
    {
        string dataPath = Application.persistentDataPath + "/option.dat";
        // Throws if option.dat is missing, so callers check IsCreate first, as Create does.
        string jsonStr = File.ReadAllText(dataPath);
        OptionData optionData = JsonUtility.FromJson<OptionData>(jsonStr);
        return optionData;
    }

    public static void Clear()
    {
        string dataPath = Application.persistentDataPath + "/option.dat";
        // After deletion the next Create rebuilds defaults; File.Delete does not throw when the
        // file is already gone.
        File.Delete(dataPath);
    }

    #endregion
}
