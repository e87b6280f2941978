/*
 * Collects card ids under one eGetType: Create starts an empty list, and AddCard appends ids in
 * order and keeps duplicates.
 */
using System.Collections.Generic;

public class GetCardListModel : BaseModel
{
    public eGetType type;

    public List<int> cardList;

    public static GetCardListModel Create(eGetType type)
    {
        return new GetCardListModel()
        {
            type = type,
            cardList = new List<int>(),
        };
    }

    public void AddCard(int cardID)
    {
        this.cardList.Add (cardID);
    }
}
