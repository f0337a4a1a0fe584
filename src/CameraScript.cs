using System.Collections;
using UnityEngine;

/// <summary>
/// Cameras of the roulette tables whose screens this version does not hold.
/// </summary>
public class CameraScript : MonoBehaviour
{
    public static CameraScript cameraScriptObj;
    public GameObject objTopMiddleCamera;
    /// <summary>
    /// The eight places the ball can be thrown from, one every 45 degrees.
    /// </summary>
    public GameObject[] arrStartPositions = new GameObject[8];

    void Awake()
    {
        cameraScriptObj = this;
    }

    /// <summary>
    /// Starts the spin of this draw's number: the timer, table or spin result by draw type.
    /// </summary>
    public IEnumerator CameraAnimationStart()
    {
        yield return null;
        byte drtype = Globals.GameList[Globals.CurrentGameNumber].dr_type[0];
        int result = drtype == Globals.DRTYPE_TIMER ? Globals.valStopRTimer : drtype == Globals.DRTYPE_TABLE ? Globals.valStopRTable : Globals.valStopRSpin;
        Globals.ACTION_START_ANIMATION?.Invoke(new int[] { result }, "");
    }
}
