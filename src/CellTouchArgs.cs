/*
 * Event payload pairing a cell index with its eCellTouchType.
 */
using System;

public class CellTouchArgs : EventArgs
{
    public int index;
    public eCellTouchType type;
}
