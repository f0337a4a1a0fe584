using System.Collections;
using UnityEngine;

/// <summary>
/// Main script of the three dice table, whose screen this version does not hold.
/// </summary>
public class ThreeDiceMainScript : MonoBehaviour
{
    public static ThreeDiceMainScript mainScript;

    void Awake()
    {
        mainScript = this;
    }

    public void ClearButtonOnclickHandler()
    {
        Globals.ACTION_CEARBET?.Invoke();
        Globals.TotalBet = Globals.TotalWin = 0;
    }

    /// <summary>
    /// Rolls this draw's dice, the timer or spin result by draw type.
    /// </summary>
    public IEnumerator AnimationStart()
    {
        yield return null;
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.valTDTimer : Globals.valTDSpin }, "");
    }

    public void ResultBar()
    {
        Globals.ACTION_SHOW_RESULT?.Invoke(true);
    }
}
