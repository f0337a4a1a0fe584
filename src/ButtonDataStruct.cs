/// <summary>
/// One undo step: the buttons touched and the amount each of them got, index by index.
/// </summary>
public struct ButtonDataStruct
{
    public IButtonData[] ButtonCommands;
    public int[] BetAmount;
}
