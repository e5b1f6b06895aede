/*
 * Runs the same waypoint walk as PathFollowing but with no animation, sound, particles or segment
 * lengths, and it starts after 3 s instead of 3.3 s. SpeedManager sets its speed per segment from
 * horse 0's segment lengths and the matching horse's segment times.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathFollowingPosition : MonoBehaviour {

    float reachDist = 30;

    public Transform lane;
    Transform[] childs;
    List<Transform> path;
    public int currentPoint = 0;
    public float speed = 2f;

    bool stop;
    public GameObject menu;

    public bool flag1 = true;
    public float distanceCovered;

    public bool first = false;
    public bool second = false;
    public bool third = false;

    void Start()
    {
        // The lane's own transform is returned as well and is skipped below.
        childs = lane.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform child in childs)
        {
            if (child != lane)
            {
                path.Add(child);
            }
        }
    }

    void Update()
    {
        if (!stop)
        {
            // Starts 0.3 s before the matching PathFollowing runner.
            if (Time.time - DerbyMainScript.mainScript.lastTime >= 3f)
            {
                Run();
            }
        }
    }

    void Run()
    {
        float rotationSpeed = 10;
        // Distance is taken before moving, so the 30-unit reach test uses the frame's starting
        // point.
        float currDist = Vector3.Distance(path[currentPoint].position, transform.position);
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        distanceCovered += Time.deltaTime * speed;
        Quaternion rotation = Quaternion.LookRotation(path[currentPoint].position - transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, rotationSpeed * Time.deltaTime);

        if (currDist <= reachDist)
        {
            currentPoint = currentPoint + 1;
        }

        // Past the last waypoint: halt for good and reset the index.
        if (currentPoint >= path.Count)
        {
            stop = true;
            currentPoint = 0;
        }

    }

}
