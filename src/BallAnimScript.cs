using UnityEngine;

/// <summary>
/// Ball of the roulette tables whose screens this version does not hold: a trigger per pocket,
/// enabled for the pocket the ball is to stop in, and the inner wheel's animator.
/// </summary>
public class BallAnimScript : MonoBehaviour
{
    public static BallAnimScript thisObj;
    public BoxCollider[] NumberTriggers;
    public Animator InnerWheelAnimator;

    void Awake()
    {
        thisObj = this;
    }
}
