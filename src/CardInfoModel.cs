/// <summary>
/// Plain record of a card id, its eCardInfoType and an index; Create leaves price at zero for the
/// caller to set.
/// </summary>
public class CardInfoModel : BaseModel
{
    public eCardInfoType type;

    public int index;

    public int cardID;

    public int price;

    public static CardInfoModel Create(eCardInfoType type, int index, int cardID)
    {
        return new CardInfoModel()
        {
            type = type,
            index = index,
            cardID = cardID,
        };
    }
}
