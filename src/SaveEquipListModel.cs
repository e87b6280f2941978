/*
 * Holds a list of saved equipment entries and converts it to and from a single string. Entries are
 * joined by ';', and each entry uses SaveEquipModel's own text form.
 */
using System.Collections.Generic;

public class SaveEquipListModel : BaseModel
{
    public List<SaveEquipModel> equipList;

    public static SaveEquipListModel Create()
    {
        return new SaveEquipListModel()
        {
            equipList = new List<SaveEquipModel>(),

        };
    }

    public static SaveEquipListModel Create(string str)
    {
        var modle = new SaveEquipListModel ();
        modle.equipList = new List<SaveEquipModel> ();

        // Each ';'-separated piece goes to SaveEquipModel.Create, so an input such as "3|1;5|0"
        // yields two entries.
        string[] strArr = str.Split (';');
        for (int i = 0; i < strArr.Length; i++) 
        {
            SaveEquipModel tempModel = SaveEquipModel.Create (strArr [i]);
            modle.AddEquip (tempModel);
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        if (equipList.Count > 0) 
        {
            for (int i = 0; i < equipList.Count; i++) 
            {
                str += equipList [i].ToStringData ();
                // The separator is written only between entries, so there is no trailing ';', and
                // an empty list gives an empty string.
                if (i < equipList.Count - 1) {
                    str += ';';
                }
            }
        }
        return str;
    }

    public void AddEquip(SaveEquipModel model)
    {
        this.equipList.Add (model);
    }
}
