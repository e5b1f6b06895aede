/*
 * Connects a UI Button to the shared DerbyMainScript. Hovering over an interactable button puts a
 * shortcut hint into the static tooltipText and showTooltip fields, and leaving the button clears
 * it. A left click calls the main script method picked by the ButtonName value. Both handlers read
 * the Button component on the same GameObject, so the script must sit beside one. The tooltip
 * state is static and shared, so whichever button the pointer last entered or left decides what is
 * shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DerbyButtonScript : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    /// <summary>
    /// Set in the inspector; one value picks both the tooltip text and the click action, so each
    /// button needs its own instance of this script.
    /// </summary>
    public Buttons ButtonName;
  
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Non-interactable buttons show no hint; this line needs a Button component on the same
        // GameObject.
        if(GetComponent<UnityEngine.UI.Button>().interactable)
        {
            // Next through LP and Lobby through Main map to Alt shortcuts, Print through Reprint
            // map to function keys, and Scheme and Play show their own names. Any Buttons value
            // without a case leaves tooltipText and showTooltip as they were.
            switch (ButtonName)
            {
                case Buttons.Next:
                    DerbyMainScript.tooltipText = "Alt + N";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Box:
                    DerbyMainScript.tooltipText = "Alt + B";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Add:
                    DerbyMainScript.tooltipText = "Alt + A";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.LP:
                    DerbyMainScript.tooltipText = "Alt + P";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Print:
                    DerbyMainScript.tooltipText = "F2";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Clear:
                    DerbyMainScript.tooltipText = "F5";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.AdvGame:
                    DerbyMainScript.tooltipText = "F6";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.CanTran:
                    DerbyMainScript.tooltipText = "F7";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Reprint:
                    DerbyMainScript.tooltipText = "F9";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Lobby:
                    DerbyMainScript.tooltipText = "Alt + L";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.History:
                    DerbyMainScript.tooltipText = "Alt + H";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Main:
                    DerbyMainScript.tooltipText = "Alt + M";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Scheme:
                    DerbyMainScript.tooltipText = "Scheme";
                    DerbyMainScript.showTooltip = true;
                    break;
                case Buttons.Play:
                    DerbyMainScript.tooltipText = "Play";
                    DerbyMainScript.showTooltip = true;
                    break;

            }
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Cleared even for non-interactable buttons, so a hint shown by another button is hidden
        // as soon as the pointer leaves this one.
        DerbyMainScript.showTooltip = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks on disabled buttons do nothing, which matches the check in OnPointerEnter.
        if (GetComponent<UnityEngine.UI.Button>().interactable)
        {
            // Right and middle clicks are ignored entirely, and the tooltip stays visible after
            // them.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                switch (ButtonName)
                {
                    case Buttons.Next:
                        DerbyMainScript.mainScript.NextButtonClick(); 
                        break;
                    case Buttons.Box:
                        DerbyMainScript.mainScript.BoxButtonClick();
                        break;
                    case Buttons.Add:
                        DerbyMainScript.mainScript.AddToCart();
                        break;
                    case Buttons.LP:
                        DerbyMainScript.mainScript.LPButtonClick();
                        break;
                    case Buttons.Print:
                        DerbyMainScript.mainScript.Print();
                        break;
                    case Buttons.Clear:
                        // Clear has an extra gate on the global Globals.boolInteractable flag,
                        // which the countdown script sets to false in the last five seconds of a
                        // round.
                        if (Globals.boolInteractable)
                        {
                            DerbyMainScript.mainScript.ClearAll();
                        }
                        break;
                    case Buttons.AdvGame:
                        DerbyMainScript.mainScript.AdvanceGameButtonClick();
                        break;
                    // CanTran, Reprint, Lobby and Main have tooltips but take no action on click;
                    // History has a tooltip and no case in this switch.
                    case Buttons.CanTran:
                        break;
                    case Buttons.Reprint:
                        break;
                    case Buttons.Lobby:
                        break;
                    case Buttons.Main:
                        break;
                    case Buttons.Scheme:
                        DerbyMainScript.mainScript.SchemeButtonClick();
                        break;
                    case Buttons.Play:
                        DerbyMainScript.mainScript.Play();
                        break;
                }
                // Hides the tooltip after every left click on an interactable button, including
                // buttons with no action.
                DerbyMainScript.showTooltip = false;
            }
        }
    }
}
