/*
 * Checks MsgMgr listener bookkeeping directly, with no host: adding, sending to one event only,
 * and removing.
 */
using System;
using Xunit;

public class ModelTests
{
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
        // The listener was added twice, but one layer_open with 2 gives 2, not 4, so it runs once
        // per message. The layer_close message does not reach it.
        Assert.Equal(2, calls);
        msgMgr.RemoveListener(MsgEvent.layer_open, listener);
        msgMgr.SendMsg(MsgEvent.layer_open, ValueArgs.Create(2));
        // After one RemoveListener no further call arrives, even though it had been added twice.
        Assert.Equal(2, calls);
    }
}
