/*
 * Tracks unlock states by card id in a dictionary that is loaded from and saved to an
 * "id,state;id,state" string. Ids absent from it read as locked, and SetCardState only ever raises
 * a state.
 */
using System.Collections.Generic;

/// <summary>
/// 图鉴中每张卡牌的解锁状态，保存在OptionData中，格式为 id,状态;id,状态
/// 没有记录的卡牌为未解锁
/// </summary>
public class LockCardModel : BaseModel
{
    private Dictionary<int, eCardLockState> cardDic;

    public static LockCardModel Create(string str)
    {
        var modle = new LockCardModel ();
        modle.Load (str);
        return modle;
    }

    protected void Load(string str)
    {
        this.cardDic = new Dictionary<int, eCardLockState> ();

        // An empty string leaves the dictionary empty instead of failing on parse.
        if (str.Length > 0) 
        {
            string[] strArr = str.Split (';');
            for (int i = 0; i < strArr.Length; i++) 
            {
                string[] itemArr = strArr [i].Split (',');
                // A repeated id keeps its last value; for example "101,2;101,1" stores 101 as 1.
                this.cardDic [(int)float.Parse (itemArr [0])] = (eCardLockState)(int)float.Parse (itemArr [1]);
            }
        }
    }

    public string ToStringData()
    {
        string str = string.Empty;
        // Entries follow the dictionary's enumeration order, so the saved order can differ from
        // the loaded one.
        foreach (KeyValuePair<int, eCardLockState> kv in this.cardDic) 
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

    public eCardLockState GetCardState(int id)
    {
        if (this.cardDic.ContainsKey (id)) 
        {
            return this.cardDic [id];
        }
        return eCardLockState.locked;
    }

    //状态只会往前走：未解锁 -> 见过 -> 已解锁
    public void SetCardState(int id, eCardLockState state)
    {
        // Relies on the numeric order of eCardLockState; a lower or equal state is ignored.
        if (state > this.GetCardState (id)) 
        {
            this.cardDic [id] = state;
        }
    }
}
