using UnityEngine;

/// <summary>
/// Main script of a single target table, whose screen this version does not hold.
/// </summary>
public class STMainScript : MonoBehaviour
{
    public static STMainScript mainScript;

    void Awake()
    {
        mainScript = this;
    }

    public void ClearBets()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    public void ShowSingletargetResult(bool b)
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(b);
    }
}
