/// <summary>
/// A bet button that replays one stored step of the table (undo, last bet, double up).
/// </summary>
public interface IButtonData
{
    void ButtonClickedActions(int bet);
}
