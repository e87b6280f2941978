/// <summary>
/// Stores an equipment id and a trigger flag and round-trips them through the text form "id|flag".
/// The flag is written through Tools.BoolToInt and read back through Tools.IntToBool.
/// </summary>
public class SaveEquipModel : BaseModel
{
    public int equipID;

    public bool isTrigger;

    public static SaveEquipModel Create(int equipID)
    {
        return new SaveEquipModel()
        {
            equipID = equipID,
            isTrigger = false,
        };
    }

    public static SaveEquipModel Create(string str)
    {
        var modle = new SaveEquipModel ();

        string[] strArr = str.Split ('|');
        // Each field is parsed as a float and truncated, so "7" and "7.0" both give 7.
        modle.equipID = (int)float.Parse (strArr [0]);
        modle.isTrigger = Tools.IntToBool ((int)float.Parse (strArr [1]));
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        str += this.equipID;
        str += '|';
        str += Tools.BoolToInt (this.isTrigger);
        return str;
    }
}
