/*
 * Animation-event handlers that step the Keno result balls in sequence through KenoMainScript's
 * shared static state. Each PlayNextResultingBallAnimation call triggers the ball at
 * animatingBallNumber, colors the bet button of the previous ball as a winner, and advances the
 * counter. SetAnimationIsStop colors the ball just played and, one second later, stops all
 * animations if 20 balls have played.
 */
using System;
using UnityEngine;

public class ResultingBallScript : MonoBehaviour
{
    private static bool animationIsStop;

    // Start is called before the first frame update
    private void Start()
    {
        animationIsStop = false;
    }

    public void PlayNextResultingBallAnimation()
    {
        try
        {
            KenoMainScript.resultingBalls[KenoMainScript.animatingBallNumber].GetComponent<Animator>().SetTrigger("Play");

            if (KenoMainScript.animatingBallNumber > 0)
            {
                // Ball numbers are 1-based while betButtons is 0-based, so ball 7 maps to
                // betButtons[6].
                KenoMainScript.betButtons[KenoMainScript.resulingBallNumbers[KenoMainScript.animatingBallNumber - 1] - 1]
                .GetComponent<BetButtonScript>().changeToWinningColor();
            }

            KenoMainScript.animatingBallNumber++;
        }
        catch (IndexOutOfRangeException exception)
        {
            print("Exception: " + exception.Message);
        }

    }

    public void KenoFallingBallAudio()
    {
        KenoMainScript.mainScript.kenoFallingBall.Play();
    }

    public static bool AnimationIsStop { get => animationIsStop; set => animationIsStop = value; }

    public void SetAnimationIsStop()
    {
        KenoMainScript.betButtons[KenoMainScript.resulingBallNumbers[KenoMainScript.animatingBallNumber - 1] - 1]
                    .GetComponent<BetButtonScript>().changeToWinningColor();
        Invoke("SetAnimationIsStopRoutine", 1f);
    }

    private void SetAnimationIsStopRoutine()
    {
        if (KenoMainScript.animatingBallNumber == 20)
        {
            AnimationIsStop = true;
            KenoMainScript.mainScript.SendMessage("StopAllAnimations");
        }
    }
}
