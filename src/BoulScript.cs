/*
 * Tracks in one static flag, shared by every instance, whether the ball animation has stopped.
 * Stopping the animation also silences the ball sound and sends StopAllAnimations to the main Keno
 * script.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoulScript : MonoBehaviour
{
    private static bool animationIsStop;

    public AudioSource boulSound;

    void Start()
    {
        // Each instance's Start clears the shared flag.
        animationIsStop = false;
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
    public void SetAnimationIsStop()
    {
        AnimationIsStop = true;
        boulSound.Stop();
        KenoMainScript.mainScript.SendMessage("StopAllAnimations");
    }

    public void BoulSoundPlay()
    {
        boulSound.Play();
    }
}
