using UnityEngine;

/// <summary>
/// Main script of a triple wheel table, whose screen this version does not hold.
/// </summary>
public class TripleMainScript : MonoBehaviour
{
    public static TripleMainScript mainScript;
    public static float totalSingleBetWin, totalDoubleBetWin, totalTripleBetWin;
    /// <summary>
    /// True once the wheels have stopped, so a result that came later can be shown.
    /// </summary>
    public static bool boolAnimover;

    void Awake()
    {
        mainScript = this;
    }

    public void ClearBets()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    public void ShowTripleResult(bool b)
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(b);
    }
}
