/*
 * Ramps an Animator's "SpeedMultiplier" linearly down from the holder's max to its min after
 * BallAnimationStart, then stops updating it.
 */
using UnityEngine;

public class RStopBall : MonoBehaviour
{
    public int Reult;
    public int TrophyIndex;
    private Animator animator;
    public float currentspeed;
    public bool IsAnim;

	void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (!IsAnim)
        {
            return;
        }
        if (currentspeed > RolletGameHolder.AnimationMinValue)
        {
            // Constant rate covering max-to-min over AnimationTimeToReach seconds, e.g. max 3, min
            // 1, time 2 gives 1 per second.
            float _speedReduceSpaeed = (RolletGameHolder.AnimationMaxValue - RolletGameHolder.AnimationMinValue) / RolletGameHolder.AnimationTimeToReach * Time.deltaTime;

            currentspeed -= _speedReduceSpaeed;
            animator.SetFloat("SpeedMultiplier", currentspeed);
        }
        else
        {
            // The last value set may dip slightly below the minimum and stays applied.
            IsAnim = false;
        }
    }

    public void ResultAssigne()
    {
        RolletGameHolder._objE8R.AnimationComplete(Reult, TrophyIndex);
    }

    public void BallAnimationStart()
    {
        currentspeed = RolletGameHolder.AnimationMaxValue;
        IsAnim = true;
    }
}
