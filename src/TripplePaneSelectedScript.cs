/*
 * Toggles named Toggle0 to Toggle9 choose which hundred of the triple numbers the triple bet
 * buttons address. A press sets the static paneSelected to 0 through 900, clears togleClick and
 * refreshes every triple bet button. m_tripplepaneltoggle is raised on any press, even while
 * betting is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TripplePaneSelectedScript : MonoBehaviour,IPointerDownHandler {

	
    public static bool m_tripplepaneltoggle;
	public void OnPointerDown(PointerEventData eventData){
        // Set before the interactable check, so it is raised even when the press is then ignored.
        m_tripplepaneltoggle = true;
        if (!Globals.boolInteractable) { return; }
		if (eventData.button == PointerEventData.InputButton.Left) {
            // For a name outside Toggle0 to Toggle9, paneSelected keeps its old value but the
            // buttons are still refreshed.
            switch (gameObject.name)
            {
                case "Toggle0":
                    TrippleBetButtonScript.paneSelected = 0;
                    break;
                case "Toggle1":
                    TrippleBetButtonScript.paneSelected = 100;
                    break;
                case "Toggle2":
                    TrippleBetButtonScript.paneSelected = 200;
                    break;
                case "Toggle3":
                    TrippleBetButtonScript.paneSelected = 300;
                    break;
                case "Toggle4":
                    TrippleBetButtonScript.paneSelected = 400;
                    break;
                case "Toggle5":
                    TrippleBetButtonScript.paneSelected = 500;
                    break;
                case "Toggle6":
                    TrippleBetButtonScript.paneSelected = 600;
                    break;
                case "Toggle7":
                    TrippleBetButtonScript.paneSelected = 700;  
                    break;
                case "Toggle8":
                    TrippleBetButtonScript.paneSelected = 800;
                    break;
                case "Toggle9":
                    TrippleBetButtonScript.paneSelected = 900;
                    break;
            }
			OnToggleClickScript.togleClick = false;
			for (int i = 0; i < TripleMainScript.trippleBetButtons.Length; i++) {
				TripleMainScript.trippleBetButtons [i].GetComponent<TrippleBetButtonScript> ().GUIUpdate ();
			}
		}
	}
}
