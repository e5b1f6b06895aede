/*
 * Switches which hundred-number block the triple grid shows. A left press on Toggle0 to Toggle9
 * sets paneSelected to 0 to 900, then refreshes every grid button so labels and stakes follow the
 * new offset. m_tripplepaneltoggle is set true on every press, before the interactability check,
 * and nothing here resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleJPPaneSelectedScript : MonoBehaviour, IPointerDownHandler {
	public static bool m_tripplepaneltoggle;
	public void OnPointerDown(PointerEventData eventData)
    {
		m_tripplepaneltoggle = true;
        if (!Globals.boolInteractable)
        {
            return;
        }

        // A name outside Toggle0 to Toggle9 keeps the old offset, but the buttons are still
        // refreshed.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            switch (gameObject.name)
            {
                case "Toggle0":
                    TrippleJPBetButtonScript.paneSelected = 0;
                    break;
                case "Toggle1":
                    TrippleJPBetButtonScript.paneSelected = 100;
                    break;
                case "Toggle2":
                    TrippleJPBetButtonScript.paneSelected = 200;
                    break;
                case "Toggle3":
                    TrippleJPBetButtonScript.paneSelected = 300;
                    break;
                case "Toggle4":
                    TrippleJPBetButtonScript.paneSelected = 400;
                    break;
                case "Toggle5":
                    TrippleJPBetButtonScript.paneSelected = 500;
                    break;
                case "Toggle6":
                    TrippleJPBetButtonScript.paneSelected = 600;
                    break;
                case "Toggle7":
                    TrippleJPBetButtonScript.paneSelected = 700;
                    break;
                case "Toggle8":
                    TrippleJPBetButtonScript.paneSelected = 800;
                    break;
                case "Toggle9":
                    TrippleJPBetButtonScript.paneSelected = 900;
                    break;
            }
            TrippleJPOnToggleClickScript.togleClick = false;
            for (int i = 0; i < TrippleJPMainScript.trippleBetButtons.Length; i++)
            {
                TrippleJPMainScript.trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
            }
        }
    }
}
