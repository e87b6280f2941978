using System;
using Xunit;

public class ModelTests
{
    [Fact]
    public void SaveModelsComeBackFromTheirStrings()
    {
        MapModel map = MapModel.Create();
        map.AddObj(MapNodeModel.Create("0;0;6;2;1;-570;-2050;5;359"));
        map.AddObj(MapNodeModel.Create("1;1;3;7;0;120;-1800;2;10"));
        Assert.Equal(map.ToStringData(), MapModel.Create(map.ToStringData()).ToStringData());
        Assert.Equal(eRoomType.box, MapModel.Create(map.ToStringData()).mapNodeList[1].type);

        SaveBattleModel battle = SaveBattleModel.Create();
        battle.section = 2;
        battle.groupID = 1001;
        battle.roomType = eRoomType.elite;
        SaveAwardItemModel item = SaveAwardItemModel.Create();
        item.itemType = eAwardItemType.chooseCard;
        item.AddCard(SaveCardModel.Create(11011));
        item.AddCard(SaveCardModel.Create(12012));
        battle.AddAwardItem(item);
        SaveBattleModel loaded = SaveBattleModel.Create(battle.ToStringData());
        Assert.Equal(battle.ToStringData(), loaded.ToStringData());
        Assert.Equal(12012, loaded.itemList[0].cardList[1].cardID);

        LockCardModel locks = LockCardModel.Create(string.Empty);
        locks.SetCardState(11011, eCardLockState.open);
        Assert.Equal(eCardLockState.open, LockCardModel.Create(locks.ToStringData()).GetCardState(11011));
        Assert.Equal(eCardLockState.locked, LockCardModel.Create(locks.ToStringData()).GetCardState(11021));
    }

    [Fact]
    public void MsgMgrCallsItsListenersUntilTheyAreRemoved()
    {
        MsgMgr msgMgr = new MsgMgr();
        msgMgr.Init();
        int calls = 0;
        CallFun listener = args => calls += ((ValueArgs)args).value;
        msgMgr.AddListener(MsgEvent.layer_open, listener);
        msgMgr.AddListener(MsgEvent.layer_open, listener);
        msgMgr.SendMsg(MsgEvent.layer_open, ValueArgs.Create(2));
        msgMgr.SendMsg(MsgEvent.layer_close, ValueArgs.Create(5));
        Assert.Equal(2, calls);
        msgMgr.RemoveListener(MsgEvent.layer_open, listener);
        msgMgr.SendMsg(MsgEvent.layer_open, ValueArgs.Create(2));
        Assert.Equal(2, calls);
    }
}
