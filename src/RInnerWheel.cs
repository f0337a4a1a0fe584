using UnityEngine;

/// <summary>
/// The inner wheel of the 8-wheel table: it turns with the balls, slowing at their rate.
/// </summary>
public class RInnerWheel : MonoBehaviour
{
    private Animator animator;
    private float currentspeed;
    private bool IsAnim;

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
            // Same fall from max to min speed as RStopBall, so wheel and balls stop together.
            currentspeed -= (RolletGameHolder.AnimationMaxValue - RolletGameHolder.AnimationMinValue) / RolletGameHolder.AnimationTimeToReach * Time.deltaTime;
            animator.SetFloat("SpeedMultiplier", currentspeed);
        }
        else
        {
            IsAnim = false;
        }
    }

    public void AnimationStart()
    {
        currentspeed = RolletGameHolder.AnimationMaxValue;
        animator.SetFloat("SpeedMultiplier", currentspeed);
        IsAnim = true;
    }
}
