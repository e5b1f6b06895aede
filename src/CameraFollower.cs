/*
 * Moves a camera-follow object around a looping route of waypoints once a race start timer has
 * run. Start builds the route from the lane's child transforms. Each frame, Update measures the
 * time since DerbyMainScript.mainScript.lastTime against three thresholds: it requests the gate
 * sound at 2.7 s, opens the gate at 3.2 s, then steers and runs the camera animation from 3.3 s.
 * Run heads for the current waypoint and moves to the next one when close enough, wrapping back to
 * the first at the end.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [SerializeField]
    public int currentPoint;
    public float speed = 2;
    /// <summary>
    /// Distance in world units within which the current waypoint counts as reached, so the index
    /// moves on to the next one.
    /// </summary>
    private float reachDist = 30;

    public GameObject menu;
    public GameObject gate;
    public GameObject camAnim;
    public GameObject objGate;
    public GameObject objSoundManager;
    public Transform lane;
    Transform[] childs;
    private List<Transform> path;

    private bool stop;
    /// <summary>
    /// Latch that makes the gate sound request happen on only the first frame past 2.7 seconds,
    /// while the gate-opening call at 3.2 seconds repeats every frame.
    /// </summary>
    private bool flag1 = true;

    private MainCameraAnimation animScript;


    // Use this for initialization
    void Start()
    {
        animScript = camAnim.GetComponent<MainCameraAnimation>();
        objSoundManager = GameObject.Find("SoundManager");


        // GetComponentsInChildren also returns the lane itself and lists children in hierarchy
        // order, so the loop below drops the lane and keeps that order as the waypoint order.
        childs = lane.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform t in childs)
        {
            if (t != lane)
            {
                path.Add(t);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!stop)
        {
            if (Time.time - DerbyMainScript.mainScript.lastTime >= 2.7f && gate.activeInHierarchy == true && flag1)
            {
                flag1 = false;
                // Play the GateSound Effects
                objSoundManager.GetComponent<SoundManager>().playGateSound = true;
            }

            if (Time.time - DerbyMainScript.mainScript.lastTime >= 3.2f && gate.activeInHierarchy == true)
            {
                // open gate
                gate.GetComponent<GateScript>().openGate();
            }

            if (Time.time - DerbyMainScript.mainScript.lastTime >= 3.3f)
            {

                // Run the cameraFollower back and forth                   
                Run();
                if (animScript.gameObject.activeInHierarchy)
                {
                    animScript.RunAnimation();
                }

            }
        }
    }

    void Run()
    {

        // Calculate our rotation speed
        float rotSpeed = 10.0f;

        // Calculate the distance
        float dist = Vector3.Distance(path[currentPoint].position, transform.position);

        // Move the player 
        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        // Calculate our direction
        Quaternion lookAtWay = Quaternion.LookRotation(path[currentPoint].position - transform.position);

        // Rotate to our path direction
        transform.rotation = Quaternion.Lerp(transform.rotation, lookAtWay, rotSpeed * Time.deltaTime);

        if (dist <= reachDist)
        {
            currentPoint++;
        }

        // Restart waypoint from beginning
        if (currentPoint >= path.Count)
        {
            currentPoint = 0;
        }
    }
}
