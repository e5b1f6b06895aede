/*
 * Start stores this component statically; both Show methods then instantiate the assigned prefab
 * only when no "MsgBox(Clone)" object exists, and write the message into its MsgBoxScript text, so
 * Start must run first.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
  private static MessageBox MessageBoxIObj = null;
	public GameObject messageBox;
	public static GameObject instance;

	void Start ()


	{
		MessageBoxIObj =  this;
	}

	public static void Show(string message)

	{
		if (GameObject.Find("MsgBox(Clone)") == null)
		{
			instance = Instantiate (MessageBoxIObj.messageBox);
		}
		instance.GetComponent<MsgBoxScript> ().messageText.text = message;
	}
	
	public static void ShowTransactionMsg(string message)

	{
		if (GameObject.Find("MsgBox(Clone)") == null)
		{
			instance = Instantiate (MessageBoxIObj.messageBox);
			// The first grandchild is enabled only when the box is newly created; a box that is
			// reused keeps its current state.
			instance.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
		instance.GetComponent<MsgBoxScript> ().messageText.text = message;
	}
}
