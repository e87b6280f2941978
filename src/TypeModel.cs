/// <summary>
/// Wraps a single integer type value in a BaseModel.
/// </summary>
public class TypeModel : BaseModel {
    public int type;

    public static TypeModel Create(int type)
    {
        return new TypeModel()
        {
            type = type,
        };
    }
}
