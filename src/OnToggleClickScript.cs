/*
 * On a left press over one of the bet toggles, it asks the left panel to try restarting its slide.
 * Once gameFlag is set, it also refreshes every bet button of the kind that matches this object's
 * name. togleClick is raised on any press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnToggleClickScript : MonoBehaviour,IPointerDownHandler {
	public static bool togleClick;
	public void OnPointerDown(PointerEventData eventData){
		// Raised for every pointer button, before the left-button check.
		togleClick = true;
		if(eventData.button == PointerEventData.InputButton.Left){
            LeftPanelScript.leftPanelScript.ButtonClick();
			// Matching is by exact GameObject name, so any other name refreshes nothing. Single
			// buttons are read through the mainScript instance, while double and triple buttons
			// come from static arrays.
			if (gameObject.name == "SingleToggle" && LeftPanelScript.gameFlag) {
				for (int i = 0; i < TripleMainScript.mainScript.singleBetButtons.Length; i++) {
					TripleMainScript.mainScript.singleBetButtons [i].GetComponent<SingleBetButtonScript> ().GUIUpdate ();
				}
			} else if (gameObject.name == "DoubleToggle" && LeftPanelScript.gameFlag) {
				for (int i = 0; i < TripleMainScript.doubleBetButtons.Length; i++) {
					TripleMainScript.doubleBetButtons [i].GetComponent<DoubleBetButtonsScript> ().GUIUpdate ();
				}
			} else if (gameObject.name == "TrippleToggle" && LeftPanelScript.gameFlag) {
				for (int i = 0; i < TripleMainScript.trippleBetButtons.Length; i++) {
					TripleMainScript.trippleBetButtons [i].GetComponent<TrippleBetButtonScript> ().GUIUpdate ();
				}
			}
			
		}
	}
}
