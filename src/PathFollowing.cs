/*
 * Moves a runner along the child transforms of a lane. Start collects the waypoints and sums their
 * gaps into six segment lengths. Once 3.3 s have passed since the shared start time, each Update
 * turns the runner toward the current waypoint and moves it forward at speed. SpeedManager reads
 * distanceCovered and trackDistance to set speed per segment. On the first running frame the
 * script starts horse and crowd sound through the SoundManager object, and when not on mobile it
 * shows two particle objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathFollowing : MonoBehaviour
{
    /// <summary>
    /// Distance in world units at which the current waypoint counts as reached and the target moves
    /// on to the next one.
    /// </summary>
    float reachDist = 30;

    public Transform lane;
    Transform[] childs;
    /// <summary>
    /// Descendants of lane in GetComponentsInChildren order, which is depth first, with lane itself
    /// left out.
    /// </summary>
    List<Transform> path;
    public int currentPoint = 0;

    /// <summary>
    /// Set once the last waypoint is passed; nothing here clears it, so the runner stays halted.
    /// </summary>
    bool stop;
    public GameObject menu;
    private Animator anim;

    public bool flag1 = true;
    /// <summary>
    /// Sum of speed times deltaTime over running frames, so it measures distance travelled, not
    /// progress along the waypoints.
    /// </summary>
    public float distanceCovered;

    public bool first = false;
    public bool second = false;
    public bool third = false;

    public float[] currentDistance;
    public float[] trackDistance = new float[6];

    public GameObject p1;
    public GameObject p2;
    private bool ActivatedParticles = false;
    private bool flagSound = true;
    public float speed = 2f;

    void Start()
    {
        p1.SetActive(false);
        p2.SetActive(false);

        anim = GetComponent<Animator>();

        // GetComponentsInChildren also returns lane's own transform, which is why the loop below
        // filters it out.
        childs = lane.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform child in childs)
        {
            if (child != lane)
            {
                path.Add(child);
            }
        }

        // Needs at least 67 waypoints, because index 66 is read. Segments 1 and 3 sum the gaps
        // over points 1 to 34 and 35 to 65. Segments 0, 2 and 4 are single gaps.
        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                trackDistance[i] = Vector3.Distance(path[0].position, path[1].position);
            }
            else if (i == 1)
            {
                trackDistance[i] = 0;
                for (int j = 1; j < 34; j++)
                {
                    trackDistance[i] = trackDistance[i] + Vector3.Distance(path[j].position, path[j + 1].position);
                }
            }
            else if (i == 2)
            {
                trackDistance[i] = Vector3.Distance(path[34].position, path[35].position);
            }
            else if (i == 3)
            {
                trackDistance[i] = 0;
                for (int j = 35; j < 65; j++)
                {
                    trackDistance[i] = trackDistance[i] + Vector3.Distance(path[j].position, path[j + 1].position);
                }
            }
            else if (i == 4)
            {
                trackDistance[i] = Vector3.Distance(path[65].position, path[66].position);
            }
            else if (i == 5)
            {
                // The last segment gets a fixed length instead of a measured one.
                trackDistance[i] = 1000;
            }
        }
    }

    void Update()
    {
        if (!stop)
        {
            // lastTime is set in SpeedManager.Awake, so every runner waits the same 3.3 s from
            // scene start.
            if (Time.time - DerbyMainScript.mainScript.lastTime >= 3.3f)
            {
                anim.SetBool("runAnim", true);
                Run();
                ActivatedParticles = true;
                // flagSound makes the two sound flags get set only on the first running frame.
                if (flagSound == true)
                {
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playHorseSound = true;
                    GameObject.Find("SoundManager").GetComponent<SoundManager>().playAudienceSound = true;
                    flagSound = false;
                }
            }    
        }
        // ActivatedParticles is set again on every running frame, so on non-mobile the particles
        // are re-enabled each frame.
        if (ActivatedParticles)
        {
            if (Globals.isMobile == false)
            {
                ActivatedParticles = false;
                p1.SetActive(true);
                p2.SetActive(true);
            }
        }

    }

    void Run()
    {
        float rotationSpeed = 10;
        // Measured before the move, so the reach test uses this frame's starting position.
        float currDist = Vector3.Distance(path[currentPoint].position, transform.position);
        // Translate defaults to local space, so forward is the facing direction that the rotation
        // below steers toward the waypoint.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        distanceCovered += Time.deltaTime * speed;
        Quaternion rotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
        // The Lerp factor is 10 × deltaTime. At 60 fps that is about 0.17, so the runner covers
        // about a sixth of the remaining turn each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, rotationSpeed * Time.deltaTime);

        if (currDist <= reachDist)
        {
            currentPoint = currentPoint + 1;
        }

        if (currentPoint >= path.Count)
        {
            stop = true;
            currentPoint = 0;
        }
    }

}
