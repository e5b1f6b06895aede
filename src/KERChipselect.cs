/*
 * Sets KERMainScript.chipSelected, the value every bet spot adds or removes, to the denomination
 * matching this chip button's name when it is pressed with the left mouse button. A name outside
 * the switch leaves the current selection unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KERChipselect : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Lists the same name-to-value pairs as the switch in OnPointerDown; these values and their
    /// order match the denominations tested in KERBetClick.ChipObject.
    /// </summary>
    private static Dictionary<string, int> lc = new Dictionary<string, int>
    {
        {"Chip1", 1 },
        {"Chip2", 2 },
        {"Chip5", 5 },
        {"Chip10", 10 },
        {"Chip50", 50 },
        {"Chip100", 100 },
        {"Chip500", 500 },
        {"Chip1k", 1000 },
        {"Chip3k", 3000 },
    };

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Example: an object named "Chip1k" sets chipSelected to 1000.
            switch (gameObject.name)
            {
                case "Chip1":
                    KERMainScript.chipSelected = 1;
                    break;
                case "Chip2":
                    KERMainScript.chipSelected = 2;
                    break;
                case "Chip5":
                    KERMainScript.chipSelected = 5;
                    break;
                case "Chip10":
                    KERMainScript.chipSelected = 10;
                    break;
                case "Chip50":
                    KERMainScript.chipSelected = 50;
                    break;
                case "Chip100":
                    KERMainScript.chipSelected = 100;
                    break;
                case "Chip500":
                    KERMainScript.chipSelected = 500;
                    break;
                case "Chip1k":
                    KERMainScript.chipSelected = 1000;
                    break;
                case "Chip3k":
                    KERMainScript.chipSelected = 3000;
                    break;
                default:
                    break;
            }
        }
    }
}
