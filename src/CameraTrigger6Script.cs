/*
 * Switches the active camera from cam5 to cam6 whenever CameraFollowObject enters this trigger.
 */
using UnityEngine;

public class CameraTrigger6Script : MonoBehaviour {

    public GameObject cam5;
    public GameObject cam6;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CameraFollowObject")
        {
            cam6.SetActive(true);
            cam5.SetActive(false);
        }
    }
}
