using System.Collections.Generic;

/// <summary>
/// 图鉴中每件装备的解锁状态，保存在OptionData中，格式为 id,状态;id,状态
/// 没有记录的装备为未解锁
/// </summary>
public class LockEquipModel : BaseModel
{
    private Dictionary<int, eCardLockState> equipDic;

    public static LockEquipModel Create(string str)
    {
        var modle = new LockEquipModel ();
        modle.equipDic = new Dictionary<int, eCardLockState> ();

        if (str.Length > 0) 
        {
            string[] strArr = str.Split (';');
            for (int i = 0; i < strArr.Length; i++) 
            {
                string[] itemArr = strArr [i].Split (',');
                modle.equipDic [(int)float.Parse (itemArr [0])] = (eCardLockState)(int)float.Parse (itemArr [1]);
            }
        }
        return modle;
    }

    public string ToStringData()
    {
        string str = string.Empty;
        foreach (KeyValuePair<int, eCardLockState> kv in this.equipDic) 
        {
            if (str.Length > 0) {
                str += ';';
            }
            str += kv.Key;
            str += ',';
            str += (int)kv.Value;
        }
        return str;
    }

    public eCardLockState GetEquipState(int id)
    {
        if (this.equipDic.ContainsKey (id)) 
        {
            return this.equipDic [id];
        }
        return eCardLockState.locked;
    }

    //状态只会往前走：未解锁 -> 见过 -> 已解锁
    public void SetEquipState(int id, eCardLockState state)
    {
        if (state > this.GetEquipState (id)) 
        {
            this.equipDic [id] = state;
        }
    }
}
