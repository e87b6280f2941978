/*
 * Named multicast event: handlers subscribe to calls, CallAllFun invokes them in subscription
 * order with one EventArgs, and ClearCalls drops them all.
 */
using System;
using UnityEngine;

public delegate void CallFun(EventArgs args);

public class EventController
{
    public string tag;

    public EventController(string tag)
    {
        this.tag = tag;
    }

    public event CallFun calls;


    public void ClearCalls()
    {
        if (calls == null)
        {
            return;
        }
        // Unsubscribes each entry from a snapshot of the list, which leaves calls null.
        Delegate[] array = calls.GetInvocationList();
        foreach (var item in array)
        {
            calls -= (CallFun)item;
        }
    }

    public bool IsEmpty()
    {
        return calls == null || calls.GetInvocationList().Length == 0;
    }

    public bool IsHaveTarget(CallFun fun)
    {
        if (calls == null || calls.GetInvocationList().Length == 0)
        {
            return false;
        }

        Delegate[] array = calls.GetInvocationList();
        foreach (var item in array)
        {
            // Matches on both the target object and the method, so the same method on another
            // instance does not count.
            if (item.Target == fun.Target && item.Method == fun.Method)
                return true;
        }
        return false;
    }

    public void CallAllFun(EventArgs args)
    {
        if (this.calls != null)
        {
            this.calls(args);
        }
    }
}
