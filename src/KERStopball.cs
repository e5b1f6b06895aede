/*
 * Hides its own mesh at start. StopBall stops the sound manager's audio and tells KERMainScript
 * the animation has ended, finding both objects by name on every call.
 */
using UnityEngine;

public class KERStopball : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<MeshRenderer>().enabled = false;
    }

    public void StopBall()
    {
        Debug.Log("STop");
        GameObject.Find("SOUND MANAGER").GetComponent<KERSound>().RoulleteStopmethod();
        GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>().AnimationEnd();
    }
}
