public partial class TCard
{
    /// <summary>
    /// These fields have no checks, so any int is accepted, including for the is-prefixed flags,
    /// which are ints rather than bools.
    /// </summary>
    public int id;
    public string name;
    public int type;
    public int owner;
    public int quality;
    public int energy;
    public int isJiChu;
    public int isStay;
    public int isRemove;
    public int isNone;
    public int isLock;
    public int isWeiYi;
    public int targetType;

    /// <summary>
    /// Until assigned, these strings are null, not empty.
    /// </summary>
    public string aniEffect;
    public string describeList;
    public string paramList;
    public string effect;
}
