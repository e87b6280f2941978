/*
 * Pairs a card list with its eCardListType; Create keeps the passed list reference, so later
 * changes to that list show through.
 */
using System.Collections.Generic;

public class CardListModel : BaseModel
{
    public eCardListType listType;

    public List<CardModel> cardList;

    public static CardListModel Create(eCardListType listType, List<CardModel> cardList)
    {
        return new CardListModel()
        {
            listType = listType,
            cardList = cardList,
        };
    }
}
