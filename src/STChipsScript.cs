/*
 * A left press sets STMainScript.chipSelected from the chip toggle's object name, and the assigned
 * clip plays when the pointer enters the chip. Both branches of the platform check map the same
 * names to the same values, so the chip value does not depend on Globals.isMobile.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Work for Mousedown chiselecte and AudioClip, when cursor over the button audio sound will get play
/// </summary>
public class STChipsScript : MonoBehaviour,IPointerDownHandler, IPointerEnterHandler
{
    public AudioClip clip;
    public void OnPointerDown(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            if (!Globals.isMobile)
            {
                // Names run from Toggle00 and Toggle0 through Toggle7 and map to 1, 2, 5, 10, 20,
                // 30, 40, 50 and 75. Any other name leaves chipSelected unchanged; if it is still
                // 0, STBetButtons reports that no chip is selected.
                switch (this.gameObject.name)
                {
                    case "Toggle00":
                        STMainScript.chipSelected = 1;

                        break;
                    case "Toggle0":
                        STMainScript.chipSelected = 2;
                        break;
                    case "Toggle1":
                        STMainScript.chipSelected = 5;

                        break;
                    case "Toggle2":
                        STMainScript.chipSelected = 10;

                        break;
                    case "Toggle3":
                        STMainScript.chipSelected = 20;

                        break;
                    case "Toggle4":
                        STMainScript.chipSelected = 30;

                        break;
                    case "Toggle5":
                        STMainScript.chipSelected = 40;

                        break;
                    case "Toggle6":
                        STMainScript.chipSelected = 50;

                        break;
                    case "Toggle7":
                        STMainScript.chipSelected = 75;

                        break;
                }
            }
            else
            {
                // Uses the same name-to-value table as the desktop branch, so a change to one
                // table has to be repeated here to keep both platforms the same.
                switch (this.gameObject.name)
                {
                    case "Toggle00":
                        STMainScript.chipSelected = 1;
                        break;
                    case "Toggle0":
                        STMainScript.chipSelected = 2;
                        break;
                    case "Toggle1":
                        STMainScript.chipSelected = 5;
                        break;
                    case "Toggle2":
                        STMainScript.chipSelected = 10;
                        break;
                    case "Toggle3":
                        STMainScript.chipSelected = 20;
                        break;
                    case "Toggle4":
                        STMainScript.chipSelected = 30;
                        break;
                    case "Toggle5":
                        STMainScript.chipSelected = 40;
                        break;
                    case "Toggle6":
                        STMainScript.chipSelected = 50;
                        break;
                    case "Toggle7":
                        STMainScript.chipSelected = 75;
                        break;
                }
            }
         }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Needs an AudioSource on the same object. The clip plays on top of any sound that is
        // already playing and does not replace it.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
