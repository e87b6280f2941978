/// <summary>
/// Holds one equipment entry with a type, an index, an equipment id and a price; Create sets only
/// the index and the id.
/// </summary>
public class EquipInfoModel : BaseModel
{
    public eEquipInfoType type;

    public int index;

    public int equipID;

    public int price;

    public static EquipInfoModel Create(int index, int equipID)
    {
        return new EquipInfoModel()
        {
            index = index,
            equipID = equipID,
        };
    }
}
