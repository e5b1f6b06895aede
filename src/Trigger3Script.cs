/*
 * When a collider tagged HorseJockey1 to HorseJockey10 enters, ends that horse's SpeedCheck stage
 * and starts its FinalSpeedCheck stage on the SpeedManager found by name in Start. Both flags are
 * written together, so after entry that horse has SpeedCheck cleared and FinalSpeedCheck set, even
 * if Trigger2Script has not run.
 */
using UnityEngine;

public class Trigger3Script : MonoBehaviour {


	SpeedManager speedManager;
	// Use this for initialization
	void Start () {
		// Looked up once by name, so an object named Speed Manager must exist when this trigger
		// starts.
		speedManager = GameObject.Find ("Speed Manager").GetComponent<SpeedManager> ();
	}

	/// <summary>
	/// A repeated entry rewrites the same values and has no further effect.
	/// </summary>
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "HorseJockey1")
		{
			speedManager.h1SpeedCheck = false;
			speedManager.h1FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey2") {
			speedManager.h2SpeedCheck = false;
			speedManager.h2FinalSpeedCheck = true;
		} 

		if (other.gameObject.tag == "HorseJockey3") {
			speedManager.h3SpeedCheck = false;
			speedManager.h3FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey4") {
			speedManager.h4SpeedCheck = false;
			speedManager.h4FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey5") {
			speedManager.h5SpeedCheck = false;
			speedManager.h5FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey6") {
			speedManager.h6SpeedCheck = false;
			speedManager.h6FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey7") {
			speedManager.h7SpeedCheck = false;
			speedManager.h7FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey8") {
			speedManager.h8SpeedCheck = false;
			speedManager.h8FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey9") {
			speedManager.h9SpeedCheck = false;
			speedManager.h9FinalSpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey10") {
			speedManager.h10SpeedCheck = false;
			speedManager.h10FinalSpeedCheck = true;
		}
	}
}
