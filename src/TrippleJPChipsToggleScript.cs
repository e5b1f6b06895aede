/*
 * Sets the shared chip value from the toggle's name on a left press. Desktop builds map nine names
 * to the values 1 to 1000, and mobile builds map five names to the values 2 to 100. Any other name
 * leaves chipSelected unchanged. Hovering plays a sound and, on desktop, enlarges the toggle to
 * 1.1; this script never restores the scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleJPChipsToggleScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler {

public AudioClip clip;

	public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (!Globals.isMobile)
            {
                switch (gameObject.name)
                {
                    case "Toggle00":
                        TrippleJPMainScript.chipSelected = 1;
                        break;
                    case "Toggle0":
                        TrippleJPMainScript.chipSelected = 2;
                        break;
                    case "Toggle1":
                        TrippleJPMainScript.chipSelected = 5;
                        break;
                    case "Toggle2":
                        TrippleJPMainScript.chipSelected = 10;
                        break;
                    case "Toggle3":
                        TrippleJPMainScript.chipSelected = 25;
                        break;
                    case "Toggle4":
                        TrippleJPMainScript.chipSelected = 50;
                        break;
                    case "Toggle5":
                        TrippleJPMainScript.chipSelected = 100;
                        break;
                    case "Toggle6":
                        TrippleJPMainScript.chipSelected = 500;
                        break;
                    case "Toggle7":
                        TrippleJPMainScript.chipSelected = 1000;
                        break;
                }
            }
            else
            {
                switch (gameObject.name)
                {
                    case "Toggle0":
                        TrippleJPMainScript.chipSelected = 2;
                        break;
                    case "Toggle1":
                        TrippleJPMainScript.chipSelected = 5;
                        break;
                    case "Toggle2":
                        TrippleJPMainScript.chipSelected = 10;
                        break;
                    case "Toggle3":
                        // On mobile, Toggle3 stands for 50, while on desktop the same name stands
                        // for 25.
                        TrippleJPMainScript.chipSelected = 50;
                        break;
                    case "Toggle4":
                        TrippleJPMainScript.chipSelected = 100;
                        break;
                }
            }
        }
    }
  public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
        if (!Globals.isMobile)
        {
            GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }
}
