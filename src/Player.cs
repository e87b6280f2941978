/*
 * Builds one run's player state from the save in Game.heroData and the game tables, then keeps the
 * save and the top bar in step as health, gems, cards and equipment change. Create sets heroID
 * before calling Init, because Init reads that hero's table row. Init parses the saved deck, adds
 * the hero's starting equipment if EquipControl holds none, and fills the pools of cards and
 * equipment that can still be gained. Most change methods write Game.heroData, plus unlock data in
 * Game.optionData, then refresh Game.topUi. GetEquip also applies pickup effects through
 * SetHpToSave, ChangeGem and UpLvCard.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家：本局的英雄、牌组和装备，改变后存入HeroData
/// </summary>
public class Player
{
    /// <summary>
    /// Row key into TableData.TUnitData for the starting equipment, and the owner value matched
    /// when AllCardList is filled.
    /// </summary>
    public int heroID;
    //战斗中的英雄
    public HeroUnit heroUnit;
    //装备管理器
    public EquipControl equipControl;
    //拥有的卡牌
    public List<CardModel> ownCardList;
    //本局可以获得的卡牌：该英雄的1级卡牌（不含基础卡牌）
    public List<int> AllCardList;
    //本局可以获得的装备：普通、稀有、首领装备（不含已拥有的）
    public List<int> AllEquipList;

    public static Player Create(int heroID)
    {
        Player player = new Player();
        player.heroID = heroID;
        // Init must run after heroID is set, since it reads TUnitData[heroID] and filters cards by
        // it.
        player.Init();
        return player;
    }

    public void Init()
    {
        ownCardList = new List<CardModel>();
        // Skipped when the saved string is empty, so Split never yields a lone empty entry to
        // parse.
        if (Game.heroData.ownCard.Length > 0)
        {
            string[] cardArr = Game.heroData.ownCard.Split(';');
            for (int i = 0; i < cardArr.Length; i++)
            {
                // Each entry is parsed as a float and cast to int, so "12.0" becomes 12; the
                // string's order becomes the deck order.
                ownCardList.Add(CardModel.Create((int)float.Parse(cardArr[i])));
            }
        }

        equipControl = EquipControl.Create();
        //新的一局，获得英雄的初始装备
        string equipGroup = TableData.TUnitData[heroID].EquipGroup;
        // Starting equipment is added only when the control holds none, so equipment already held
        // is not added again.
        if (equipControl.equipDic.Count == 0 && equipGroup.Length > 0)
        {
            string[] equipArr = equipGroup.Split(';');
            for (int i = 0; i < equipArr.Length; i++)
            {
                equipControl.AddEquip((int)float.Parse(equipArr[i]));
            }
        }

        AllCardList = new List<int>();
        foreach (KeyValuePair<int, TCard> kv in TableData.TCardData)
        {
            // The last decimal digit of a card id acts as its level: 1231 % 10 == 1 passes here,
            // and UpLvCard's cardID + 1 gives 1232; isJiChu == 0 leaves out basic cards.
            if (kv.Value.owner == heroID && kv.Value.id % 10 == 1 && kv.Value.isJiChu == 0)
            {
                AllCardList.Add(kv.Key);
            }
        }

        AllEquipList = new List<int>();
        foreach (KeyValuePair<int, TEquip> kv in TableData.TEquipData)
        {
            int type = kv.Value.type;
            // Only the normal, rare and boss types enter the pool, and any id EquipControl already
            // holds is left out.
            if ((type == (int)eEquipType.normal || type == (int)eEquipType.rare || type == (int)eEquipType.boss)
                && equipControl.GetEquip(kv.Key) == null)
            {
                AllEquipList.Add(kv.Key);
            }
        }
    }

    /// <summary>
    /// 改变宝石数量
    /// </summary>
    public void ChangeGem(int num)
    {
        Game.heroData.gemNum += num;
        Game.heroData.Save();
        Game.topUi.UpdateInfo();
    }

    /// <summary>
    /// 改变当前生命（不超过最大生命）并存档
    /// </summary>
    public void ChangeHp(int num)
    {
        // Clamped to the range 0..maxHp: with 70/80, a change of +20 gives 90 and is cut to 80,
        // while -100 gives -30 and is raised to 0.
        int nowHp = Game.heroData.nowHp + num;
        if (nowHp > Game.heroData.maxHp)
        {
            nowHp = Game.heroData.maxHp;
        }
        if (nowHp < 0)
        {
            nowHp = 0;
        }
        // Only the current value changes here; maxHp is written back unchanged.
        SetHpToSave(nowHp, Game.heroData.maxHp);
    }

    /// <summary>
    /// 战斗中生命改变，只刷新显示，战斗结束时再存档
    /// </summary>
    public void UpdateHp(int nowHp, int maxHp)
    {
        Game.topUi.UpdateHp(nowHp, maxHp);
    }

    /// <summary>
    /// 设置生命并存档
    /// </summary>
    public void SetHpToSave(int nowHp, int maxHp)
    {
        Game.heroData.nowHp = nowHp;
        Game.heroData.maxHp = maxHp;
        Game.heroData.Save();
        // UpdateInfo reads the values back from Game.heroData to redraw the bar.
        Game.topUi.UpdateInfo();
    }

    /// <summary>
    /// 获得卡牌到牌组，并在图鉴中解锁
    /// </summary>
    public void GetCardToOwnGroup(List<int> cardIDList)
    {
        // Ids are handled in list order, and a repeated id adds another copy.
        for (int i = 0; i < cardIDList.Count; i++)
        {
            int cardID = cardIDList[i];
            int type = TableData.TCardData[cardID].type;
            //祈祷项链：不会再获得诅咒牌
            if (type == (int)eHeroCardType.ZuZhou && equipControl.CheckEquip(406))
            {
                // A skipped curse card is neither added to the deck nor unlocked.
                continue;
            }
            //星盘、灯笼：获得战术/能力牌时自动升级
            if (cardID % 10 != ConfigData.cardMaxLv && ((type == (int)eHeroCardType.ZhanShu && equipControl.GetEquip(354) != null)
                || (type == (int)eHeroCardType.NengLi && equipControl.GetEquip(355) != null)))
            {
                // Raises the card one level, for example 2041 to 2042; a card already at
                // ConfigData.cardMaxLv keeps its id.
                cardID++;
            }
            ownCardList.Add(CardModel.Create(cardID));
            // Unlocks the id actually added, which may be the upgraded one.
            Game.lockCardModel.SetCardState(cardID, eCardLockState.open);
        }
        // Unlock data and the deck are saved once, after the loop, even if every card was skipped.
        Game.optionData.SetLockCardData(Game.lockCardModel.ToStringData());
        Game.heroData.SetOwnCard(ownCardList);
        Game.topUi.UpdateInfo();
    }

    /// <summary>
    /// 从牌组移除一张卡牌，isShowAni为是否播放移除动画
    /// </summary>
    public void RemoveCard(int cardID, bool isShowAni = false)
    {
        // Only the first card with a matching id is removed; if none matches, the deck is saved
        // unchanged.
        for (int i = 0; i < ownCardList.Count; i++)
        {
            if (ownCardList[i].id == cardID)
            {
                ownCardList.RemoveAt(i);
                break;
            }
        }
        Game.heroData.SetOwnCard(ownCardList);
        Game.topUi.UpdateInfo();

        if (isShowAni)
        {
            GetCardListModel model = GetCardListModel.Create(eGetType.removeCard);
            model.AddCard(cardID);
            Game.layerRoot.OpenLayer(eLayerTag.GetCardLayer, model);
        }
    }

    /// <summary>
    /// 牌组中的一张卡牌升级
    /// </summary>
    public void UpLvCard(int cardID)
    {
        for (int i = 0; i < ownCardList.Count; i++)
        {
            if (ownCardList[i].id == cardID)
            {
                // Replaced at the same index, so deck order is kept; no level check is made here,
                // and the caller in GetEquip passes only cards below ConfigData.cardMaxLv.
                ownCardList[i] = CardModel.Create(cardID + 1);
                break;
            }
        }
        // The next level is unlocked even if no card in the deck matched.
        Game.lockCardModel.SetCardState(cardID + 1, eCardLockState.open);
        Game.optionData.SetLockCardData(Game.lockCardModel.ToStringData());
        // The top bar is not refreshed because the card count is unchanged.
        Game.heroData.SetOwnCard(ownCardList);
    }

    /// <summary>
    /// 获得装备，之后不会再出现，并在图鉴中解锁
    /// </summary>
    public void GetEquip(int equipID)
    {
        equipControl.AddEquip(equipID);
        // List.Remove does nothing if the id is not in the pool.
        AllEquipList.Remove(equipID);
        Game.lockEquipModel.SetEquipState(equipID, eCardLockState.open);
        Game.optionData.SetLockEquipData(Game.lockEquipModel.ToStringData());
        Game.topUi.UpdateEquip();

        //拾取时的效果
        EquipModel equip = equipControl.GetEquip(equipID);
        switch (equipID)
        {
            //饼干、罐头、龙之心：最大生命提升
            case 218:
            case 346:
            case 401:
                // Current and maximum rise by the same amount: 50/80 with parameter 10 gives
                // 60/90.
                SetHpToSave(Game.heroData.nowHp + equip.getParam(0), Game.heroData.maxHp + equip.getParam(0));
                break;
            //诅咒手套：获得时，生命上限降低
            case 349:
                int maxHp = Game.heroData.maxHp - equip.getParam(1);
                // The maximum drops by parameter 1 and current health is capped to it: 80/80 with
                // 10 gives 70/70, while 40/80 gives 40/70.
                SetHpToSave(System.Math.Min(Game.heroData.nowHp, maxHp), maxHp);
                break;
            //金元宝：获得晶石
            case 301:
                ChangeGem(equip.getParam(0));
                break;
            //抛光石、海螺：随机升级攻击/防御牌
            case 229:
            case 230:
                int cardType = (int)(equipID == 229 ? eHeroCardType.GongJi : eHeroCardType.FangYu);
                // Candidates are cards of the chosen type that are below ConfigData.cardMaxLv.
                List<CardModel> upList = ownCardList.FindAll(card => card.tableData.type == cardType && card.id % 10 != ConfigData.cardMaxLv);
                // Upgrades up to parameter 0 distinct picks and stops early if no candidates
                // remain; a parameter of 2 with one candidate upgrades only one card.
                for (int i = 0; i < equip.getParam(0) && upList.Count > 0; i++)
                {
                    CardModel upCard = upList[UnityEngine.Random.Range(0, upList.Count)];
                    // Removed from the candidate list so the same pick cannot be drawn twice.
                    upList.Remove(upCard);
                    UpLvCard(upCard.id);
                }
                break;
        }
    }

    /// <summary>
    /// 战斗中的牌组
    /// </summary>
    public List<CardModel> GetOwnCardList()
    {
        // Returns the live list rather than a copy, so changes a caller makes affect the deck
        // itself.
        return ownCardList;
    }

    /// <summary>
    /// 打乱牌组顺序并存档（进入战斗房间时）
    /// </summary>
    public void RandOwnCardList()
    {
        Tools.ListRandom(ownCardList);
        // Saved after shuffling so the stored order matches the shuffled deck.
        Game.heroData.SetOwnCard(ownCardList);
    }
}
