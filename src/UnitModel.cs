/*
 * Battle state of one combatant, hero or enemy: hit points, shield, energy and four card lists.
 * Create looks up the unit's table row, then builds hit points and the starting deck, which is
 * copied into getCardList, the draw pile. The last element of getCardList is the next card drawn,
 * and drawn cards move to handCardList. CardRightToLeft and EnemyCardRightToLeft return
 * throwCardList to the draw pile, and CardLeftConst keeps cards whose table isStay is positive on
 * top.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitModel : BaseModel
{
    public int id;

    public TUnit tableData;
    
    public bool isHero;

    public int maxHp;

    public int nowHp;

    public int shield;

    public int nowEnergy;

    [HideInInspector]
    public List<CardModel> ownCardList = new List<CardModel> ();
    [HideInInspector]
    public List<CardModel> getCardList = new List<CardModel>();
    [HideInInspector]
    public List<CardModel> throwCardList = new List<CardModel>();

    [HideInInspector]
    public List<CardModel> handCardList = new List<CardModel>();

    private BattleUnit unit;

    public CardModel intentCard;

    public static UnitModel Create(BattleUnit theUnit, bool isHero)
    {
        UnitModel theModel = new UnitModel ();
        theModel.unit = theUnit;
        theModel.isHero = isHero;
        // tableData must be set before Init, because both the hit point setup and the deck setup
        // read it.
        theModel.tableData = TableData.TUnitData [theUnit.id];
        theModel.id = theModel.tableData.id;
        theModel.Init ();
        return theModel;
    }

    public CardModel CardLeftToMiddle(CardModel fromCard = null)
    {
        CardModel theCard = null;
        // When the draw pile is empty, this calls Pai_XiPai on the owning unit. If the pile is
        // still empty afterwards, the method returns null.
        if (this.getCardList.Count == 0) 
        {
            unit.Pai_XiPai (true, true);
        }
        if (this.getCardList.Count > 0) 
        {
            // Takes the top card (the last element) and records fromCard on it before moving it to
            // the hand.
            theCard = this.getCardList [this.getCardList.Count - 1];
            theCard.fromCard = fromCard;
            this.handCardList.Add(theCard);
            this.getCardList.RemoveAt (this.getCardList.Count - 1);

            return theCard;
        }
        return theCard;
    }

    public void EnemyCardRightToLeft()
    {
        // Refills only when the draw pile is empty, and moves discards back in their current order
        // without Refresh.
        if (getCardList.Count == 0) 
        {
            for (var i = 0; i < throwCardList.Count; i++) 
            {
                getCardList.Add (throwCardList [i]);
            }
            throwCardList.Clear ();
        }
    }

    public void CardRightToLeft(bool isRand = true)
    {
        if (this.throwCardList.Count == 0) {
            return;
        }
        // Each returning card is refreshed, then the pile may go through Tools.ListRandom, and
        // stay cards are pushed back on top.
        for (var i = 0; i < this.throwCardList.Count; i++) {
            this.throwCardList [i].Refresh ();
            this.getCardList.Add (this.throwCardList [i]);
        }
        this.throwCardList.Clear ();
        if (isRand) {
            Tools.ListRandom<CardModel> (this.getCardList);
        }
        this.CardLeftConst ();
    }

    public void CardUpToLeft(CardModel theModel)
    {
        // The int Random.Range excludes its upper bound, so the index runs from 0 to Count-1 and
        // the card never becomes the top card; an empty pile gives index 0.
        int index = Random.Range (0, this.getCardList.Count);
        this.getCardList.Insert (index, theModel);
        this.CardLeftConst ();
    }

    public void CardLeftConst()
    {
        List<int> listStay = new List<int> ();
        // Indices are gathered highest first, so removing one never shifts the lower indices still
        // waiting to be moved.
        for (int i = this.getCardList.Count - 1; i >= 0; i--) {
            if (this.getCardList[i].tableData.isStay > 0) {
                listStay.Add (i);
            }
        }

        // Example: [A, S1, B, S2] gives listStay [3, 1], and moving S2 then S1 yields [A, B, S2,
        // S1], so S1 is drawn first.
        for (var i = 0; i < listStay.Count; i++) {
            var tempCard = this.getCardList[listStay[i]];
            this.getCardList.RemoveAt (listStay[i]);
            this.getCardList.Add (tempCard);
        }
    }

    // 获得手上的相同牌数量
    public int GetHandCardNum(int id)
    {
        int num = 0;
        for(int i = 0;i < this.handCardList.Count;i ++)
        {
            if(handCardList[i].id == id)
            {
                num ++;
            }
        }
        return num;
    }

    // 获得手上的那张牌
    public CardModel GetHandCard(int id)
    {
        for(int i = 0;i < this.handCardList.Count;i ++)
        {
            if(handCardList[i].id == id)
            {
                return handCardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses float division, so a maxHp of 0 gives NaN or infinity instead of an exception.
    /// </summary>
    public float GetHpPer()
    {
        return (float)this.nowHp / this.maxHp;
    }

    /// <summary>
    /// Clamps the result to 0..maxHp; for example, nowHp 8 of 10 healed by 5 gives 10.
    /// </summary>
    public void ChangeNowHp(int num)
    {
        this.nowHp += num;
        if (this.nowHp > this.maxHp) 
        {
            this.nowHp = this.maxHp;
        }
        else if(this.nowHp < 0)
        {
            this.nowHp = 0;
        }
    }

    public void SetHp(int theNowHp, int theMaxHp)
    {
        this.nowHp = theNowHp;
        this.maxHp = theMaxHp;
    }

    public void ChangeShield(int num)
    {
        this.shield += num;

        if (this.shield < 0) 
        {
            this.shield = 0;
        }
    }

    public void ChangeNowEnergy(int num)
    {
        this.nowEnergy += num;
        if (this.nowEnergy < 0) 
        {
            this.nowEnergy = 0;
        }
    }

    private void Init()
    {
        this.InitHp ();
        this.InitLeftCardGroup ();
    }

    private void InitHp()
    {
        if (this.isHero) 
        {
            this.maxHp = Game.heroData.maxHp;
            this.nowHp = Game.heroData.nowHp;
        }
        else
        {
            int addNum = 0;
            var count = this.tableData.hp;
            // This is the integer tenth of the table hp, so hp 45 gives 4. It bounds the random
            // bonus and is the size of each upLevel bonus.
            var fastNum = count / 10;

            // Gives the position within the current section, wrapped by half the room count. With
            // maxRoomNum 10, section 2 and map level 14, this is 13 - 10 = 3, and 3 % 5 = 3.
            var level = Game.map.GetLevel () - 1;
            level -= (Game.heroData.section - 1) * ConfigData.maxRoomNum;
            level %= ConfigData.maxRoomNum / 2;

            // Type 4 gets no level scaling and no random bonus. Other types add level*hpAdd plus a
            // random 0..fastNum, since the int Random.Range upper bound is exclusive.
            if (this.tableData.type != 4) {
                count += level * this.tableData.hpAdd;
                addNum = Random.Range (0, fastNum + 1);
            }

            this.maxHp = count + addNum;

            // Each type gains fastNum above one upLevel threshold and again above a second one: 5
            // and 14 for type 2, 6 and 15 for type 3, 7 and 16 for type 4.
            if (this.tableData.type == 2) {
                if (Game.upLevel > 5) {
                    this.maxHp += fastNum;
                }
                if (Game.upLevel > 14) {
                    this.maxHp += fastNum;
                }
            } else if (this.tableData.type == 3) {
                if (Game.upLevel > 6) {
                    this.maxHp += fastNum;
                }
                if (Game.upLevel > 15) {
                    this.maxHp += fastNum;
                }
            } else if (this.tableData.type == 4) {
                if (Game.upLevel > 7) {
                    this.maxHp += fastNum;
                }
                if (Game.upLevel > 16) {
                    this.maxHp += fastNum;
                }
            }

            this.nowHp = this.maxHp;

            // This switch sets current hp to 1 while maxHp keeps its computed value.
            if (Game.gmControl.enenmHp1) {
                this.nowHp = 1;
            }
        }
    }

    private void InitLeftCardGroup()
    {
        if (this.isHero) {
            // The hero's deck is built with CardModel.Create from the ids in the player's card
            // list, then stay cards are moved to the top of the draw pile.
            List<CardModel> heroOwnCardList = Game.player.GetOwnCardList ();
            for (var i = 0; i < heroOwnCardList.Count; i++) {
                CardModel card = CardModel.Create (heroOwnCardList [i].id);
                this.ownCardList.Add (card);
            }

            for (var i = 0; i < this.ownCardList.Count; i++) {
                this.getCardList.Add (ownCardList[i]);
            }

            this.CardLeftConst ();
        } else {
            // Enemy groups are ';'-separated id lists that upLevel can replace by type. For
            // example, a type 3 enemy uses upGroup1 for upLevel 3 to 11 and upGroup2 above 11.
            string[] cardArr = this.tableData.constGroup.Split (';');

            if (Game.upLevel > 1) {
                if (this.tableData.type == 2) {
                    if (Game.upLevel > 10) {
                        // 改变敌方牌数量
                        cardArr = this.tableData.upGroup2.Split (';');
                    } else if (Game.upLevel > 1) {
                        cardArr = this.tableData.upGroup1.Split (';');
                    }
                } else if (this.tableData.type == 3) {
                    if (Game.upLevel > 11) {
                        // 改变敌方牌数量
                        cardArr = this.tableData.upGroup2.Split (';');
                    } else if (Game.upLevel > 2) {
                        cardArr = this.tableData.upGroup1.Split (';');
                    }
                } else if (this.tableData.type == 4) {
                    if (Game.upLevel > 12) {
                        // 改变敌方牌数量
                        cardArr = this.tableData.upGroup2.Split (';');
                    } else if (Game.upLevel > 3) {
                        cardArr = this.tableData.upGroup1.Split (';');
                    }
                }
            }

            for (var i = 0; i < cardArr.Length; i++) {
                // Ids are parsed as floats and truncated, and the enemy draw pile keeps the listed
                // order with no stay reordering.
                var cardId = (int)float.Parse (cardArr [i]);
                CardModel card = CardModel.Create (cardId);
                this.ownCardList.Add (card);
            }

            for (var i = 0; i < this.ownCardList.Count; i++) {
                this.getCardList.Add (ownCardList[i]);
            }
        }
    }
}
