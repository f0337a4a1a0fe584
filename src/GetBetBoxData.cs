/// <summary>
/// What a bet box's InsertBet or MinusBet decided: the new amount, or an error to show.
/// </summary>
public struct GetBetBoxData
{
    public int Amount;
    public bool IsEroor;
    public string Error;
}
