using System.Collections;
using UnityEngine;

/// <summary>
/// Main script of the baccarat table, whose screen this version does not hold.
/// </summary>
public class BaccaratMainScript : MonoBehaviour
{
    public static BaccaratMainScript mainScript;

    void Awake()
    {
        mainScript = this;
    }

    public void Reset()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    /// <summary>
    /// Deals this draw's cards, the timer or spin result by draw type, with the winning side.
    /// </summary>
    public IEnumerator BaccartAnimation()
    {
        yield return null;
        Globals.ACTION_START_ANIMATION?.Invoke(Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.BaccaratTimerResultArray : Globals.BaccaratSpinResultArray, Globals.winnerBaccarat);
    }

    public void ResultBar()
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(true);
    }
}
