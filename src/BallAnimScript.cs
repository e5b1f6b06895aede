/*
 * This drives the ball's sound, collider and draw labels around a ball animation. Start publishes
 * the instance through the static thisObj and enables every number trigger when the first
 * character of RouletteMainScript.drtype is 'O'. BallAnimationStart disables the child mesh
 * collider, writes the draw time, date and player labels from Globals, and plays the clip chosen
 * by CameraScript.startPosNumber at full or zero volume. BallAnimationOver re-enables the
 * collider. OnGUI draws the current frame rate in the top-left corner.
 */
using UnityEngine;
using System;
using Kimaya;
using System.Xml.Serialization;
using UnityEngine.UI;

public class BallAnimScript : MonoBehaviour {

	public static BallAnimScript thisObj = null;
	public Animator BallAnimator;
	public Animator InnerWheelAnimator;
    public AudioClip[] animSoundClip;
    public int num;
    public BoxCollider[] NumberTriggers;
	private float audiopitch;
    public static int annimationCount;
    DateTime startAnimTime;


    // Use this for initialization
    void Awake () {

        // Awake runs before any Start, so the inner wheel animator begins with this flag cleared
        // before other scripts can act on it.
        InnerWheelAnimator.SetBool("InnerWhellBool",false);
    }

    void Start () {
		// This is a static handle to the most recently started instance, so other scripts can
		// reach it without a reference.
		thisObj = this;
		if (RouletteMainScript.drtype [0] == 'O') {
			for (int i = 0; i < NumberTriggers.GetLength (0); i++) {
				NumberTriggers [i].enabled = true;
			}
		}
		audiopitch = base.GetComponent<AudioSource> ().pitch;
    }
	
	// Update is called once per frame
	void Update () {

    }


    public void BallAnimationStart()
    {
        base.gameObject.GetComponentInChildren<MeshCollider>().enabled = false;
        startAnimTime = System.DateTime.Now;
        RouletteMainScript.m_roulMainScript.m_Drtime.text = "DRAW: " + Globals.resultdrawtime;
        RouletteMainScript.m_roulMainScript.m_Drdate.text = "DATE: " + Globals.resultDrDate;
        RouletteMainScript.m_roulMainScript.m_DrOltid.text = "PLAYER: " + Globals.machine.ToString();

        // startPosNumber is 1-based, while clip indices are 0-based. With its default of 19, this
        // plays animSoundClip[18], so the array needs at least as many clips as the highest start
        // number.
        num = CameraScript.startPosNumber - 1;

        base.GetComponent<AudioSource>().PlayOneShot(animSoundClip[num]);

        // The volume is chosen by Globals.RouletteStarted, so when the roulette has not started,
        // the clip plays silent instead of being skipped.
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
        base.gameObject.GetComponentInChildren<MeshCollider>().enabled = true;
    }

    public void BallJumpSound()
    {
    }

    public void BallAnimOverSound()
    {
    }

    void OnGUI()
    {
        // 1 / smoothDeltaTime gives frames per second; a smoothed frame time of 0.0167 s shows
        // about 60.
        GUI.Label(new Rect(0, 0, 100, 100), ((float)(1 / Time.smoothDeltaTime)).ToString());
    }
}
