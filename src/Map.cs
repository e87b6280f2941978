/*
 * Builds, saves and restores the branching room map for each section of a run, and moves the
 * player through its rooms. CreateMap lays out a 16 by 7 grid, links each room to rooms in the
 * next row, assigns room types and opens row 0. The node objects live in mapModel.mapNodeList, and
 * nodeArray indexes the same objects by row and column. EnterRoom records the chosen room and
 * switches scene. The scenes then call GetShopModel or GetBattleRoomData, which roll contents once
 * and cache them in Game.heroData so a reload shows the same result. FinishRoom opens the next
 * rooms, clears the per-room event and enemy choices, and starts a new map after a boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map
{
    /// <summary>
    /// The persisted map. Each node's index field equals its position in mapNodeList, and that
    /// position is what Game.heroData.chooseIndex stores.
    /// </summary>
    public MapModel mapModel;
    /// <summary>
    /// The room the player is in, set by EnterRoom or restored from chooseIndex. GetEnemyGroup
    /// reads its type, so it must be set before battle data is generated.
    /// </summary>
    public MapNodeModel nodeModel;
    /// <summary>
    /// Reward data for the current room, either loaded from heroData or built by GetBattleRoomData.
    /// </summary>
    public SaveBattleModel battleModel;
    /// <summary>
    /// Stock for the current shop room, either loaded from heroData or built by GetShopModel.
    /// </summary>
    public ShopModel shopModel;
    /// <summary>
    /// Grid size used by CreateMap. Several literals below (columns 3 and 6, row 8) assume these 16
    /// rows and 7 columns.
    /// </summary>
    private int mapRow = 16;
    private int mapCol = 7;
    /// <summary>
    /// Half-width in pixels of the random offset added to each node's drawn position.
    /// </summary>
    private int randomScope = 40;
    /// <summary>
    /// Limits on rooms per generated row. Row 0 uses Random.Range(rowMin, rowMax), which excludes
    /// the maximum, so it gets 2 to 4 rooms. Later rows add 1 to the maximum and can reach 5.
    /// </summary>
    private int rowMax = 5;
    private int rowMin = 2;
    /// <summary>
    /// During generation a cell holds 1 for a room and 0 for an empty cell. After type assignment
    /// an occupied cell holds the int value of its eRoomType. Only CreateMap writes it; the load
    /// path in Init leaves it as allocated.
    /// </summary>
    public int[,] mapArray = new int[16,7];
	/// <summary>
	/// Row/column lookup of the node objects in mapModel.mapNodeList, null where a cell has no
	/// room.
	/// </summary>
	public MapNodeModel[,] nodeArray = new MapNodeModel[16,7];

    public Map()
    {

    }

    /// <summary>
    /// Init reads the saved map from Game.heroData, so hero data must be loaded before Create is
    /// called.
    /// </summary>
    public static Map Create()
    {
        Map map = new Map();
        map.Init();
        return map;
    }

    public void Init()
    {
        mapModel = Game.heroData.GetMapData();
        // With no saved map, a new one is generated. CreateMap stores it with SetMapData and fills
        // nodeArray itself.
        if(mapModel==null)
        {
            CreateMap();
        }
        else
        {
            // Rebuilds the grid lookup from the saved list so the node objects can be reached by
            // row and column.
            for(int i=0; i<mapModel.mapNodeList.Count; i++)
            {
                MapNodeModel nodeModel = mapModel.mapNodeList[i];
                nodeArray[nodeModel.row, nodeModel.col] = nodeModel;
            }

            // A negative chooseIndex means no room of this map has been entered yet. FinishRoom
            // sets -1 when a section changes.
            if (Game.heroData.chooseIndex >= 0)
            {
                nodeModel = mapModel.mapNodeList[Game.heroData.chooseIndex];
            }
        }
    }
	
	/// <summary>
	/// Difficulty level is 1, plus the rooms of earlier sections, plus the selected nodes of this
	/// map. For example, if maxRoomNum were 15, section 2 with three selected nodes gives 1 + 15 +
	/// 3 = 19. GetEnemyGroup filters groups by this value.
	/// </summary>
	public int GetLevel()
	{
		int level = 1;
        level += (Game.heroData.section - 1) * ConfigData.maxRoomNum;
        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
			// Only nodes in state selected are counted. This class sets nodes to open but never to
			// selected.
			if (mapModel.mapNodeList[i].state==eMapNodeState.selected)
            {
                level++;
            }
        }
		return level;
	}

    public void EnterRoom(MapNodeModel theModel)
    {
        // Storing the node's list index lets Init restore nodeModel after a reload.
        this.nodeModel = theModel;
        Game.heroData.chooseIndex = nodeModel.index;
        // 0 means the room still has to be cleared. Shop, fire and box rooms count as finished as
        // soon as they are entered.
        Game.heroData.isFinishRoom = 0;
        if (nodeModel.type == eRoomType.shop)
        {
            Game.heroData.isFinishRoom = 1;
        }
		if (nodeModel.type == eRoomType.fire)
		{
			Game.heroData.isFinishRoom = 1;
		}
        if (nodeModel.type == eRoomType.box)
        {
            Game.heroData.isFinishRoom = 1;
        }

        // The map type is stored first. The unknown branch below may overwrite it with the
        // resolved type, and AddRoomArray at the end records whichever value was stored last.
        Game.heroData.SetRoomType((int)nodeModel.type);
		// Clears the previous room's cached fire, box, shop and battle data. Without this,
		// GetShopModel and GetBattleRoomData would return the last room's contents instead of
		// rolling new ones.
		Game.heroData.SetFireData(false);
        Game.heroData.SetBoxData(false);
		Game.heroData.SetShopData(null);
		Game.heroData.SetBattleData(null);
        switch (nodeModel.type)
        {
            // Enemy and elite share the battle scene. GetBattleRoomData tells them apart through
            // heroData.roomType.
            case eRoomType.enemy:
            case eRoomType.elite:
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.battle);
                break;
            case eRoomType.boss:
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.battle);
                Game.optionData.SetSeeBoss(true);
                break;
            case eRoomType.box:
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.box);
                break;
            case eRoomType.fire:
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.fire);
                break;
            case eRoomType.shop:
                Game.sceneMgr.runningScene.ChangeScene(eSceneTag.shop);
                break;
            case eRoomType.unknow:
                // Unknown rooms are resolved with two rolls of 0 to 99. If the first roll is below
                // eventOtherPer, the room becomes a fight, shop or box. Otherwise it stays an
                // event room.
                int rand = Random.Range(0, 100);
                if(rand<ConfigData.eventOtherPer)
                {
                    // The second roll uses cumulative thresholds. For example, if eventEnemyPer
                    // were 40 and eventShopPer 70, the result is a fight 40% of the time, a shop
                    // 30% and a box 30%.
                    rand = Random.Range(0, 100);
                    if(rand<ConfigData.eventEnemyPer)
                    {
                        //随机战斗
                        if (Game.player.equipControl.CheckEquip(222))
                        {
                            Game.heroData.SetRoomType((int)eRoomType.unknow);
                            Game.sceneMgr.runningScene.ChangeScene(eSceneTag.Event);
                        }
                        else
                        {
                            // The stored type becomes enemy so GetBattleRoomData builds fight
                            // rewards. The node's own type stays unknow, which GetEnemyGroup maps
                            // to enemy.
                            Game.heroData.SetRoomType((int)eRoomType.enemy);
                            Game.sceneMgr.runningScene.ChangeScene(eSceneTag.battle);
                        }  
                    }
                    else if(rand<ConfigData.eventShopPer)
                    {
                        //随机商店
                        Game.heroData.SetRoomType((int)eRoomType.shop);
                        Game.sceneMgr.runningScene.ChangeScene(eSceneTag.shop);
                    }
                    else
                    {
                        //随机宝箱
                        Game.heroData.SetRoomType((int)eRoomType.box);
                        Game.sceneMgr.runningScene.ChangeScene(eSceneTag.box);
                    }
                }
                else
                {
                    Game.heroData.SetRoomType((int)eRoomType.unknow);
                    Game.sceneMgr.runningScene.ChangeScene(eSceneTag.Event);
                }                
                break;
        }
        // Reads the type back so the history records the resolved room, not the map symbol.
        Game.heroData.AddRoomArray(Game.heroData.GetRoomType());
        Game.heroData.Save();
    }

	public void GetShopModel()
	{
		// A saved shop for this room is reused, so leaving and reloading shows the same stock.
		// EnterRoom clears it for each new room.
		shopModel = Game.heroData.GetShopData();
		if(shopModel!=null)
		{
			return;
		}
		
		shopModel = ShopModel.Create();
		shopModel.section = Game.heroData.section;
		shopModel.index = Game.heroData.chooseIndex;
        // Discount is a percentage. Equipment 303 lowers it by its first parameter: a parameter of
        // 20 makes prices 80% of their roll.
        int discount = 100;
        EquipModel equipModel = Game.player.equipControl.GetEquip(303);
        if (equipModel!=null)
        {
            discount -= equipModel.getParam(0);
        }
		//取得牌
		Tools.ListRandom(Game.player.AllCardList);
		int getNum = 0;
		for(int i=0; i<Game.player.AllCardList.Count; i++)
		{
			int id = Game.player.AllCardList[i];            
            // With equipment 304, each card has a first-parameter percent chance to be replaced by
            // id + 1. GetBattleRoomData uses the same id + 1 form for level-1 reward cards.
            // Quality is then looked up on the replaced id.
            EquipModel equipModel2 = Game.player.equipControl.GetEquip(304);
            if(equipModel2!=null)
            {
                int randUpgrade = Random.Range(0, 100);
                if(randUpgrade< equipModel2.getParam(0))
                {
                    id += 1;
                }
            }
            int cardQuality = TableData.TCardData[id].quality;
            // Slots fill by quality in order: the first three cards of quality 1, the next two of
            // quality 2, then quality 3 until shopCardNum is reached. Cards of the wrong quality
            // for the current slot are skipped. With shopCardNum 7 this gives 3 + 2 + 2.
            if(getNum<3)
            {
                if(cardQuality==1)
                {
                    // The price is a roll from that quality's row of cardBuyPrice, scaled by the
                    // discount and truncated. For example, a roll of 60 with discount 80 gives
                    // (int)(4800 / 100f) = 48.
                    int price = (int)(Random.Range(ConfigData.cardBuyPrice[cardQuality - 1, 0], ConfigData.cardBuyPrice[cardQuality - 1, 1]) * discount / 100f);
                    bool isBuy = false;
                    ShopObjModel objModel = ShopObjModel.Create(id, price, isBuy);
                    shopModel.AddCardObj(objModel);
                    getNum++;
                }
            }
            else if(getNum<5)
            {
                if(cardQuality==2)
                {
                    int price = (int)(Random.Range(ConfigData.cardBuyPrice[cardQuality - 1, 0], ConfigData.cardBuyPrice[cardQuality - 1, 1]) * discount / 100f);
                    bool isBuy = false;
                    ShopObjModel objModel = ShopObjModel.Create(id, price, isBuy);
                    shopModel.AddCardObj(objModel);
                    getNum++;
                }
            }
            else
            {
                if (cardQuality == 3)
                {
                    int price = (int)(Random.Range(ConfigData.cardBuyPrice[cardQuality - 1, 0], ConfigData.cardBuyPrice[cardQuality - 1, 1]) * discount / 100f);
                    bool isBuy = false;
                    ShopObjModel objModel = ShopObjModel.Create(id, price, isBuy);
                    shopModel.AddCardObj(objModel);
                    getNum++;
                }
            }

			// Stops once the shop is full. If the list runs out first, the shop holds fewer cards.
			if(getNum==ConfigData.shopCardNum)
			{
				break;
			}
		}
		
		//取得装备
		Tools.ListRandom(Game.player.AllEquipList);
		getNum = 0;
		for(int i=0; i<Game.player.AllEquipList.Count; i++)
		{
			int id = Game.player.AllEquipList[i];
			// An equipment's table type serves as its quality here. The first two picks must be
			// type 2 and the rest type 3, until shopEquipNum is reached.
			int quality = TableData.TEquipData[id].type;
			if(getNum<2)
			{
				if(quality==2)
				{
					// equipBuyPrice rows start at type 2, so type 2 uses row 0 and type 3 uses row
					// 1.
					int price = (int)(Random.Range(ConfigData.equipBuyPrice[quality-2, 0], ConfigData.equipBuyPrice[quality-2, 1]) * discount / 100f);
                    
                    bool isBuy = false;
                    ShopObjModel objModel = ShopObjModel.Create(id, price, isBuy);
                    shopModel.AddEquipObj(objModel);
					getNum++;
				}
			}
			else 
			{
				if(quality==3)
				{
					int price = (int)(Random.Range(ConfigData.equipBuyPrice[quality-2, 0], ConfigData.equipBuyPrice[quality-2, 1]) * discount / 100f);
                    
					bool isBuy = false;
					ShopObjModel objModel = ShopObjModel.Create(id, price, isBuy);
					shopModel.AddEquipObj(objModel);
					getNum++;
				}
			}

			if(getNum==ConfigData.shopEquipNum)
			{
				break;
			}
		}
		
		// Caches the stock so later calls for this room return it unchanged.
		Game.heroData.SetShopData(shopModel);
	}

    public void GetBattleRoomData()
    {
        // Saved rewards are reused so a reload cannot reroll them. EnterRoom clears them for each
        // new room.
        battleModel = Game.heroData.GetBattleData();
        if(battleModel!=null)
        {
            return;
        }

        Game.player.RandOwnCardList();
        // This is the type stored by EnterRoom, which for an unknown room is the resolved type,
        // not the node's type.
        eRoomType roomType = (eRoomType)Game.heroData.roomType;
        
        battleModel = SaveBattleModel.Create();
        battleModel.section = Game.heroData.section;
        battleModel.index = Game.heroData.chooseIndex;

        if(roomType==eRoomType.enemy||roomType==eRoomType.elite||roomType==eRoomType.boss)
        {
            // Only fight rooms get an enemy group. GetEnemyGroup may reuse the group saved in
            // heroData.
            battleModel.groupID = GetEnemyGroup();
        }        

        battleModel.roomType = roomType;

        // Numbers each award in the order it is added to battleModel.
        int awardItemIndex = 0;
        if(roomType==eRoomType.enemy || roomType == eRoomType.elite || roomType == eRoomType.boss)
        {
            // Gem multiplier. Equipment 224 adds its first parameter as a percent, and an upLevel
            // above 19 multiplies the total by 0.75. With a parameter of 50 and upLevel 20: 1.5 ×
            // 0.75 = 1.125, so a roll of 20 gives (int)22.5 = 22 gems.
            float gemAddPer = 1f;
            EquipModel gemModel = Game.player.equipControl.GetEquip(224);
            if(gemModel != null)
            {
                gemAddPer = gemModel.getParam(0) / 100f + gemAddPer;
            }

            SaveAwardItemModel awardItemModel = SaveAwardItemModel.Create();
            awardItemModel.index = awardItemIndex;
            awardItemModel.itemType = eAwardItemType.gem;
            int upLevel = Game.heroData.GetUpLevel();
            if(upLevel>19)
            {
                gemAddPer = gemAddPer * 0.75f;
            }
            if (roomType == eRoomType.enemy)
            {
                awardItemModel.value = Random.Range(ConfigData.enemyWinGemMin, ConfigData.enemyWinGemMax);
            }            
            else if(roomType == eRoomType.elite)
            {
                awardItemModel.value = Random.Range(ConfigData.eliteWinGemMin, ConfigData.eliteWinGemMax);
            }
            else if(roomType == eRoomType.boss)
            {
                awardItemModel.value = Random.Range(ConfigData.BossWinGemMin, ConfigData.BossWinGemMax);
            }
            awardItemModel.value = (int)(awardItemModel.value * gemAddPer);
            awardItemIndex++;
            battleModel.AddAwardItem(awardItemModel);
        }
        else if(roomType==eRoomType.box)
        {
            // A box room gets a fixed gem award equal to the first parameter of equipment 227, but
            // only if the player has that equipment.
            EquipModel gemModel = Game.player.equipControl.GetEquip(227);
            if(gemModel!=null)
            {
                SaveAwardItemModel awardItemModel = SaveAwardItemModel.Create();
                awardItemModel.index = awardItemIndex;
                awardItemModel.itemType = eAwardItemType.gem;
                awardItemModel.value = gemModel.getParam(0);
                awardItemIndex++;
                battleModel.AddAwardItem(awardItemModel);
            }            
        }

        if(roomType==eRoomType.elite)
        {
            // Starts from eliteEquipNum awards. CheckEquip(403, checkModel) receives the model,
            // and the loop runs for whatever value it holds after that call.
            CheckEquipModel checkModel = CheckEquipModel.Create(ConfigData.eliteEquipNum);
            Game.player.equipControl.CheckEquip(403, checkModel);

            Tools.ListRandom(Game.player.AllEquipList);
            int getNum = 0;
            for (int e = 0; e < checkModel.value; e++)
            {
                SaveAwardItemModel awardItemModel = SaveAwardItemModel.Create();
                awardItemModel.index = awardItemIndex;
                awardItemModel.itemType = eAwardItemType.equip;
                eEquipType randEquipType = eEquipType.normal;
                // Each award rolls its own kind: rare if the roll of 0 to 99 is below
                // eliteRarePer, otherwise normal.
                int rand = Random.Range(0, 100);
                if (rand < ConfigData.eliteRareEquipPer)
                {
                    randEquipType = eEquipType.rare;
                }
                // Takes the (getNum + 1)-th equipment of the rolled kind in the shuffled list. The
                // counter is shared across kinds: if award 0 is normal and award 1 is rare, they
                // take the 1st normal and the 2nd rare. With no match at that position, value
                // keeps the default that SaveAwardItemModel.Create gave it.
                int listIndex = 0;
                for (int i = 0; i < Game.player.AllEquipList.Count; i++)
                {
                    int equipID = Game.player.AllEquipList[i];
                    TEquip equipData = TableData.TEquipData[equipID];

                    if (equipData.type == (int)randEquipType)
                    {
                        listIndex++;
                    }
                    if (listIndex == getNum+1)
                    {
                        awardItemModel.value = equipID;
                        break;
                    }
                }

                awardItemIndex++;
                getNum++;
                battleModel.AddAwardItem(awardItemModel);
            }
        }

        if (roomType==eRoomType.enemy || roomType == eRoomType.elite || roomType == eRoomType.boss)
        {
            SaveAwardItemModel awardItemModel = SaveAwardItemModel.Create();
            awardItemModel.index = awardItemIndex;
            // Card-choice award. Enemy and elite rooms roll a quality and a level for each slot;
            // boss rooms offer yellow cards only.
            awardItemModel.itemType = eAwardItemType.chooseCard;
            if (roomType == eRoomType.enemy || roomType == eRoomType.elite)
            {
                // Qualities come from this section's row of floorCardQuality as cumulative
                // thresholds. For example, if the thresholds were 60 and 90, a slot would be gray
                // 60% of the time, blue 30% and yellow 10%.
                List<int> cardQualityList = new List<int>();
                for (int i = 0; i < ConfigData.awardCardNum; i++)
                {
                    int rand = Random.Range(0, 100);
                    if (rand < ConfigData.floorCardQuality[battleModel.section - 1, 0])
                    {
                        cardQualityList.Add((int)eCardQualityType.gray);
                    }
                    else if (rand < ConfigData.floorCardQuality[battleModel.section - 1, 1])
                    {
                        cardQualityList.Add((int)eCardQualityType.blue);
                    }
                    else
                    {
                        cardQualityList.Add((int)eCardQualityType.yellow);
                    }
                }

                // Each slot is level 0 if its roll is below the section's floorCardLevel
                // threshold, otherwise level 1.
                List<int> cardLevelList = new List<int>();
                for (int i = 0; i < ConfigData.awardCardNum; i++)
                {
                    int rand = Random.Range(0, 100);
                    if (rand < ConfigData.floorCardLevel[battleModel.section - 1, 0])
                    {
                        cardLevelList.Add(0);
                    }
                    else
                    {
                        cardLevelList.Add(1);
                    }
                }

                // cardQualityList first holds qualities and is then overwritten in place with card
                // ids. IndexOf finds the first slot still holding this card's quality and replaces
                // it with id, or id + 1 for a level-1 slot. A filled slot no longer matches a
                // quality, so each card fills at most one slot. This depends on no card id
                // equalling a quality value.
                Tools.ListRandom(Game.player.AllCardList);
                int index = 0;
                for (int i = 0; i < Game.player.AllCardList.Count; i++)
                {
                    int id = Game.player.AllCardList[i];
                    TCard cardBase = TableData.TCardData[id];
                    int slot = cardQualityList.IndexOf(cardBase.quality);
                    if (slot >= 0)
                    {
                        if (cardLevelList[slot] == 0)
                        {
                            cardQualityList[slot] = id;
                        }
                        else
                        {
                            cardQualityList[slot] = id + 1;
                        }
                        // Counts filled slots so the scan stops as soon as every slot has a card.
                        index++;
                        if (index == ConfigData.awardCardNum)
                        {
                            break;
                        }
                    }
                }

                for (int i = 0; i < ConfigData.awardCardNum; i++)
                {
                    SaveCardModel cardModel = SaveCardModel.Create(cardQualityList[i]);
                    awardItemModel.AddCard(cardModel);
                }
            }
            else if (roomType == eRoomType.boss)
            {
                // A boss offers the first awardCardNum yellow cards in shuffled order, each at its
                // base id.
                Tools.ListRandom(Game.player.AllCardList);
                int index = 0;
                for (int i = 0; i < Game.player.AllCardList.Count; i++)
                {
                    int id = Game.player.AllCardList[i];
                    TCard cardBase = TableData.TCardData[id];
                    if (cardBase.quality == (int)eCardQualityType.yellow)
                    {
                        SaveCardModel cardModel = SaveCardModel.Create(id);
                        awardItemModel.AddCard(cardModel);
                        index++;
                        if (index == ConfigData.awardCardNum)
                        {
                            break;
                        }
                    }
                }
            }
            awardItemIndex++;
            battleModel.AddAwardItem(awardItemModel);
        }

        if(roomType==eRoomType.box|| roomType == eRoomType.boss)
        {
            SaveAwardItemModel awardItemModel = SaveAwardItemModel.Create();
            awardItemModel.index = awardItemIndex;
            // Equipment-choice award for box and boss rooms. Equipment ids are carried in
            // SaveCardModel entries.
            awardItemModel.itemType = eAwardItemType.chooseEquip;
            if(roomType==eRoomType.box)
            {
                // A box offers rare equipment, taking up to boxEquipNum ids in shuffled order.
                List<int> equipList = new List<int>();
                Tools.ListRandom(Game.player.AllEquipList);
                for (int i = 0; i < Game.player.AllEquipList.Count; i++)
                {
                    int id = Game.player.AllEquipList[i];
                    TEquip equip = TableData.TEquipData[id];
                    if(equip.type==(int)eEquipType.rare)
                    {
                        equipList.Add(id);
                        if(equipList.Count== ConfigData.boxEquipNum)
                        {
                            break;
                        }
                    }
                }
                for (int i = 0; i < ConfigData.boxEquipNum; i++)
                {
                    SaveCardModel cardModel = SaveCardModel.Create(equipList[i]);
                    awardItemModel.AddCard(cardModel);
                }
            }
            else if (roomType == eRoomType.boss)
            {
                // A boss offers equipment of type boss, taking up to bossEquipNum ids in shuffled
                // order.
                List<int> equipList = new List<int>();
                Tools.ListRandom(Game.player.AllEquipList);
                for (int i = 0; i < Game.player.AllEquipList.Count; i++)
                {
                    int id = Game.player.AllEquipList[i];
                    TEquip equip = TableData.TEquipData[id];
                    if (equip.type == (int)eEquipType.boss)
                    {
                        equipList.Add(id);
                        if (equipList.Count == ConfigData.bossEquipNum)
                        {
                            break;
                        }
                    }
                }
                for (int i = 0; i < ConfigData.bossEquipNum; i++)
                {
                    SaveCardModel cardModel = SaveCardModel.Create(equipList[i]);
                    awardItemModel.AddCard(cardModel);
                }
            }
            awardItemIndex++;
            battleModel.AddAwardItem(awardItemModel);
        }

        // Caches the rewards so the battle scene and any reload read the same set.
        Game.heroData.SetBattleData(battleModel);
    }

    public void FinishRoom()
    {
        // A negative chooseIndex means no room is being played, so there is nothing to finish.
        if (Game.heroData.chooseIndex < 0)
        {
            return;
        }

        Game.heroData.isFinishRoom = 1;

        MapNodeModel theNode = mapModel.mapNodeList[Game.heroData.chooseIndex];
		// From the row before the boss, only the boss cell is opened: row + 1, column 3, the
		// single boss room CreateMap makes. Lines on this row are not read. This assumes
		// ConfigData.mapRow matches the 16 rows generated here.
		if (theNode.row == ConfigData.mapRow-2)
		{
			nodeArray[theNode.row+1, 3].state = eMapNodeState.open;
		}
        else
        {
            for (int i=0;i<3;i++)
            {
                if(theNode.CheckLine(1 + i))
                {
                    nodeArray[theNode.row+1, theNode.col - 1 + i].state = eMapNodeState.open;
                }
            }
        }
        switch (theNode.type)
        {
            case eRoomType.enemy:
                // Saves the hero's current hp so the next room starts from it.
                Game.player.SetHpToSave(Game.player.heroUnit.unitModel.nowHp, Game.player.heroUnit.unitModel.maxHp);
                break;
            case eRoomType.elite:
                Game.heroData.AddKillEliteNum();
                Game.player.SetHpToSave(Game.player.heroUnit.unitModel.nowHp, Game.player.heroUnit.unitModel.maxHp);
                break;
            case eRoomType.boss:
                // A boss heals the hero to full. If Game.upLevel is above 9, the heal is capped at
                // 50: with maxHp 80 and nowHp 20 the heal is 50, not 60.
                int nowHp = Game.player.heroUnit.unitModel.nowHp;
                int maxHp = Game.player.heroUnit.unitModel.maxHp;
                int addHp = maxHp - nowHp;
                if(Game.upLevel>9&&addHp>50)
                {
                    addHp = 50;
                }
                Game.player.heroUnit.OnGetHp(addHp);
                Game.player.SetHpToSave(Game.player.heroUnit.unitModel.nowHp, Game.player.heroUnit.unitModel.maxHp);
                // Before the last section, the section advances and a new map is generated.
                // chooseIndex is set to -1 first, so CreateMap's tail does not look up a node in
                // the new list. CreateMap replaces mapModel, so SetMapData below saves the new
                // map.
                if (Game.heroData.section<ConfigData.totalSection)
                {
                    Game.heroData.section++;
                    Game.heroData.chooseIndex = -1;
                    CreateMap();
                    Game.layerRoot.RemoveLayer(eLayerTag.MapLayer);
                }
                else
                {
                    // After the last section's boss, the section number still increases, game
                    // state 1 is stored, and the hero's finish (and upLevel, if above 0) is
                    // recorded.
                    Game.heroData.section++;
                    Game.heroData.SetGameState(1);
                    Game.optionData.SetFinishLevel(Game.player.heroID);
                    if(Game.upLevel>0)
                    {
                        Game.optionData.SetUpLevel(Game.player.heroID, Game.upLevel);
                    }
                }
                break;
            case eRoomType.unknow:
                // Clearing eventID makes the next GetEvent call pick a new event instead of
                // reusing the saved one.
                Game.heroData.eventID = 0;
                break;
        }
        // Clearing enemyGroupID makes the next GetEnemyGroup call pick a new group.
        Game.heroData.enemyGroupID = 0;
        
        Game.heroData.SetMapData(mapModel);
        Game.heroData.Save();
    }

    public void UnLockNode(int row, int col)
    {
        // Coordinates outside ConfigData.roomRow by ConfigData.roomCol are ignored.
        if(row<0||row>=ConfigData.roomRow)
        {
            return;
        }
        if(col<0||col>=ConfigData.roomCol)
        {
            return;
        }

        int index = -1;
        // Opens the node at row/col only if it is locked. A node in any other state, or an empty
        // cell, is left untouched. nodeArray holds the same objects, so the change shows there
        // too. Nothing is saved here.
        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
            if(mapModel.mapNodeList[i].row==row && mapModel.mapNodeList[i].col==col)
            {
                index = i;
                if(mapModel.mapNodeList[i].state!=eMapNodeState.locked)
                {
                    return;
                }
            }
        }
        if(index<0)
        {
            return;
        }
        mapModel.mapNodeList[index].state = eMapNodeState.open;
        mapModel.mapNodeList[index].row = row;
        mapModel.mapNodeList[index].col = col;
    }

    public int GetEnemyGroup()
    {
        TEnemyGroup enemyGroup = null;
        int useGroupID = Game.heroData.enemyGroupID;
        // A nonzero saved id is returned as is, so reloading a battle reproduces its group.
        // FinishRoom resets it to 0.
        if(useGroupID!=0)
        {
            return useGroupID;
        }
        else
        {
            List<int> randList = new List<int>();
            // Candidate groups must cover the current level within their minLv to maxLv range and
            // match the room type.
            int gourpMinLv = GetLevel();
            int restrictType = (int)this.nodeModel.type;
            // An unknown room that rolled into a fight keeps type unknow on its node, so it draws
            // from the plain enemy groups.
            if(restrictType==(int)eRoomType.unknow)
            {
                restrictType = (int)eRoomType.enemy;
            }
            foreach (KeyValuePair<int, TEnemyGroup> pair in TableData.TEnemyGroupData)
            {
                if (pair.Value.minLv <= gourpMinLv && pair.Value.maxLv >= gourpMinLv && pair.Value.type == restrictType)
                {
                    bool isCheck = false;
                    // enemyArray holds ids of groups already used, and 0 marks a free slot. Used
                    // groups are excluded from the draw.
                    for (int i = 0; i < Game.heroData.enemyArray.Length; i++)
                    {
                        if (pair.Key == Game.heroData.enemyArray[i])
                        {
                            isCheck = true;
                            break;
                        }
                    }
                    if(!isCheck)
                    {
                        randList.Add(pair.Key);
                    }
                }
            }
            // When every matching group has been used, the whole history (all types and levels) is
            // cleared and the candidates are collected again, so the cycle starts over.
            if(randList.Count==0)
            {
                //重置敌军数组
                for (int i = 0; i < Game.heroData.enemyArray.Length; i++)
                {
                    Game.heroData.enemyArray[i] = 0;
                }
                foreach (KeyValuePair<int, TEnemyGroup> pair in TableData.TEnemyGroupData)
                {
                    if (pair.Value.minLv <= gourpMinLv && pair.Value.maxLv >= gourpMinLv && pair.Value.type == restrictType)
                    {
                        bool isCheck = false;
                        for (int i = 0; i < Game.heroData.enemyArray.Length; i++)
                        {
                            if (pair.Key == Game.heroData.enemyArray[i])
                            {
                                isCheck = true;
                                break;
                            }
                        }
                        if (!isCheck)
                        {
                            randList.Add(pair.Key);
                        }
                    }
                }
            }
            int rand = Random.Range(0, randList.Count);
            
            enemyGroup = TableData.TEnemyGroupData[randList[rand]];
            // Tutorial override. In section 1, level - 1 == 1 means exactly one selected node in
            // this map. If tutorial 1 is not yet checked, group 1001 is used.
            if (Game.heroData.section == 1 && Game.map.GetLevel() - 1 == 1 && !Game.optionData.CheckTeach(1))
            {
                enemyGroup = TableData.TEnemyGroupData[1001];
            }
            // A nonzero GM setting replaces any earlier choice.
            if (Game.gmControl.enemyGroup != 0)
            {
                enemyGroup = TableData.TEnemyGroupData[Game.gmControl.enemyGroup];
            }
            // The chosen id goes into the first free slot and into enemyGroupID, and both are
            // saved. If no slot holds 0, the id is returned without being recorded.
            for (int i = 0; i < Game.heroData.enemyArray.Length; i++)
            {
                if(Game.heroData.enemyArray[i]==0)
                {
                    Game.heroData.enemyArray[i] = enemyGroup.id;
                    Game.heroData.enemyGroupID = enemyGroup.id;
                    Game.heroData.Save();
                    break;
                }
            }
        }
        return enemyGroup.id;
    }

    public TEvent GetEvent()
    {
        TEvent result = null;
        // A positive GM event id is returned without touching the history.
        if(Game.gmControl.eventID>0)
        {
            result = TableData.TEventData[Game.gmControl.eventID];
            return result;
        }
        
        // The saved event is reused until FinishRoom clears eventID, so re-entering the room shows
        // the same event.
        if(Game.heroData.eventID!=0)
        {
            return TableData.TEventData[Game.heroData.eventID];
        }

        List<int> randList = new List<int>();
		int nowSection = Game.heroData.section;
        foreach(KeyValuePair<int, TEvent> pair in TableData.TEventData)
        {
            // Section 0 events can appear in any section; the others can appear from their section
            // onward. Events already in eventArray are excluded. Unlike GetEnemyGroup, this
            // history is not reset when nothing is left.
            if(pair.Value.section==0 || pair.Value.section <= nowSection)
            {
                bool isCheck = false;
                for (int i = 0; i < Game.heroData.eventArray.Length; i++)
                {
                    if (pair.Key == Game.heroData.eventArray[i])
                    {
                        isCheck = true;
                        break;
                    }
                }
                if (!isCheck)
                {
                    randList.Add(pair.Key);
                }
            }
        }
        int rand = Random.Range(0, randList.Count);
        
        result = TableData.TEventData[randList[rand]];

        // Records the pick in the first free slot and in eventID, then saves. If no slot holds 0,
        // nothing is recorded.
        for (int i = 0; i < Game.heroData.eventArray.Length; i++)
        {
            if (Game.heroData.eventArray[i] == 0)
            {
                Game.heroData.eventArray[i] = result.id;
                Game.heroData.eventID = result.id;
                Game.heroData.Save();
                break;
            }
        }

        return result;
    }

    public void CreateMap()
    {
        mapModel = MapModel.Create();
        mapArray = new int[mapRow, mapCol];
        nodeArray = new MapNodeModel[mapRow, mapCol];
        // The boss cell is preset at the bottom row, column 3. The loop below fills only rows 0 to
        // mapRow - 2.
        mapArray[mapRow-1, 3] = 1;
        List<int> randList = new List<int>();
        for (int i = 0; i < mapRow - 1; i++)
        {
            int needNum = 0;
            randList.Clear();
            if (i == 0)
            {
                //第一排
				needNum = Random.Range(rowMin, rowMax);
                for (int j = 0; j < mapCol; j++)
                {
                    randList.Add(j);
                }
                Tools.ListRandom(randList);
                for (int j = 0; j < needNum; j++)
                {
                    mapArray[i, randList[j]] = 1;
                }
            }
            else
            {
                // A column is a candidate if the row above has a room at column j - 1, j or j + 1,
                // so every new room can be reached from the previous row.
                for (int j = 0; j < mapCol; j++)
                {
                    bool isCheck = false;
                    for (int k = 0; k < mapCol; k++)
                    {
                        if (mapArray[i - 1, k] == 1)
                        {
                            if (k == j - 1 || k == j || k == j + 1)
                            {
                                isCheck = true;
                                break;
                            }
                        }
                    }
                    if (isCheck)
                    {
                        // The row before the boss excludes columns 0 and 6.
                        if (i == mapRow - 2)
                        {
                            if (j != 0 && j != (mapCol - 1))
                            {
                                randList.Add(j);
                            }
                        }
                        else
                        {
                            randList.Add(j);
                        }
                    }
                }
                // If the previous row has rooms at columns 0, 3 and 6, the minimum room count
                // rises to rowMin + 1. The literal columns assume mapCol is 7.
                bool lastCheck = false;
                int lastNum = 0;
                if(mapArray[i-1, 0]==1)
                {
                    lastNum++;
                }
                if(mapArray[i-1, 3] == 1)
                {
                    lastNum++;
                }
                if(mapArray[i-1, 6] == 1)
                {
                    lastNum++;
                }
                if(lastNum==3)
                {
                    lastCheck = true;
                }
                // Sets the target room count. With 3 candidates (fewer than rowMax),
                // Random.Range(2, 4) gives 2 or 3, or exactly 3 when lastCheck is set. With at
                // least 5 candidates the range is 2 to 5, or 3 to 5.
                if(rowMax>randList.Count)
                {
                    if(lastCheck)
                    {
                        needNum = Random.Range(rowMin+1, randList.Count + 1);
                    }
                    else
                    {
                        needNum = Random.Range(rowMin, randList.Count + 1);
                    }                    
                }
                else
                {
				    if(lastCheck)
				    {
					    needNum = Random.Range(rowMin+1, rowMax + 1);
				    }
				    else
				    {
					    needNum = Random.Range(rowMin, rowMax + 1);
				    }
                }
                
                Tools.ListRandom(randList);
                // Marks every candidate first, then thins the row toward needNum.
                for (int j = 0; j < randList.Count; j++)
                {
                    mapArray[i, randList[j]] = 1;
                }

                //让大地图地砖一定是单个的
                int check = randList.Count - needNum;
                for (int j = randList.Count - 1; j >= 0; j--)
                {
                    if(check==0)
                    {
                        break;
                    }
                    int node = randList[j];
                    if (node>0 && node < mapCol - 1 )
                    {
                        if(mapArray[i, node-1]==1 && mapArray[i, node + 1] == 1)
                        {
                            check--;
                            randList.RemoveAt(j);
                            mapArray[i, node] = 0;
                        }
                        else if(mapArray[i, node - 1] == 0 && mapArray[i, node + 1] == 1)
                        {
                            if(mapArray[i-1,node-1]==0)
                            {
                                check--;
                                randList.RemoveAt(j);
                                mapArray[i, node] = 0;
                            }
                        }
                        else if(mapArray[i, node - 1] == 1 && mapArray[i, node + 1] == 0)
                        {
                            if (mapArray[i-1, node + 1] == 0)
                            {
                                check--;
                                randList.RemoveAt(j);
                                mapArray[i, node] = 0;
                            }
                        }
                    }
                    else if(node==0)
                    {
                        if(mapArray[i, node + 1] == 1)
                        {
                            check--;
                            randList.RemoveAt(j);
                            mapArray[i, node] = 0;
                        }
                    }
                    else if(node==mapCol-1)
                    {
                        if (mapArray[i, node - 1] == 1)
                        {
                            check--;
                            randList.RemoveAt(j);
                            mapArray[i, node] = 0;
                        }
                    }
                }
            }
                
        }
		
		 //下面创建房间节点
        for (int i = 0; i < mapRow; i++)
        {
            for (int j = 0; j < mapCol; j++)
            {
                if (mapArray[i, j] == 1)
                {
                    MapNodeModel nodeModel = new MapNodeModel();
                    // Setting index to the current count keeps it equal to the node's list
                    // position, which chooseIndex relies on.
                    nodeModel.index = mapModel.mapNodeList.Count;
                    nodeModel.row = i;
                    nodeModel.col = j;
                    nodeModel.type = eRoomType.enemy;
                    nodeModel.state = eMapNodeState.locked;                    
                    // The int overload of Random.Range excludes its maximum, so the offset runs
                    // from -40 to 38.
                    nodeModel.xPos = UnityEngine.Random.Range(-randomScope, randomScope - 1);
                    // Columns sit 190 apart and rows 265 apart. The boss at row 15, column 3 with
                    // zero offset lands at x = -570 + 570 = 0 and y = -2050 + 3975 + 100 = 2025.
                    nodeModel.xPos = -570 + nodeModel.col * 190 + nodeModel.xPos;
                    nodeModel.yPos = UnityEngine.Random.Range(-randomScope, randomScope - 1);
                    nodeModel.yPos = -2050 + nodeModel.row * 265 + nodeModel.yPos;
                    nodeModel.upLine = 0;
                    nodeModel.angle = UnityEngine.Random.Range(0, 360);
                    if (i==mapRow-1)
		            {
			            nodeModel.yPos += 100;
		            }
                    mapModel.AddObj(nodeModel);             
                    nodeArray[i, j] = nodeModel;

                    //处理房间节点的连线
                    if (i<mapRow-1)
					{
						if (i == mapRow - 2)
						{
							//最后一排有线
							if (nodeModel.col < 2)
							{
								nodeModel.AddLine(3);
							}
							else if (nodeModel.col > 4)
							{
								nodeModel.AddLine(1);
							}
						}

                        // If exactly one cell below is occupied, the line to it is always added.
                        randList.Clear();
                        if(j>0)
                        {
                            if(mapArray[i+1,j-1]==1)
                            {
                                randList.Add(1);
                            }
                        }
                        if (mapArray[i + 1, j] == 1)
                        {
                            randList.Add(2);
                        }
                        if (j+1<mapCol)
                        {
                            if (mapArray[i + 1, j + 1] == 1)
                            {
                                randList.Add(3);
                            }
                        }
                        if(randList.Count==1)
                        {
                            nodeModel.AddLine(randList[0]);
                        }
                        // A straight line is added at an edge column, or when the cells to one
                        // side, both in this row and below, are empty.
                        if (mapArray[i + 1, j] == 1)
                        {
                            if(j==0)
                            {
                                nodeModel.AddLine(2);
                            }
                            else if(j==mapCol-1)
                            {
                                nodeModel.AddLine(2);
                            }
                            else if(mapArray[i+1,j-1]==0 && mapArray[i, j - 1] == 0)
                            {
                                nodeModel.AddLine(2);
                            }
                            else if(mapArray[i+1, j + 1] == 0 && mapArray[i, j + 1] == 0)
                            {
                                nodeModel.AddLine(2);
                            }
                        }

                        // At most one diagonal is added, through this else-if chain. Column 1 only
                        // needs column 0 of this row empty; further inside, the two cells to that
                        // side must both be empty.
                        if (j == 1 && mapArray[i + 1, j - 1] == 1 && mapArray[i, j - 1] == 0)
                        {
                            nodeModel.AddLine(1);
                        }
                        else if (j == mapCol - 2 && mapArray[i + 1, j + 1] == 1 && mapArray[i, j + 1] == 0)
                        {
                            nodeModel.AddLine(3);
                        }
                        else if (j > 1 && mapArray[i+1, j - 1] == 1 && mapArray[i, j - 1] == 0 && mapArray[i, j - 2] == 0)
                        {
                            nodeModel.AddLine(1);
                        }
                        else if (j < mapCol - 2 && mapArray[i + 1, j + 1] == 1 && mapArray[i, j + 1] == 0 && mapArray[i, j + 2] == 0)
                        {
                            nodeModel.AddLine(3);
                        }
					}

                }
            }
        }

        ////再来一次处理连线
        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
            MapNodeModel theModel = mapModel.mapNodeList[i];
            int row = theModel.row;
            int col = theModel.col;
            List<int> randLine = new List<int>();
            if (theModel.row == mapRow - 1)
            {
                continue;
            }
            if (!theModel.CheckLine(1) && col>0 && mapArray[row + 1, col - 1] == 1)
            {
                if (mapArray[row, col - 1] == 1)
                {
                    if(!nodeArray[row, col - 1].CheckLine(3))
                    {
                        randLine.Add(1);
                    }
                }
                else
                {
                    randLine.Add(1);
                }
            }
            if (!theModel.CheckLine(2) && mapArray[row+1, col] == 1)
            {
                randLine.Add(2);
            }
            if (!theModel.CheckLine(3) && col < mapCol - 1 && mapArray[row + 1, col + 1] == 1)
            {
                if (mapArray[row, col + 1] == 1)
                {
                    if (!nodeArray[row, col + 1].CheckLine(1))
                    {
                        randLine.Add(3);
                    }
                }
                else
                {
                    randLine.Add(3);
                }
            }
            
            Tools.ListRandom(randLine);
            for (int j = 0; j < randLine.Count; j++)
            {
                // For a node whose upLine is still 0, the first shuffled candidate is always
                // added. Every other candidate gets a 1 in 3 chance, since Random.Range(0, 3)
                // yields 0, 1 or 2.
                if(j==0 && theModel.upLine==0)
                {
                    theModel.AddLine(randLine[j]);
                }
                else
                {   
                    int rand = UnityEngine.Random.Range(0, 3);
                    if(rand==0)
                    {
                        theModel.AddLine(randLine[j]);
                    }
                }
            }
        }

        //再再处理连线
        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
            MapNodeModel theModel = mapModel.mapNodeList[i];
            int row = theModel.row;
            int col = theModel.col;
            List<int> randLine = new List<int>();
            if (theModel.row == mapRow - 1)
            {
                continue;
            }
            // checkLine counts parent slots that are empty or whose node has no line to this node,
            // so 3 means no incoming line. Candidates are named by the line the parent would add:
            // 3 from up-left, 2 from above, 1 from up-right. Crossing diagonals are skipped, and
            // one candidate is picked at random.
            int checkLine = 0;
            if(row>0)
            {
                if(col>0&&mapArray[row-1, col-1]==1)
                {
                    if (!nodeArray[row-1, col - 1].CheckLine(3))
                    {
                        checkLine++;
                        if (mapArray[row - 1, col] == 1)
                        {
                            if (!nodeArray[row - 1, col].CheckLine(1))
                            {
                                randLine.Add(3);
                            }
                        }
                        else
                        {
                            randLine.Add(3);
                        }
                    }
                }
                else
                {
                    checkLine++;
                }
                if (mapArray[row-1, col] == 1)
                {
                    if (!nodeArray[row-1, col].CheckLine(2))
                    {
                        checkLine++;
                        randLine.Add(2);
                    }
                }
                else
                {
                    checkLine++;
                }
                if (col < mapCol - 1 && mapArray[row-1, col + 1] == 1)
                {
                    if (!nodeArray[row-1, col + 1].CheckLine(1))
                    {
                        checkLine++;
                        if (mapArray[row - 1, col] == 1)
                        {
                            if (!nodeArray[row - 1, col].CheckLine(3))
                            {
                                randLine.Add(1);
                            }
                        }
                        else
                        {
                            randLine.Add(1);
                        }
                    }
                }
                else
                {
                    checkLine++;
                }
                Tools.ListRandom(randLine);
                if (checkLine==3 && randLine.Count>0)
                {
                    if (randLine[0]==3)
                    {
                        nodeArray[row - 1, col - 1].AddLine(3);
                    }
                    else if(randLine[0]==2)
                    {
                        nodeArray[row - 1, col].AddLine(2);
                    }                   
                    else if(randLine[0]==1)
                    {
                        nodeArray[row - 1, col + 1].AddLine(1);
                    }
                }
            }

        }

		//处理特殊显示
		int hardNum = UnityEngine.Random.Range(4, 6);
        int shopNum = UnityEngine.Random.Range(3, 5);
        int fireNum = UnityEngine.Random.Range(5, 7);
        if(Game.upLevel>0)
        {
            hardNum = hardNum + 2;
        }
        if(Game.gmControl.eliteX2)
        {
            hardNum = hardNum * 2;
        }
		
		int hardRow = 4;
		int shopRow = 2;
        int fireRow = 2;
		for(int i=0; i<mapRow; i++)
		{
			for(int j=0; j<mapCol; j++)
			{
				MapNodeModel node = null;
				if(nodeArray[i,j]!=null)
				{
					node = nodeArray[i,j];
					node.type = eRoomType.enemy;				
					// Fixed rows: row 8 is all boxes, row mapRow - 2 is all fires, and the last
					// row is the boss. From here on, mapArray holds type values instead of 1.
					if(i==8)
					{
						node.type = eRoomType.box;
					}
                    else if (i == mapRow - 2)
                    {
                        node.type = eRoomType.fire;
                    }
                    else if (i==mapRow-1)
					{
						node.type = eRoomType.boss;
					}
					mapArray[i,j] = (int)node.type;
				}
			}
		}
		
		List<MapNodeModel> chooseShopList = new List<MapNodeModel>();
		for(int i=0; i<mapModel.mapNodeList.Count; i++)
		{
			// Shop candidates are enemy rooms in rows 3 to 13; the box row is excluded by the type
			// check.
			if(mapModel.mapNodeList[i].row>shopRow && mapModel.mapNodeList[i].row<(mapRow-2) && mapModel.mapNodeList[i].type==eRoomType.enemy)
			{
				chooseShopList.Add(mapModel.mapNodeList[i]);
			}
		}
		// Each round shuffles the list, turns its first node into a shop, and drops every
		// candidate within one row and one column of it, so no two shops touch. The inner loop
		// always stops after one node. An empty list leaves the round with nothing, so a map can
		// have fewer shops than shopNum.
		for(int i=0; i<shopNum; i++)
		{
			Tools.ListRandom(chooseShopList);
			for(int j=0; j<chooseShopList.Count; j++)
			{
				MapNodeModel theModel = chooseShopList[j];
				chooseShopList.RemoveAt(j);
				theModel.type = eRoomType.shop;
				mapArray[theModel.row, theModel.col] = (int)theModel.type;
				for(int k=chooseShopList.Count-1; k>=0; k--)
				{
					if(chooseShopList[k].row-theModel.row>=-1 && chooseShopList[k].row-theModel.row<=1 && chooseShopList[k].col-theModel.col>=-1 && chooseShopList[k].col-theModel.col<=1)
					{
						chooseShopList.RemoveAt(k);
					}
				}
				break;
			}
		}

        List<MapNodeModel> chooseFireList = new List<MapNodeModel>();
        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
            // Fires come from enemy rooms still left in rows 3 to 12, using the same spacing rule.
            if (mapModel.mapNodeList[i].row > fireRow && mapModel.mapNodeList[i].row < (mapRow-3) && mapModel.mapNodeList[i].type == eRoomType.enemy)
            {
                chooseFireList.Add(mapModel.mapNodeList[i]);
            }
        }
        for (int i = 0; i < fireNum; i++)
        {
            Tools.ListRandom(chooseFireList);
            for (int j = 0; j < chooseFireList.Count; j++)
            {
                MapNodeModel theModel = chooseFireList[j];
                chooseFireList.RemoveAt(j);
                theModel.type = eRoomType.fire;
                mapArray[theModel.row, theModel.col] = (int)theModel.type;
                for (int k = chooseFireList.Count - 1; k >= 0; k--)
                {
                    if (chooseFireList[k].row - theModel.row >= -1 && chooseFireList[k].row - theModel.row <= 1 && chooseFireList[k].col - theModel.col >= -1 && chooseFireList[k].col - theModel.col <= 1)
                    {
                        chooseFireList.RemoveAt(k);
                    }
                }
                break;
            }
        }

		List<MapNodeModel> chooseHardList = new List<MapNodeModel>();
		for(int i=0; i<mapModel.mapNodeList.Count; i++)
		{
			// Elites come from enemy rooms still left in rows 5 to 13. Because shops, then fires,
			// then elites each take only enemy rooms, earlier types win contested cells. Spacing
			// applies only within a type.
			if(mapModel.mapNodeList[i].row>hardRow && mapModel.mapNodeList[i].row<(mapRow-2) && mapModel.mapNodeList[i].type==eRoomType.enemy)
			{
				chooseHardList.Add(mapModel.mapNodeList[i]);
			}
		}
		for(int i=0; i<hardNum; i++)
		{
			Tools.ListRandom(chooseHardList);
			for(int j=0; j<chooseHardList.Count; j++)
			{
				MapNodeModel theModel = chooseHardList[j];
				chooseHardList.RemoveAt(j);
				theModel.type = eRoomType.elite;
				mapArray[theModel.row, theModel.col] = (int)theModel.type;
				for(int k=chooseHardList.Count-1; k>=0; k--)
				{
					if(chooseHardList[k].row-theModel.row>=-1 && chooseHardList[k].row-theModel.row<=1 && chooseHardList[k].col-theModel.col>=-1 && chooseHardList[k].col-theModel.col<=1)
					{
						chooseHardList.RemoveAt(k);
					}
				}
				break;
			}
		}

        for (int i = 0; i < mapModel.mapNodeList.Count; i++)
        {
            // Each remaining enemy room in rows 1 to 14 becomes an unknown room with a 6 in 13
            // chance (rolls 0 to 5 of 0 to 12).
            if (mapModel.mapNodeList[i].row > 0 && mapModel.mapNodeList[i].row < (mapRow - 1) && mapModel.mapNodeList[i].type == eRoomType.enemy)
            {
                int rand = UnityEngine.Random.Range(0, 13);
                if(rand<6)
                {
                    mapModel.mapNodeList[i].type = eRoomType.unknow;
                    mapArray[mapModel.mapNodeList[i].row, mapModel.mapNodeList[i].col] = (int)mapModel.mapNodeList[i].type;
                }
            }
        }

        for (int i = 0; i < mapCol; i++)
        {
            // Opens every room in row 0. The test treats any value above 0 as a room, so it relies
            // on each room type's value being above 0, since empty cells hold 0.
            if(mapArray[0,i]>0)
            {
                nodeArray[0, i].state = eMapNodeState.open;
            }
        }

        // The new map is saved to hero data right away, before any room is entered.
        Game.heroData.SetMapData(mapModel);
        // Refills nodeArray from the list, matching what Init does for a loaded map.
        for (int i=0;i<mapModel.mapNodeList.Count;i++)
        {
            MapNodeModel nodeModel = mapModel.mapNodeList[i];
            nodeArray[nodeModel.row, nodeModel.col] = nodeModel;
        }

        // Restores the current node when chooseIndex is valid. On a section change FinishRoom sets
        // it to -1 first, so this step is skipped.
        if (Game.heroData.chooseIndex >= 0)
        {
            nodeModel = mapModel.mapNodeList[Game.heroData.chooseIndex];
        }
    }

    void Update()
    {
    
    }
}
