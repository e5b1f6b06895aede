/*
 * Starts the ball animation when the collider of the drawn number's pocket enters this start
 * trigger. OnTriggerEnter first reads the drawn value for the current draw type. It ignores any
 * collider whose first child is not named "Number" plus that value. On the first match only, while
 * Globals.AnimationStartCounter is 0, it rotates and starts the ball, sets the camera start
 * position, disables nearby start colliders and deactivates this trigger.
 */
using UnityEngine;
#pragma warning disable
public class StartTriggerScript : MonoBehaviour
{
    public float rotValue;
    public GameObject objBallAnimaion;
    public GameObject innerWheel;
    public static int m_ani = 1;
    public static int outtrig = 0;

    public GameObject InnerWheelPolysurface;
    public static StartTriggerScript starttriggerobj;

    void Awake()
    {
        // Registered in Awake, so the static handle is set before any Start runs.
        starttriggerobj = this;
    }
    // Use this for initialization
    void Start()
    {
        VirtualKeybourdScript.current = UnityEngine.EventSystems.EventSystem.current;
        this.objBallAnimaion = GameObject.Find("ball_animation");
        innerWheel = GameObject.Find("inner_wheel2");
        this.gameObject.SetActive(true);


        if (this.objBallAnimaion.transform.GetChild(0).gameObject.activeSelf == true)
        {
            Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAActive");
        }
        else
        {
            Debug.Log("Not active");
        }
    }

    void OnTriggerEnter(Collider other)
    {

        // Stays 0 if dr_type has none of F, T or O; the checks run in F, T, O order, so F wins
        // when several letters are present.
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


        // For example, a drawn value of 17 only reacts to a collider whose first child is named
        // Number17.
        if (other.gameObject.transform.GetChild(0).name == "Number" + ValToStop1)
        {
            // Later matches only raise the counter; StopBall.ReloadBalance resets it to 0 for the
            // next spin.
            if (Globals.AnimationStartCounter == 0)
            {
                // Only the first character of dr_type is tested here, unlike the Contains checks
                // above.
                if (RouletteMainScript.drtype[0] != 'O')
                {
                    BallAnimScript.thisObj.NumberTriggers[ValToStop1].enabled = false;
                }
                this.objBallAnimaion.transform.GetChild(0).gameObject.SetActive(true);
                // The GameObject is found as "StartTriggers" + its position; positions are 45 degrees
                // apart, so "StartTriggers3" turns the ball to 90 degrees.
                this.objBallAnimaion.transform.localEulerAngles = new Vector3(0, (System.Convert.ToInt32(this.gameObject.name.Replace("StartTriggers", string.Empty)) - 1) * 45, 0);
                // Seeding from the last draw time repeats the camera start position for the same
                // draw; Range(1, 5) gives 1..4 and Range(1, 20) gives 1..19.
                UnityEngine.Random.seed = (int)Globals.timeLastDraw.ToFileTimeUtc();
                if (Globals.m_gameIndex == (int)GameTypeIndex.RoulleteAmerican || Globals.m_gameIndex == (int)GameTypeIndex.RoulleteItalian)
                {
                    CameraScript.startPosNumber = UnityEngine.Random.Range(1, 5);
                }
                else
                {
                    CameraScript.startPosNumber = UnityEngine.Random.Range(1, 20);
                }

                if (RouletteMainScript.drtype[0] != 'O')
                {
                    // Disables start position outtrig and its two neighbours on a ring of eight,
                    // wrapping at the ends: outtrig 0 disables 0, 1 and 7, and outtrig 7 disables
                    // 7, 0 and 6.
                    CameraScript.cameraScriptObj.arrStartPositions[outtrig].GetComponent<BoxCollider>().enabled = false;

                    CameraScript.cameraScriptObj.arrStartPositions[(((outtrig + 1) == 8) ? 0 : outtrig + 1)].GetComponent<BoxCollider>().enabled = false;

                    CameraScript.cameraScriptObj.arrStartPositions[(((outtrig - 1) == -1) ? 7 : outtrig - 1)].GetComponent<BoxCollider>().enabled = false;

                }
                this.objBallAnimaion.GetComponent<Animator>().SetBool("AnimateBall", true);

                // Deactivating this trigger keeps it from starting the ball a second time.
                this.gameObject.SetActive(false);
                m_ani++;
                // Cycles through 1..19, wrapping back to 1 when it reaches 20.
                if (m_ani == 20)
                {
                    m_ani = 1;
                }

            }
            Globals.AnimationStartCounter++;
        }
    }
}
