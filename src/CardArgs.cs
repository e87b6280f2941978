/*
 * Event payload holding one CardModel, filled by the static Create factory.
 */
using System;

public class CardArgs : EventArgs
{
    public CardModel cardModel;

    public static CardArgs Create(CardModel cardModel)
    {
        CardArgs args = new CardArgs()
        {
            cardModel = cardModel
        };
        return args;
    }
}
