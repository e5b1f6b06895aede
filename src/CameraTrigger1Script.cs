/*
 * Switches from cam0 to cam1 the first time CameraFollowObject enters; lapCount blocks every later
 * entry.
 */
using UnityEngine;

public class CameraTrigger1Script : MonoBehaviour {

    public GameObject cam0;
    public GameObject cam1;
    private int lapCount = 0;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "CameraFollowObject" && lapCount == 0)
        {
            cam1.SetActive(true);
            cam0.SetActive(false);
            lapCount++;
        }
    }
}
