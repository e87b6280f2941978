/// <summary>
/// 地图上的一个房间节点
/// </summary>
public class MapNodeModel : BaseModel
{
    public int index;

    public int row;

    public int col;

    public eRoomType type;

    public eMapNodeState state;

    public int xPos;

    public int yPos;

    //通往上一排的连线：1左上，2正上，3右上，按位记录
    public int upLine;

    //完成标记的倾斜角度
    public int angle;

    /// <summary>
    /// Reads the nine ';'-separated fields in exactly the order ToStringData writes them, so the
    /// two methods must change together; each field is parsed as a float and truncated.
    /// </summary>
    public static MapNodeModel Create(string str)
    {
        var modle = new MapNodeModel ();

        string[] strArr = str.Split (';');
        modle.index = (int)float.Parse (strArr [0]);
        modle.row = (int)float.Parse (strArr [1]);
        modle.col = (int)float.Parse (strArr [2]);
        modle.type = (eRoomType)(int)float.Parse (strArr [3]);
        modle.state = (eMapNodeState)(int)float.Parse (strArr [4]);
        modle.xPos = (int)float.Parse (strArr [5]);
        modle.yPos = (int)float.Parse (strArr [6]);
        modle.upLine = (int)float.Parse (strArr [7]);
        modle.angle = (int)float.Parse (strArr [8]);
        return modle;
    }

    /// <summary>
    /// Writes enums as their integer values so Create can cast them back.
    /// </summary>
    public string ToStringData()
    {
        string str = string.Empty;
        str += this.index;
        str += ';';
        str += this.row;
        str += ';';
        str += this.col;
        str += ';';
        str += (int)this.type;
        str += ';';
        str += (int)this.state;
        str += ';';
        str += this.xPos;
        str += ';';
        str += this.yPos;
        str += ';';
        str += this.upLine;
        str += ';';
        str += this.angle;
        return str;
    }

    public void AddLine(int line)
    {
        // Line n sets bit n-1: AddLine(1) then AddLine(3) gives upLine 1 | 4 = 5, and adding a
        // line twice changes nothing.
        this.upLine |= 1 << (line - 1);
    }

    public bool CheckLine(int line)
    {
        return (this.upLine & (1 << (line - 1))) != 0;
    }
}
