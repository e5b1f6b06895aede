/*
 * When a collider tagged HorseJockey1 to HorseJockey10 enters, sets that horse's SpeedCheck flag
 * on the SpeedManager found by name in Start. HorseJockey1 also hides the gate object.
 * Trigger2Script clears the flag on exit and Trigger3Script clears it on entry.
 */
using UnityEngine;

public class Trigger1Script : MonoBehaviour {


	SpeedManager speedManager;

	public GameObject gate;
	// Use this for initialization
	void Start () {
		// If no object is named Speed Manager, Find returns null and GetComponent throws a
		// NullReferenceException here.
		speedManager = GameObject.Find ("Speed Manager").GetComponent<SpeedManager> ();
	}
	
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "HorseJockey1")
		{
			speedManager.h1SpeedCheck = true;
			gate.SetActive (false);
		}

		if (other.gameObject.tag == "HorseJockey2") {
			speedManager.h2SpeedCheck = true;
		} 

		if (other.gameObject.tag == "HorseJockey3") {
			speedManager.h3SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey4") {
			speedManager.h4SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey5") {
			speedManager.h5SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey6") {
			speedManager.h6SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey7") {
			speedManager.h7SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey8") {
			speedManager.h8SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey9") {
			speedManager.h9SpeedCheck = true;
		}

		if (other.gameObject.tag == "HorseJockey10") {
			speedManager.h10SpeedCheck = true;
		}
	}
}
