using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Short popup that shows TripleMainScript.message and closes itself after one second, on a click
/// or on Escape.
/// </summary>
public class TrippleMsgScript : MonoBehaviour {

	public Text message;
	public static TrippleMsgScript msgBoxScript;
	// Use this for initialization
	void Start () {
		message.text = TripleMainScript.message;

		StartCoroutine("CloseMessageBox");
		// Only the newest popup is kept here, so Escape acts on the last one started.
		msgBoxScript = this;
		GetComponent<Button>().onClick.AddListener(() => {Destroy(gameObject);
		});
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CloseButtonClick();
		}
	}

	public static void CloseButtonClick()
	{
		if(msgBoxScript != null)
			Destroy(msgBoxScript.gameObject);
	}
	
	IEnumerator CloseMessageBox()
	{
		yield return new WaitForSeconds (1.0f);
		// Closes only while a clone named MsgBox(Clone) still exists, so a popup already closed by
		// hand is left alone.
		if (GameObject.Find ("MsgBox(Clone)") != null) {
			Destroy (gameObject);
		}
	}
}
