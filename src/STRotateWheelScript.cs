using UnityEngine;

/// <summary>
/// Wheel of the single target table, whose screen this version does not hold.
/// </summary>
public class STRotateWheelScript : MonoBehaviour
{
    public static STRotateWheelScript objRatatewheescript;
    /// <summary>
    /// True while the wheel goes back to its rest position; a result waits for it.
    /// </summary>
    public bool resetAnimFlag;

    void Awake()
    {
        objRatatewheescript = this;
    }

    /// <summary>
    /// Turns the wheel to this draw's number, the timer or spin result by draw type.
    /// </summary>
    public void play()
    {
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.valSTTimer : Globals.valSTSpin }, "");
    }
}
