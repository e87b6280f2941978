/*
 * Holds the current level's map as a list of nodes and turns it into a string and back. Each
 * node's own string is joined with '#', and Create(string) splits on '#' and rebuilds the nodes
 * through MapNodeModel.Create in the same order.
 */
using System.Collections.Generic;

/// <summary>
/// 当前关卡的地图
/// </summary>
public class MapModel : BaseModel
{
    public List<MapNodeModel> mapNodeList;

    public static MapModel Create()
    {
        return new MapModel()
        {
            mapNodeList = new List<MapNodeModel>(),
        };
    }

    public static MapModel Create(string str)
    {
        var modle = new MapModel ();
        modle.mapNodeList = new List<MapNodeModel> ();

        string[] strArr = str.Split ('#');
        for (int i = 0; i < strArr.Length; i++) 
        {
            MapNodeModel tempModel = MapNodeModel.Create (strArr [i]);
            modle.AddObj (tempModel);
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        for (int i = 0; i < this.mapNodeList.Count; i++) 
        {
            str += this.mapNodeList [i].ToStringData ();
            // No separator follows the last node, so three nodes give "a#b#c".
            if (i < this.mapNodeList.Count - 1) {
                str += '#';
            }
        }
        return str;
    }

    public void AddObj(MapNodeModel model)
    {
        this.mapNodeList.Add (model);
    }
}
