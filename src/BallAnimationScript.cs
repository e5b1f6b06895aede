/*
 * Like BallAnimScript, this sets up the draw labels and start sound when a ball animation begins,
 * but without toggling colliders or triggers. BallAnimationStart first turns the ball animation
 * object held by StartBallAnimationPosition to Globals.AngleToRotateBall about Y. It then writes
 * the draw time, date and player labels and plays the clip indexed by CameraScript.startPosNumber,
 * muted unless Globals.RouletteStarted is set. CallStopBallAnimation hands off to
 * StopBallPostion.m_stopBall.PositionToStopBall.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class BallAnimationScript : MonoBehaviour {

	public static BallAnimationScript thisObj = null;
	public Animator BallAnimator;
	public Animator InnerWheelAnimator;
    public AudioClip[] animSoundClip;
    public int num;
    public BoxCollider[] NumberTriggers;
	private float audiopitch;
    public static int annimationCount;
    DateTime startAnimTime;
    Stopwatch sw;

    
    // Use this for initialization
    void Start () {
		// The static handle points to the latest started instance.
		thisObj = this;
        audiopitch = base.GetComponent<AudioSource>().pitch;
    }
	
	// Update is called once per frame
	void Update () {

        float shocktime = Time.smoothDeltaTime;
    }


    public void BallAnimationStart()
    {
        // This assigns the whole local rotation as (0, angle, 0), replacing any earlier X/Z tilt
        // rather than adding to the current angle.
        StartBallAnimationPosition.starBallAnimationObj.objBallAnimaion.transform.localEulerAngles = new Vector3(0f, Globals.AngleToRotateBall, 0.0f);
        startAnimTime = System.DateTime.Now;
        RouletteMainScript.m_roulMainScript.m_Drtime.text = "DRAW: " + Globals.resultdrawtime;
        RouletteMainScript.m_roulMainScript.m_Drdate.text = "DATE: " + Globals.resultDrDate;
        RouletteMainScript.m_roulMainScript.m_DrOltid.text = "PLAYER: " + Globals.machine.ToString();
        
        // The 1-based start number becomes a 0-based clip index, so a start number of 1 plays
        // animSoundClip[0].
        num = CameraScript.startPosNumber-1;

        base.GetComponent<AudioSource>().PlayOneShot(animSoundClip[num]);

        if (Globals.RouletteStarted == true)
        {
            base.GetComponent<AudioSource>().volume = 1;
        }
        else
        {
            base.GetComponent<AudioSource>().volume = 0;
        }
    }

    public void BallAnimationOver()
    {

    }

    public void BallJumpSound()
    {
    }

    public void BallAnimOverSound()
    {
    }

    /// <summary>
    /// This exposes the stop step of the other component as a method on this object, so it can be
    /// called from here.
    /// </summary>
    public void CallStopBallAnimation()
    {
        StopBallPostion.m_stopBall.PositionToStopBall();
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 100, 100), ((float)(1 / Time.smoothDeltaTime)).ToString());
    }
}
