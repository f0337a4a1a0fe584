using UnityEngine;

/// <summary>
/// The ball's place before a throw.
/// </summary>
public class StartBallAnimationPosition : MonoBehaviour
{
    public static StartBallAnimationPosition starBallAnimationObj;

    void Awake()
    {
        starBallAnimationObj = this;
    }

    /// <summary>
    /// Puts the ball at the start position picked for this draw (StartTriggerScript.outtrig).
    /// </summary>
    public void starBallPostionToStartAnimation()
    {
        transform.position = CameraScript.cameraScriptObj.arrStartPositions[StartTriggerScript.outtrig].transform.position;
    }
}
