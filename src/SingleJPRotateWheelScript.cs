using UnityEngine;

/// <summary>
/// Wheel of the single target jackpot table, whose screen this version does not hold.
/// </summary>
public class SingleJPRotateWheelScript : MonoBehaviour
{
    public static SingleJPRotateWheelScript objRatatewheescript;
    /// <summary>
    /// True while the wheel goes back to its rest position; a result waits for it.
    /// </summary>
    public bool resetAnimFlag;

    void Awake()
    {
        objRatatewheescript = this;
    }

    /// <summary>
    /// Turns the wheel to this draw's number, with the jackpot count of the timer or spin draw.
    /// </summary>
    public void play()
    {
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.valST }, (Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.valJackpotTimer : Globals.valJackpotSpin).ToString());
    }
}
