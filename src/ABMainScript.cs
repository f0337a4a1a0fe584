using System.Collections;
using UnityEngine;

/// <summary>
/// Main script of the Andar Bahar table, whose screen this version does not hold.
/// </summary>
public class ABMainScript : MonoBehaviour
{
    public static ABMainScript mainScriptObj;

    void Awake()
    {
        mainScriptObj = this;
    }

    public void Clear()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    /// <summary>
    /// Deals this draw's cards, the timer or spin result by draw type; the wait lets the result
    /// record be read first.
    /// </summary>
    public IEnumerator ABanimationStart()
    {
        yield return null;
        Globals.ACTION_START_ANIMATION?.Invoke(Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.AB_TimerResultArray : Globals.AB_SpinResultArray, new string(Globals.resultAndarBahar));
    }

    public void ResultBar()
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(true);
    }
}
