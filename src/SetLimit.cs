/// <summary>
/// Limits of one bet kind; Index is the tag of the spots they apply to.
/// </summary>
public class SetLimit
{
    public string Index;
    public int LowerLimit;
    public int UpperLimit;
}
