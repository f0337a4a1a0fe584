/// <summary>
/// An empty class with no fields or methods; it holds no state.
/// </summary>
public class DerbyMyCart
{
}
