/*
 * Switches the active camera from cam2 to cam3 each time CameraFollowObject enters.
 */
using UnityEngine;

public class CameraTrigger3Script : MonoBehaviour {

    public GameObject cam2;
    public GameObject cam3;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CameraFollowObject")
        {
            cam3.SetActive(true);
            cam2.SetActive(false);
        }
    }

}
