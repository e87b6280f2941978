/*
 * Event payload wrapping a single int value, built by Create.
 */
using System;


public class ValueArgs : EventArgs
{
    public int value;

    public static ValueArgs Create(int value)
    {
        ValueArgs args = new ValueArgs()
        {
            value = value,
        };
        return args;
    }
}
