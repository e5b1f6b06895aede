/*
 * Sends an old and a new password through Client, then hides this canvas once Globals.ispasssetReq
 * turns true. Clicking the change button makes ResetPassword the virtual keyboard's submit target.
 * Both fields are emptied whenever the object is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChangePasswordScript : MonoBehaviour {

	public InputField inputFieldOld;
	public InputField inputFieldNew;
	public Canvas m_canvas;
	public Button changepass;

	// Use this for initialization

	void Start () {
		changepass.onClick.AddListener (()=> 
		{
				VirtualKeybourdScript.onSubmitDelegate = "ResetPassword";
				VirtualKeybourdScript.currentGameObject = gameObject;
		});
	}

	IEnumerator hideCanvas(){

		// Polls once a second, and the flag is reset after hiding so a later request waits again.
		while(!Globals.ispasssetReq){
		yield return new WaitForSeconds (1);
		}
		GetComponent<Canvas>().enabled = false;
		Globals.ispasssetReq = false;
		yield return null;
	}

	public void ResetPassword(){
		Client.clientObj.Resetpassword (inputFieldOld.text, inputFieldNew.text);
		StartCoroutine (hideCanvas());
	}

	public void OnDisable(){
		inputFieldOld.text = string.Empty;
		inputFieldNew.text = string.Empty;
	}

}
