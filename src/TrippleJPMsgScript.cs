/*
 * Shows TrippleJPMainScript.message in a box that closes on click, on Escape, or one second after
 * Start. The static msgBoxScript lets CloseButtonClick destroy the box from anywhere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class TrippleJPMsgScript : MonoBehaviour {
	public Text message;
	public static TrippleJPMsgScript msgBoxScript;
	void Start () {
		message.text = TrippleJPMainScript.message;
		StartCoroutine ("CloseMessageBox");
		msgBoxScript = this;

		GetComponent<Button> ().onClick.AddListener (() => {
			Destroy (gameObject);
		});
	
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)){

				CloseButtonClick ();
			
		}
	}
	


	public static void CloseButtonClick(){

		if (msgBoxScript != null)
			Destroy (msgBoxScript.gameObject);
	}

	// Auto close message box after specific time .
	IEnumerator CloseMessageBox(){

		yield return new WaitForSeconds (1.0f);
		// The timed close happens only while an object named "MsgBox(Clone)" exists.
		if (GameObject.Find ("MsgBox(Clone)") != null) {
			Destroy (gameObject);
		}
	}
}
