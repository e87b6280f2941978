/*
 * Runs a map event. UpdateData reads the current TEvent from Game.map and fills the name, picture,
 * description and choice texts, hiding the third choice when its text is too short. ChooseOne,
 * ChooseTwo and ChooseThree parse the matching semicolon-separated parameter string into integers
 * and apply effects keyed by the event id, such as changing hp or gems, granting equipment or
 * cards, or opening a card list layer. Choices that open another layer leave the event unfinished,
 * and a later click_sure message calls FinishEvent. Touch messages show a preview card beside a
 * choice button for some events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EventLayer : BaseLayer {

    public Text name_text;
    public Image info_img;
    public Text des_text;

    public Text[] textArray;

    public Button[] choosBtArray;

    /// <summary>
    /// Current event row, set by UpdateData and read by every choice and touch handler.
    /// </summary>
    private TEvent theEvent;
    /// <summary>
    /// Preview card created on the first touch and then reused. It is hidden on touch out and when
    /// the event finishes.
    /// </summary>
    private CellCard theCard;
    /// <summary>
    /// Card ids shared between steps. For event 503 it holds the three candidate cards by choice
    /// index; for event 401 it holds the ids of upgraded cards.
    /// </summary>
    private List<int> numList = new List<int>();
    void Start () 
    {
	    
	}

    public override void AddListener()
    {
        Game.msgMgr.AddListener(MsgEvent.click_sure, ClickSure);
        Game.msgMgr.AddListener(MsgEvent.touch_in, TouchIn);
        Game.msgMgr.AddListener(MsgEvent.touch_out, TouchOut);
    }

    public override void RemoveListener()
    {
        Game.msgMgr.RemoveListener(MsgEvent.click_sure, ClickSure);
        Game.msgMgr.RemoveListener(MsgEvent.touch_in, TouchIn);
        Game.msgMgr.RemoveListener(MsgEvent.touch_out, TouchOut);
    }

    public void TouchIn(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;

        int cardID = 0;
        // Preview ids come from the event data. For 104, 202 and 304, only the second button
        // previews, using the second number of paramList_2. For 503, each button previews the card
        // RandomCard picked for it. Any other case leaves cardID at 0 and returns.
        switch (theEvent.id)
        {
            case 104:
            case 202:
            case 304:
                if (args.value == 1)
                {
                    List<int> list = new List<int>();
                    string[] arr = theEvent.paramList_2.Split(';');
                    for (int i = 0; i < arr.Length; i++)
                    {
                        // Values parse as float and truncate to int, so "3.0" becomes 3.
                        list.Add((int)(float.Parse(arr[i])));
                    }
                    cardID = list[1];
                }
                break;
            case 503:
                cardID = numList[args.value];
                break;
        }
        if (cardID == 0)
        {
            return;
        }

        if (theCard == null)
        {
            GameObject obj = Instantiate(Resources.Load("ui/cell/Cell_Card")) as GameObject;
            theCard = obj.GetComponent<CellCard>();
        }
        else
        {
            theCard.gameObject.SetActive(true);
        }

        // The card is parented to the hovered button and placed 518 units to its left at unit
        // scale. It is drawn last so it sits above the button's content.
        theCard.transform.SetParent(choosBtArray[args.value].gameObject.transform);
        theCard.transform.localPosition = new Vector3(-518, 0, 0);
        theCard.transform.localScale = Vector3.one;
        theCard.UpdateInfo(cardID);
        theCard.transform.SetAsLastSibling();
    }

    public void TouchOut(System.EventArgs theArgs)
    {
        ValueArgs args = (ValueArgs)theArgs;
        if (theCard != null)
        {
            theCard.gameObject.SetActive(false);
        }
    }

    public void ClickSure(System.EventArgs theArgs)
    {
        FinishEvent();
    }

    public override void UpdateData(BaseModel model = null)
    {
        theEvent = Game.map.GetEvent();
        name_text.text = theEvent.name;
        info_img.sprite = Resources.Load("event/event_" + theEvent.id, typeof(Sprite)) as Sprite;
        des_text.text = theEvent.describe;

        textArray[0].text = theEvent.chose_1;
        textArray[1].text = theEvent.chose_2;
        // The third choice is shown only when its text is longer than three characters; shorter
        // text hides the button.
        if (theEvent.chose_3.Length > 3)
        {
            choosBtArray[2].gameObject.SetActive(true);
            textArray[2].text = theEvent.chose_3;
        }
        else {
            choosBtArray[2].gameObject.SetActive(false);
        }
        switch (theEvent.id)
        {
            // Event 503 picks its cards after the choice texts are set, because RandomCard appends
            // to those texts.
            case 503:
                numList.Clear();
                RandomCard();
                break;
        }
    }


    /// <summary>
    /// 插入卡牌信息到选项介绍后
    /// </summary>
    private void RandomCard()
    {
        // Candidates exclude ZhuangTai and ZuZhou cards. The list is shuffled, the first three
        // become the choices, and their ids are stored in numList in button order.
        List<CardModel> list = new List<CardModel>();
        for(var i=0;i<Game.player.ownCardList.Count;i++)
        {
            TCard card = Game.player.ownCardList[i].tableData;
            if(card.type != (int)eHeroCardType.ZhuangTai && card.type != (int)eHeroCardType.ZuZhou)
            {
                list.Add(Game.player.ownCardList[i]);
            }
        }

        Tools.ListRandom<CardModel>(list);
        for (var i = 0; i < 3; i++)
        {
            TCard card = list[i].tableData;
            numList.Add(card.id);

            // A red suffix with the card's type label and name is appended to the choice text.
            // Types other than the four listed add no text, but their id is still stored.
            switch ((eHeroCardType)card.type)
            {
                case eHeroCardType.GongJi:
                    textArray[i].text = textArray[i].text + "<color=red>" + Tools.GetContent(19) + "-" + card.name + "。</color>";
                    break;
                case eHeroCardType.FangYu:
                    textArray[i].text = textArray[i].text + "<color=red>" + Tools.GetContent(20) + "-" + card.name + "。</color>";
                    break;
                case eHeroCardType.ZhanShu:
                    textArray[i].text = textArray[i].text + "<color=red>" + Tools.GetContent(21) + "-" + card.name + "。</color>";
                    break;
                case eHeroCardType.NengLi:
                    textArray[i].text = textArray[i].text + "<color=red>" + Tools.GetContent(45) + "-" + card.name + "。</color>";
                    break;
            }
        }
    }


    /// <summary>
    /// 第一个选项
    /// </summary>
    public void ChooseOne()
    {
        // Parameters come from paramList_1, so "5;2" gives paramList [5, 2].
        List<int> paramList = new List<int>();
        string[] arr = theEvent.paramList_1.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            paramList.Add((int)(float.Parse(arr[i])));
        }
        Game.musicMgr.PlaySound("ui_click");
        // isFinish stays true unless the choice opens a card list layer; in that case the event
        // finishes later through ClickSure.
        bool isFinish = true;
        switch (theEvent.id)
        {
            case 101:
                ChangeHp(0,paramList[0]);
                break;
            case 202:
                ChangeGem(paramList[0]);
                break;
            case 302:
                ChangeGem(paramList[0]);
                break;
            case 304:
                // Event 304's first choice costs gems, so the parameter is negated.
                ChangeGem(-paramList[0]);
                break;
            case 404:
                isFinish = false;
                ChooseRemoveCard();
                break;
            case 406:
                isFinish = false;
                ChooseCopyCard();
                break;
            case 501:
                ChangeHp(0, -paramList[0]);
                break;
            case 502:
                ChangeHp(paramList[0], 0);
                break;
            case 503:
                // Removes the card previewed on the first button.
                RemoveCard(numList[0]);
                break;
        }
        if (isFinish)
        {
            FinishEvent();
        }
    }
    /// <summary>
    /// 第二个选项
    /// </summary>
    public void ChooseTwo()
    {
        List<int> paramList = new List<int>();
        string[] arr = theEvent.paramList_2.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            paramList.Add((int)(float.Parse(arr[i])));
        }

        Game.musicMgr.PlaySound("ui_click");
        bool isFinish = true;
        switch (theEvent.id)
        {
            case 101:
                ChangeHp(paramList[0], 0);
                break;
            case 102:
                // Event 102 raises current hp by the first value and lowers max hp by the second.
                ChangeHp(paramList[0], -paramList[1]);
                break;
            case 103:
                // A gem cost needs gemNum at least equal to the price, but an hp cost needs nowHp
                // strictly greater. Paying 10 hp with exactly 10 hp is refused with a tip, and the
                // event stays open.
                if (paramList[0] <= Game.heroData.gemNum)
                {
                    ChangeGem(-paramList[0]);
                    ChangeHp(paramList[1], 0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(8);
                }
                break;
            case 104:
                ChangeHp(paramList[0], 0);
                List<int> list1 = new List<int>();
                // A 0 in the card parameter makes GetTheCard pick a random card.
                list1.Add(paramList[1]);
                GetTheCard(list1);
                break;
            case 201:
                if (paramList[1] < Game.heroData.nowHp)
                {
                    ChangeGem(paramList[0]);
                    ChangeHp(-paramList[1], 0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(11);
                }
                break;
            case 202:
                ChangeGem(paramList[0]);
                List<int> list2 = new List<int>();
                list2.Add(paramList[1]);
                GetTheCard(list2);
                break;
            case 203:
               
                if (paramList[0] < Game.heroData.nowHp)
                {
                    ChangeHp(-paramList[0], 0);
                    ChangeGem(paramList[1]);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(11);
                }
                break;
            case 301:
                if (paramList[0] <= Game.heroData.gemNum)
                {
                    ChangeGem(-paramList[0]);
                    GetEquip(paramList[1],0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(8);
                }
                break;
            case 302:
                // A chance of 100 always passes the roll in GetEquip, and equipment id 0 grants a
                // random normal or rare one.
                GetEquip(100,0);
                // RemoveCard(0) removes a random owned card.
                RemoveCard(0);
                break;
            case 303:
                if (paramList[0] < Game.heroData.nowHp)
                {
                    ChangeHp(-paramList[0], 0);
                    GetEquip(paramList[1],0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(11);
                }
                break;
            case 304:
                // Here the first parameter is a specific equipment id, granted with certainty.
                GetEquip(100,paramList[0]);
                List<int> list4 = new List<int>();
                list4.Add(paramList[1]);
                GetTheCard(list4);
                break;
            case 305:
                GetEquip(100, paramList[0]);
                ChangeHp(0, -paramList[1]);
                break;
            case 306:
                GetEquip(100,paramList[0]);
                ChangeHp(0, -paramList[1]);
                break;
            case 401:
                // numList is cleared so it collects only the ids upgraded by this choice, which
                // GetCardLayer then shows.
                numList.Clear();
                if (paramList[0] <= Game.heroData.gemNum)
                {
                    ChangeGem(-paramList[0]);
                    // paramList[1] upgrades are attempted. UpLevelCard records an id only when an
                    // owned card id ends in 1, so fewer ids than requested can be shown.
                    for (var i = 0; i < paramList[1]; i++)
                    {
                        UpLevelCard();
                    }

                    GetCardListModel getModel = GetCardListModel.Create(eGetType.getCard);
                    for (var i = 0; i < numList.Count; i++)
                    {
                        getModel.AddCard(numList[i]);
                    }
                    Game.layerRoot.OpenLayer(eLayerTag.GetCardLayer, getModel);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(8);
                }
                break;
            case 402:
                numList.Clear();
                // Grants a random FangYu card; the third choice does the same with GongJi.
                GetTheCardByType(eHeroCardType.FangYu);
                break;
            case 403:
                isFinish = false;
                ChangeCard();
                break;
            case 404:
                isFinish = false;
                ChooseUpLvCard();
                break;
            case 405:
                isFinish = false;
                ChooseRemoveCard();
                break;
            case 406:
                isFinish = false;
                ChooseUpLvCard();
                break;
            case 407:
                isFinish = false;
                ChooseCard(paramList[0]);
                break;
            case 501:
                if (paramList[0] < Game.heroData.nowHp)
                {
                    ChangeHp(-paramList[0], 0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(11);
                }

                break;
            case 502:
                GetEquip(paramList[0], 0);
                break;
            case 503:
                // Removes the card previewed on the second button.
                RemoveCard(numList[1]);
                break;
        }
        if (isFinish)
        {
            FinishEvent();
        }
    }
    /// <summary>
    /// 第三个选项
    /// </summary>
    public void ChooseThree()
    {
        List<int> paramList = new List<int>();
        // Parameters come from paramList_3 and are parsed the same way as in the other choices.
        string[] arr = theEvent.paramList_3.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            paramList.Add((int)(float.Parse(arr[i])));
        }


        Game.musicMgr.PlaySound("ui_click");
        bool isFinish = true;
        switch (theEvent.id)
        {
            case 203:
                if (paramList[0] < Game.heroData.nowHp)
                {
                    ChangeHp(-paramList[0], 0);
                    ChangeGem(paramList[1]);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(11);
                }
                break;
            case 301:
                if (paramList[0] <= Game.heroData.gemNum)
                {
                    ChangeGem(-paramList[0]);
                    GetEquip(paramList[1],0);
                }
                else
                {
                    isFinish = false;
                    Game.ShowTips(8);
                }
                break;
            case 402:
                numList.Clear();
                GetTheCardByType(eHeroCardType.GongJi);
                break;
            case 503:
                // Removes the card previewed on the third button.
                RemoveCard(numList[2]);
                break;
        }
        if (isFinish)
        {
            FinishEvent();
        }
    }

    #region 功能
    /// <summary>
    /// 改变血量
    /// </summary>
    /// <param name="nowCg"></param>
    /// <param name="maxCg"></param>
    public void ChangeHp(int nowCg, int maxCg)
    {
        // Max hp changes first, so current hp is clamped against the new max: with 30/50,
        // ChangeHp(0, -30) gives max 20 and current 20. Current hp is floored at 0. Any negative
        // change plays a hit sound and, when enabled, a camera shake.
        int Hp_now = Game.heroData.nowHp;
        int Hp_max = Game.heroData.maxHp;
        if (nowCg < 0 || maxCg < 0)
        {
            Game.musicMgr.PlaySound("ft_hitBody");
            if (Game.optionData.isShake)
            {
                CameraShake.ShakeFor(0.3f, 0.25f);
            }
        }
        Hp_max += maxCg;
        Hp_now += nowCg;
        if (Hp_now > Hp_max)
            Hp_now = Hp_max;
        if (Hp_now < 0)
            Hp_now = 0;
        Game.player.SetHpToSave(Hp_now, Hp_max);
    }
    /// <summary>
    /// 获取装备
    /// </summary>
    /// <param name="per">概率0-100</param>
    public void GetEquip(int per, int equipID)
    {
        // Random.Range with ints returns 0 to 99, so per is a percent chance. Per 30 passes for
        // rolls 0 to 29, and per 100 always passes.
        int num = UnityEngine.Random.Range(0, 100);
        if (num >= per)
        {
            return;
        }
        if (equipID == 0)
        {
            // The player's AllEquipList is shuffled in place, and the first normal or rare entry
            // is granted. If none exists, nothing is granted.
            Tools.ListRandom<int>(Game.player.AllEquipList);
            for (var i = 0; i < Game.player.AllEquipList.Count; i++)
            {
                TEquip equip = TableData.TEquipData[Game.player.AllEquipList[i]];
                if (equip.type == (int)eEquipType.normal || equip.type == (int)eEquipType.rare)
                {
                    Game.player.GetEquip(equip.id);
                    break;
                }
            }
        }
        else
        {
            Game.player.GetEquip(equipID);
        }
    }
    /// <summary>
    /// 获取卡牌：0－随机，id－指定
    /// </summary>
    public void GetTheCard(List<int> cardList)
    {
        // Zeros in cardList are replaced in place with random ids from AllCardList, so the
        // caller's list is changed.
        for (var i = 0; i < cardList.Count; i++)
        {
            if (cardList[i] == 0)
            {
                int index = UnityEngine.Random.Range(0, Game.player.AllCardList.Count);
                cardList[i] = Game.player.AllCardList[index];
            }
        }
        Game.player.GetCardToOwnGroup(cardList);
    }
    /// <summary>
    /// 获取指定类型随机卡牌
    /// </summary>
    /// <param name="type"></param>
    public void GetTheCardByType(eHeroCardType type)
    {
        List<int> list = new List<int>();
        for (int j = 0; j < Game.player.AllCardList.Count; j++)
        {
            TCard card = TableData.TCardData[Game.player.AllCardList[j]];
            if (card.type == (int)type)
            {
                list.Add(Game.player.AllCardList[j]);
            }
        }
        // One id of the given type is drawn, and the granted card id is that id plus one, so
        // drawing 2031 grants 2032.
        int num = UnityEngine.Random.Range(0, list.Count);
        int id = list[num];
        list.Clear();
        list.Add((id + 1));
        Game.player.GetCardToOwnGroup(list);
    }
    /// <summary>
    /// 删除卡牌：0-随机删除，id-指定删除
    /// </summary>
    public void RemoveCard(int id = 0)
    {
        // With id 0 a random owned card is removed; otherwise the given id is passed on.
        if (id == 0)
        {
            int n = UnityEngine.Random.Range(0, Game.player.ownCardList.Count);
            Game.player.RemoveCard(Game.player.ownCardList[n].id,true);
        }
        else
        {
            Game.player.RemoveCard(id,true);
        }
    }
    /// <summary>
    /// 卡牌升级
    /// </summary>
    public void UpLevelCard()
    {
        List<CardModel> list = new List<CardModel>();
        for (int i = 0; i < Game.player.ownCardList.Count; i++)
        {
            CardModel card = Game.player.ownCardList[i];
            // Only owned cards whose id ends in 1 are candidates. One is picked at random and
            // upgraded, and id + 1 is recorded, so card 2031 is recorded as 2032.
            if (card.id % 10 == 1)
            {
                list.Add(card);
            }
        }
        // With no candidate, nothing is upgraded or recorded.
        if (list.Count == 0)
        {
            return;
        }
        int num = UnityEngine.Random.Range(0, list.Count);
        Game.player.UpLvCard(list[num].id);
        numList.Add(list[num].id + 1);

    }
    /// <summary>
    /// 转换卡牌
    /// </summary>
    public void ChangeCard()
    {
        // Every owned card except ZuZhou cards is offered in changeCard mode.
        List<CardModel> list = new List<CardModel>();
        for (var i = 0; i < Game.player.ownCardList.Count; i++)
        {
            if (Game.player.ownCardList[i].tableData.type != (int)eHeroCardType.ZuZhou)
            {
                list.Add(Game.player.ownCardList[i]);
            }
        }
        CardListModel changeModel = CardListModel.Create(eCardListType.changeCard, list);
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, changeModel);
    }
    /// <summary>
    /// 手动获得指定数量的卡:自动去除闪光卡
    /// </summary>
    /// <param name="num"></param>
    public void ChooseCard(int num)
    {
        // AllCardList is shuffled in place. The first num cards whose quality is not yellow are
        // then wrapped as new CardModels, so with fewer eligible cards the list is shorter than
        // num.
        List<CardModel> list = new List<CardModel>();
        int n = 0;
        Tools.ListRandom(Game.player.AllCardList);
        for (int i = 0; i < Game.player.AllCardList.Count; i++)
        {
            TCard card = TableData.TCardData[Game.player.AllCardList[i]];
            if (card.quality != (int)eCardQualityType.yellow)
            {
                list.Add(CardModel.Create(card.id));
                n++;
            }
            if (n == num)
            {
                break;
            }
        }

        // The picked cards are shuffled again before being offered in chooseCard mode.
        Tools.ListRandom<CardModel>(list);
        CardListModel changeModel = CardListModel.Create(eCardListType.chooseCard, list);
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, changeModel);
    }
    /// <summary>
    /// 删除指定卡
    /// </summary>
    public void ChooseRemoveCard()
    {
        // The owned card list itself is handed to the removeCard layer, with no filtering.
        CardListModel removeModel = CardListModel.Create(eCardListType.removeCard, Game.player.ownCardList);
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, removeModel);
    }
    /// <summary>
    /// 卡牌复制
    /// </summary>
    public void ChooseCopyCard()
    {
        // ZuZhou and NengLi cards are left out of the copy choices.
        List<CardModel> list = new List<CardModel>();
        for (var i = 0; i < Game.player.ownCardList.Count; i++)
        {
            if (Game.player.ownCardList[i].tableData.type != (int)eHeroCardType.ZuZhou && Game.player.ownCardList[i].tableData.type != (int)eHeroCardType.NengLi)
            {
                list.Add(Game.player.ownCardList[i]);
            }
        }
        CardListModel copyModel = CardListModel.Create(eCardListType.copyCard, list);
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, copyModel);
    }
    /// <summary>
    /// 挑选一张未满级卡升级
    /// </summary>
    public void ChooseUpLvCard()
    {
        List<CardModel> list = new List<CardModel>();
        for (var i = 0; i < Game.player.ownCardList.Count; i++)
        {
            // A card is offered for upgrade unless it is ZuZhou or the last digit of its id equals
            // ConfigData.cardMaxLv.
            if (Game.player.ownCardList[i].tableData.type != (int)eHeroCardType.ZuZhou && Game.player.ownCardList[i].id % 10 != ConfigData.cardMaxLv)
            {
                list.Add(Game.player.ownCardList[i]);
            }
        }
        CardListModel upModel = CardListModel.Create(eCardListType.uplvCard, list);
        Game.layerRoot.OpenLayer(eLayerTag.CardListLayer, upModel);
    }


    /// <summary>
    /// 获得和失去金币
    /// </summary>
    /// <param name="num"></param>
    public void ChangeGem(int num)
    {
        // A positive num adds gems and a negative num takes them; the callers pass -cost for
        // payments.
        Game.player.ChangeGem(num);
    }
    #endregion

    /// <summary>
    /// 完成事件
    /// </summary>
    public void FinishEvent()
    {
        // The preview card is hidden as well, since it may still be parented to one of this
        // layer's buttons.
        Hide(true);
        if (theCard != null)
        {
            theCard.gameObject.SetActive(false);
        }
        Game.map.FinishRoom();
        Game.topUi.ShowLeaveBt();
    }
	
	/// <summary>
	/// Nothing runs per frame; all work is driven by messages and button calls.
	/// </summary>
	void Update () {
	
	}
}
