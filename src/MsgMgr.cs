/*
 * Routes string-tagged messages to callbacks. Init must run first to create the tag table.
 * AddListener creates an EventController for a tag on first use, and SendMsg calls every listener
 * of a tag with the given arguments.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消息管理器：按消息名分发给监听者
/// </summary>
public class MsgMgr
{
    private Dictionary<string, EventController> eventDict;

    public void Init()
    {
        eventDict = new Dictionary<string, EventController>();
    }

    /// <summary>
    /// 添加监听，同一个方法只添加一次
    /// </summary>
    public void AddListener(string tag, CallFun fun)
    {
        if (!eventDict.ContainsKey(tag))
        {
            eventDict.Add(tag, new EventController(tag));
        }
        // Skipping a callback that is already registered keeps one send from calling it twice.
        if (!eventDict[tag].IsHaveTarget(fun))
        {
            eventDict[tag].calls += fun;
        }
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    public void RemoveListener(string tag, CallFun fun)
    {
        // An unknown tag is ignored.
        if (eventDict.ContainsKey(tag))
        {
            eventDict[tag].calls -= fun;
        }
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    public void SendMsg(string tag)
    {
        SendMsg(tag, EventArgs.Empty);
    }

    public void SendMsg(string tag, EventArgs args)
    {
        // A tag with no controller or no listeners sends nothing.
        if (eventDict.ContainsKey(tag) && !eventDict[tag].IsEmpty())
        {
            eventDict[tag].CallAllFun(args);
        }
    }
}
