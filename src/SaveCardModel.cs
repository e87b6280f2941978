/// <summary>
/// Holds one card id and converts it to and from text; Create(string) parses a float and truncates
/// it, so "12" and "12.0" both give 12, and ToStringData writes the plain integer.
/// </summary>
public class SaveCardModel : BaseModel
{
    public int cardID;

    public static SaveCardModel Create(int cardID)
    {
        return new SaveCardModel()
        {
            cardID = cardID,
        };
    }

    public static SaveCardModel Create(string str)
    {
        var modle = new SaveCardModel ();
        modle.cardID = (int)float.Parse (str);
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        str += this.cardID;
        return str;
    }
}
