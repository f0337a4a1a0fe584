using UnityEngine;

/// <summary>
/// Wheels of the triple table, whose screen this version does not hold.
/// </summary>
public class WheelRotationScript : MonoBehaviour
{
    public static WheelRotationScript wheelRotationScript;

    void Awake()
    {
        wheelRotationScript = this;
    }

    /// <summary>
    /// Turns the wheels to this draw's number, the timer or spin result by draw type.
    /// </summary>
    public void RotateWheels()
    {
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.valTripleTimer : Globals.valTripleSpin }, "");
    }
}
