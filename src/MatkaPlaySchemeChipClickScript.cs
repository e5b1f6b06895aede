/*
 * Handles a click on a chip toggle. The chip's value comes from the GameObject's name. If the
 * balance is larger than that value, the toggle's on-state is stored in the matching slot of
 * Globals.matka_chipON_OFF. Otherwise a message is shown, the toggle is forced off and its slot is
 * cleared. In both cases the chip panel is then refreshed through a coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatkaPlaySchemeChipClickScript : MonoBehaviour, IPointerClickHandler
{
    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        // TrimEnd strips any trailing characters from the set rather than the exact word, so
        // "10(Clone)" becomes "10". int.Parse throws if what remains is not a number.
        string strChipName = transform.gameObject.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' });
        int chipName = int.Parse(strChipName);

        // The comparison is strict, so a chip equal to the balance is refused. Example: with a
        // balance of 50, the 50 chip goes to the else branch.
        if (chipName < Globals.UserMoney)
        {
            // Chip values 1, 2, 5, 10, 20, 30, 40, 50, 75 and 100 map to slots 0 through 9. Any
            // other value leaves the array unchanged.
            switch (chipName)
            {
                case 1:
                    Globals.matka_chipON_OFF[0] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 2:
                    Globals.matka_chipON_OFF[1] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 5:
                    Globals.matka_chipON_OFF[2] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 10:
                    Globals.matka_chipON_OFF[3] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 20:
                    Globals.matka_chipON_OFF[4] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 30:
                    Globals.matka_chipON_OFF[5] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 40:
                    Globals.matka_chipON_OFF[6] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 50:
                    Globals.matka_chipON_OFF[7] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 75:
                    Globals.matka_chipON_OFF[8] = gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 100:
                    Globals.matka_chipON_OFF[9] = gameObject.GetComponent<Toggle>().isOn;
                    break;
            }
        }
        else
        {
            MessageBox.Show("You Don't have enough balance to use this Chip!!");
            gameObject.GetComponent<Toggle>().isOn = false;
            // The slot is found by the chip value's position in MatkaChipScript.chipValues, so
            // that array has to contain the parsed value.
            Globals.matka_chipON_OFF[System.Array.IndexOf(MatkaChipScript.chipValues, chipName)] = false;
        }
        StartCoroutine(MatkaChipScript.objMatkaChipScript.updatePanel(false));
    }

    #endregion
}
