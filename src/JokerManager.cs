using UnityEngine;

/// <summary>
/// Main script of the joker table, whose screen this version does not hold.
/// </summary>
public class JokerManager : MonoBehaviour
{
    public static JokerManager _objjoker;

    void Awake()
    {
        _objjoker = this;
    }

    public void Clear()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }
}
