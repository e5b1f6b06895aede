/*
 * Switches the active camera from cam4 to cam5 when CameraFollowObject enters; the empty Start
 * adds nothing.
 */
using UnityEngine;

public class CameraTrigger5Script : MonoBehaviour {

    public GameObject cam4;
    public GameObject cam5;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "CameraFollowObject")
        {
            cam5.SetActive(true);
            cam4.SetActive(false);
        }
    }
}
