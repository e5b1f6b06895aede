/*
 * Handles pointer presses on the bet-type toggles. A left press runs the left panel's ButtonClick.
 * When TrippleJPLeftPanelScript.gameFlag is set, it also refreshes the GUI of every bet button in
 * the group matching this object's name: SingleToggle, DoubleToggle or TrippleToggle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TrippleJPOnToggleClickScript : MonoBehaviour, IPointerDownHandler {

	public static bool togleClick;

	//PointerEventData event System for toggle related Logic .
	public void OnPointerDown(PointerEventData eventData)
	{
		// This flag is set for any mouse button, before the left-button check.
		togleClick = true;
		if (eventData.button == PointerEventData.InputButton.Left) 
		{
		TrippleJPLeftPanelScript.leftPanelScript.ButtonClick ();

			if (gameObject.name == "SingleToggle" && TrippleJPLeftPanelScript.gameFlag) {
				for (int i = 0; i < TrippleJPMainScript.mainScript.singleBetButtons.Length; i++) {
					TrippleJPMainScript.mainScript.singleBetButtons [i].GetComponent<TrippleJPSingleBetButtonScript> ().GUIUpdate ();
				}


			}

			else if (gameObject.name == "DoubleToggle" && TrippleJPLeftPanelScript.gameFlag) {
				for (int i = 0; i < TrippleJPMainScript.doubleBetButtons.Length; i++) {

					TrippleJPMainScript.doubleBetButtons [i].GetComponent<TrippleJPDoubleBetButtonsScript> ().GUIUpdate ();

				}

			} 
			else if (gameObject.name == "TrippleToggle" && TrippleJPLeftPanelScript.gameFlag) {
				for (int i = 0; i < TrippleJPMainScript.trippleBetButtons.Length; i++) {

					TrippleJPMainScript.trippleBetButtons [i].GetComponent<TrippleJPBetButtonScript> ().GUIUpdate ();

				}

			}

		}
	}
}
