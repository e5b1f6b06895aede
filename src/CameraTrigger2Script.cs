/*
 * Switches the active camera from cam1 to cam2 whenever CameraFollowObject enters this trigger.
 */
using UnityEngine;

public class CameraTrigger2Script : MonoBehaviour {

    public GameObject cam1;
    public GameObject cam2;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CameraFollowObject")
        {
            cam2.SetActive(true);
            cam1.SetActive(false);
        }
    }
}
