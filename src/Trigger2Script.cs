/*
 * When a collider tagged HorseJockey1 to HorseJockey10 leaves this trigger, clears that horse's
 * SpeedCheck flag on the SpeedManager found by name in Start, undoing what Trigger1Script set.
 */
using UnityEngine;

public class Trigger2Script : MonoBehaviour {
	

	SpeedManager speedManager;
	// Use this for initialization
	void Start () {
		speedManager = GameObject.Find ("Speed Manager").GetComponent<SpeedManager> ();
	}

	/// <summary>
	/// Tags are compared for equality, so HorseJockey1 does not match HorseJockey10; any other tag
	/// changes nothing.
	/// </summary>
	void OnTriggerExit (Collider other) {

		if (other.gameObject.tag == "HorseJockey1")
		{
			speedManager.h1SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey2") {
			speedManager.h2SpeedCheck = false;
		} 

		if (other.gameObject.tag == "HorseJockey3") {
			speedManager.h3SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey4") {
			speedManager.h4SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey5") {
			speedManager.h5SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey6") {
			speedManager.h6SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey7") {
			speedManager.h7SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey8") {
			speedManager.h8SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey9") {
			speedManager.h9SpeedCheck = false;
		}

		if (other.gameObject.tag == "HorseJockey10") {
			speedManager.h10SpeedCheck = false;
		}


	}
}
