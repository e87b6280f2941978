/*
 * Event payload for tips: an index plus an optional list of string parameters.
 */
using System;
using System.Collections.Generic;

public class TipsArgs : EventArgs
{
    public int index;
    public List<string> paramList;

    public static TipsArgs Create(int theIndex)
    {
        // Leaves paramList null.
        TipsArgs args = new TipsArgs()
        {
            index = theIndex
        };
        return args;
    }
    public static TipsArgs Create(int theIndex, List<string> theParamList)
    {
        return null;
    }

}
