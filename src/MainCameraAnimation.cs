/*
 * Sets the Animator's CameraTurn bool; CameraFollower calls this every frame once running.
 */
using UnityEngine;

public class MainCameraAnimation : MonoBehaviour {

    Animator anim;
	void Start () {
        anim = GetComponent<Animator>();
    }
	
	public void RunAnimation()
    {
        anim.SetBool("CameraTurn", true);
    }
}
