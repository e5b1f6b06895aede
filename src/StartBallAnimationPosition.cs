/*
 * Starts the ball and inner-wheel animations for the drawn roulette number and sets the camera
 * start position. starBallPostionToStartAnimation reads the drawn value for the current draw type.
 * Only while Globals.AnimationStartCounter is 0 does it pick a random ballAngle entry, derive the
 * inner-wheel angle and trigger both Animators. Every call increments the counter, and
 * StopBall.ReloadBalance sets it back to 0.
 */
using UnityEngine;
using System.Diagnostics;
#pragma warning disable
public class StartBallAnimationPosition : MonoBehaviour
{
    public float rotValue;
    public GameObject objBallAnimaion;
    public GameObject InnerWheelAnimation;
    public static int m_ani = 1;
    public static int outtrig = 0;
    public static StartBallAnimationPosition starBallAnimationObj;

   
    /// <summary>
    /// Holds 38 angles, indexed both by the random pick and by the drawn value, so the drawn value
    /// must lie in 0..37.
    /// </summary>
    private float[] ballAngle = { 0.000000f, 189.473850f, 9.473690f, 227.368620f, 47.368450f, 265.263400f, 85.263214f, 303.158170f, 123.157990f, 341.052950f, 161.052760f, 312.631870f, 132.631680f, 198.947540f, 18.947380f, 236.842320f, 56.842140f, 274.737100f, 94.736910f, 113.684296f, 293.684480f, 75.789520f, 255.789700f, 37.894760f, 217.894930f, 151.579070f, 331.579250f, 170.526460f, 350.526640f, 142.105380f, 322.105560f, 104.210600f, 284.210800f, 66.315830f, 246.316010f, 28.421070f, 208.421230f, 180.000150f };
    // Use this for initialization
    void Start()
    {
        UnityEngine.Debug.Log(ballAngle.Length + "   ball length");
        starBallAnimationObj = this;
        VirtualKeybourdScript.current = UnityEngine.EventSystems.EventSystem.current;
        this.objBallAnimaion = GameObject.Find("ball_animation");
        InnerWheelAnimation = GameObject.Find("inner wheel(421fr)");
    }

    public void starBallPostionToStartAnimation()
    {

        // Stays 0 when dr_type contains none of F, T or O.
        int ValToStop1 = 0;
        if (RouletteMainScript.drtype.Contains("F"))
        {
            ValToStop1 = Globals.valStopRTimer;
        }
        else if (RouletteMainScript.drtype.Contains("T"))
        {
            ValToStop1 = Globals.valStopRTable;
        }
        else if (RouletteMainScript.drtype.Contains("O"))
        {
            ValToStop1 = Globals.valStopRSpin;
        }
        if (Globals.AnimationStartCounter == 0)
        {

            this.objBallAnimaion.transform.GetChild(0).gameObject.SetActive(true);

            // Range(0, 360) yields 0..359 and modulo 38 keeps the index in 0..37; for example, 100
            // gives 24, and ballAngle[24] is 217.89.
            int RandomNumber = UnityEngine.Random.Range(0,360)% 38;

            Globals.AngleToRotateBall = ballAngle[RandomNumber];
            UnityEngine.Debug.Log("Ball Angle " + Globals.AngleToRotateBall);

            // With a drawn value of 0 and a pick of 24, the result is -(360 - (0 + 217.89)) =
            // -142.11 degrees.
            Globals.AngleToRotateInnerWheel = -1 * (360 - (ballAngle[ValToStop1] + ballAngle[RandomNumber]));
            UnityEngine.Debug.Log("inner wheel last Rotate" + Globals.AngleToRotateInnerWheel);
            UnityEngine.Debug.Log(ValToStop1);


            // Seeding from the last draw time repeats the camera start position for the same draw;
            // Range(1, 5) gives 1..4 and Range(1, 20) gives 1..19.
            UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
            if (Globals.m_gameIndex == (int)GameTypeIndex.RoulleteAmerican || Globals.m_gameIndex == (int)GameTypeIndex.RoulleteItalian)
            {
                CameraScript.startPosNumber = UnityEngine.Random.Range(1, 5);
            }
            else
            {
                CameraScript.startPosNumber = UnityEngine.Random.Range(1, 20);
            }
            this.objBallAnimaion.GetComponent<Animator>().SetBool("AnimateBall", true);

            InnerWheelAnimation.GetComponent<Animator>().SetBool("AnimateInnerWheel",true);
            
            // Cycles through 1..19, wrapping back to 1 when it reaches 20.
            m_ani++;
            if (m_ani == 20)
            {
                m_ani = 1;
            }
        }
        Globals.AnimationStartCounter++;
    }

}
