/*
 * While KERMainScript.isruningAnimtion is true, each BallBoostSpeed call lowers both static speeds
 * by 1. It then writes them to the "Speed" parameter of the inner-wheel and ball Animators.
 * Repeated calls keep subtracting, because no lower limit is set here.
 */
using UnityEngine;

public class SppedChangeOnBallAndWheel : MonoBehaviour {

	void Start () {
		
	}
	
	public void BallBoostSpeed () {
       if (KERMainScript.isruningAnimtion)
        {
            KERMainScript.BallAndInnerWheelRotateSpeed -= 1f;
            KERMainScript.InnerWheelRotateSpeed -= 1f;
            KERMainScript.kERMainScript.Innerwheel.GetComponent<Animator>().SetFloat("Speed", KERMainScript.BallAndInnerWheelRotateSpeed);
            KERMainScript.kERMainScript.BallAnim.SetFloat("Speed", KERMainScript.InnerWheelRotateSpeed);
        }    
	}
}
