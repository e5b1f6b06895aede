/*
 * Animation-event handlers for the Keno draw, working on counters and arrays held in
 * KenoMainScript. Each PlayNextResultingBallAnimation call starts the next ball's "Play" trigger,
 * marks the previous ball's bet button as winning and advances animatingBallNumber.
 * SetAnimationIsStop marks the latest ball, then one second later, once 20 balls have played, sets
 * the static flag and tells the main script to stop all animations.
 */
using System;
using UnityEngine;

public class ResultingBallScript : MonoBehaviour
{
    private static bool animationIsStop;

    void Start()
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
                // Ball numbers are 1-based while betButtons is 0-based, so ball 7 colours
                // betButtons[6].
                KenoMainScript.betButtons[KenoMainScript.resulingBallNumbers[KenoMainScript.animatingBallNumber - 1] - 1].GetComponent<BetButtonScript>().changeToWinningColor();
            }
            KenoMainScript.animatingBallNumber++;
        }
        catch (System.IndexOutOfRangeException ex)
        {
            // Past the last ball the failed lookup is only logged, and the counter is not
            // advanced.
            print("Exception: " + ex.Message);
        }
    }

    public static bool AnimationIsStop
    {
        get
        {
            return animationIsStop;
        }
        set
        {
            animationIsStop = value;
        }
    }

    public void KenoFallingBallAudio()
    {
        KenoMainScript.mainScript.kenoFallingBall.Play();
    }
    public void SetAnimationIsStop()
    {
        KenoMainScript.betButtons[KenoMainScript.resulingBallNumbers[KenoMainScript.animatingBallNumber - 1] - 1].GetComponent<BetButtonScript>().changeToWinningColor();
        Invoke("SetAnimationIsStopRoutine", 1);
    }

    void SetAnimationIsStopRoutine()
    {
        if (KenoMainScript.animatingBallNumber == 20)
        {
            AnimationIsStop = true;
            KenoMainScript.mainScript.SendMessage("StopAllAnimations");
        }
    }

}
