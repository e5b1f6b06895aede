/*
 * Sets the shared chip value when a chip toggle is pressed with the left button, and gives hover
 * feedback. The value is chosen from the toggle's GameObject name. Desktop and mobile use
 * different name-to-value tables, so the same toggle name can stand for a different chip on each
 * platform. Bet scripts read TripleMainScript.chipSelected when placing stakes, so the value set
 * here decides how much each click adds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChipsToggleScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{

    public AudioClip clip;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // The desktop table has nine toggles, Toggle00 through Toggle7, worth 1 up to 75. A
            // name not in the table leaves chipSelected at its previous value.
            if (!Globals.isMobile)
            {
                switch (gameObject.name)
                {

                    case "Toggle00":
                        TripleMainScript.chipSelected = 1;
                        break;

                    case "Toggle0":
                        TripleMainScript.chipSelected = 2;
                        break;

                    case "Toggle1":
                        TripleMainScript.chipSelected = 5;
                        break;

                    case "Toggle2":
                        TripleMainScript.chipSelected = 10;
                        break;

                    case "Toggle3":
                        TripleMainScript.chipSelected = 20;
                        break;

                    case "Toggle4":
                        TripleMainScript.chipSelected = 30;
                        break;

                    case "Toggle5":
                        TripleMainScript.chipSelected = 40;
                        break;

                    case "Toggle6":
                        TripleMainScript.chipSelected = 50;
                        break;
                    case "Toggle7":
                        TripleMainScript.chipSelected = 75;
                        break;
                }
            }
            else
            {
                // Mobile has five toggles. Toggle3 is 50 and Toggle4 is 100 here, while on desktop
                // the same names give 20 and 30.
                switch (gameObject.name)
                {
                    case "Toggle0":
                        TripleMainScript.chipSelected = 2;
                        break;

                    case "Toggle1":
                        TripleMainScript.chipSelected = 5;
                        break;
                    case "Toggle2":
                        TripleMainScript.chipSelected = 10;
                        break;

                    case "Toggle3":
                        TripleMainScript.chipSelected = 50;
                        break;

                    case "Toggle4":
                        TripleMainScript.chipSelected = 100;
                        break;

                }
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering plays the clip on every platform. This needs an AudioSource on the same
        // GameObject.
        GetComponent<AudioSource>().PlayOneShot(clip);
        if (!Globals.isMobile)
        {
            // Only desktop enlarges the chip by 10%. Nothing in this class sets the scale back.
            GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }
}
