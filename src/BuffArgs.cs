/*
 * Event payload carrying a battle unit, a buff model and an isGet flag, filled in one call by
 * Create.
 */
using System;

public class BuffArgs : EventArgs
{
    public BattleUnit unit;
    public BuffModel model;
    public bool isGet;

    public static BuffArgs Create(BattleUnit unit, BuffModel model, bool isGet)
    {
        BuffArgs args = new BuffArgs()
        {
            unit = unit,
            model = model,
            isGet = isGet
        };
        return args;
    }
}
