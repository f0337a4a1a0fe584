/// <summary>
/// One Keno slip in the cart: the chosen numbers (zero-based) and how many times it is played.
/// </summary>
public struct MyCart
{
    public int[] myBets;
    public int myQuantity;

    public MyCart(int[] bets, int quantity)
    {
        myBets = bets;
        myQuantity = quantity;
    }
}
