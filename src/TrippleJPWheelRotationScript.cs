using UnityEngine;

/// <summary>
/// Wheels of the triple jackpot table, whose screen this version does not hold.
/// </summary>
public class TrippleJPWheelRotationScript : MonoBehaviour
{
    public static TrippleJPWheelRotationScript wheelRotationScript;

    void Awake()
    {
        wheelRotationScript = this;
    }

    /// <summary>
    /// Turns the wheels to this draw's number, with the jackpot count of the timer or spin draw.
    /// </summary>
    public void RotateWheels()
    {
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { Globals.valTrippleJP }, (Globals.GameList[Globals.CurrentGameNumber].dr_type[0] == Globals.DRTYPE_TIMER ? Globals.valTrippleJPTimer : Globals.valTrippleJPSpin).ToString());
    }
}
