/// <summary>
/// Wraps a single integer value in a BaseModel, set through Create.
/// </summary>
public class ValueModel : BaseModel
{
    public int value;

    public static ValueModel Create(int value)
    {
        return new ValueModel()
        {
            value = value,
        };
    }
}
