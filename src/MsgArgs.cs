/*
 * Event payload carrying a single BattleUnit, set by CreateWithUnit.
 */
using System;

public class MsgArgs : EventArgs
{
    public BattleUnit theUnit;

    public static MsgArgs CreateWithUnit(BattleUnit theUnit)
    {
        MsgArgs args = new MsgArgs()
        {
            theUnit = theUnit
        };
        return args;
    }
}
