/*
 * Stores whether a chip toggle in the play-scheme panel is on, keyed by the chip value read from
 * the object's name, in the shared Globals.m_chipON_OFF array, then asks ABChipScript to rebuild
 * its panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ABPlaySchemeChipClickScript : MonoBehaviour ,IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        // Unity names copies "<value>(Clone)"; TrimEnd strips every trailing character from that
        // set, so "500(Clone)" becomes "500", and int.Parse throws if what remains is not a
        // number.
        string str = this.gameObject.name.TrimEnd('(', 'C', 'l', 'o', 'n', 'e',')');
        int val = int.Parse(str);
        // A chip is usable only when its value is strictly below the balance, so a balance equal
        // to the chip value is treated as too little.
        if (val < Globals.UserMoney)
        {
            // Each chip value maps to its slot 0 to 9 in ascending order; a value not in this list
            // leaves the array unchanged.
            switch (val)
            {
                case 1:
                    Globals.m_chipON_OFF[0] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 10:
                    Globals.m_chipON_OFF[1] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 50:
                    Globals.m_chipON_OFF[2] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 100:
                    Globals.m_chipON_OFF[3] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 500:
                    Globals.m_chipON_OFF[4] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 1000:
                    Globals.m_chipON_OFF[5] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 5000:
                    Globals.m_chipON_OFF[6] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 10000:
                    Globals.m_chipON_OFF[7] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 25000:
                    Globals.m_chipON_OFF[8] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;
                case 100000:
                    Globals.m_chipON_OFF[9] = this.gameObject.GetComponent<Toggle>().isOn;
                    break;

            }
        }
        else
        {
            // The toggle is forced off and its slot is found by looking the value up in
            // Globals.m_Chipvalue instead of through the switch.
            MessageBox.Show("You Don't have enough balance to use this Chip!!");
            this.gameObject.GetComponent<Toggle>().isOn = false;
            Globals.m_chipON_OFF[System.Array.IndexOf(Globals.m_Chipvalue, val)] = false;
        }
        StartCoroutine(ABChipScript.thisObj.updatePanel(false));
    }
}
