/*
 * Plays the assigned click clip once through this object's AudioSource, exposing the instance and
 * source statically after Start.
 */
using UnityEngine;

public class ButtonsoundScript : MonoBehaviour {
	public AudioClip btnSound;
	public static ButtonsoundScript objButtonsoundScript;
	public static AudioSource btnaudio;
	// Use this for initialization
	void Start () {
		objButtonsoundScript = this;
		btnaudio = GetComponent<AudioSource>();

	}
	

	public void OnclickBtnsound()
	{
		btnaudio.PlayOneShot (btnSound);
	}




}
