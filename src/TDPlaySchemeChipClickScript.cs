/*
 * Handles a click on one chip toggle in the chip bar. The click stores the toggle's on or off
 * state in the Globals.m_chipON_OFF slot for that chip value. If the balance does not exceed the
 * chip, it shows a message and forces the toggle off instead. In both cases the chip panel is then
 * refreshed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TDPlaySchemeChipClickScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
	{
		// TrimEnd removes any trailing characters from the given set, so "500(Clone)" becomes
		// "500". Digits are not in the set, so the number itself is kept.
		string ChipVal = gameObject.name.TrimEnd(new char[] {'(','C','l','o','n','e',')'});
		

		int ChipValue = int.Parse(ChipVal);

		// The comparison is strict, so a chip equal to the balance is refused; a balance of 100
		// blocks the 100 chip.
		if(ChipValue < Globals.UserMoney)
		{
			// The ten listed values map to slots 0 to 9. Any other value leaves m_chipON_OFF
			// unchanged.
			switch( ChipValue )
			{
			case 1:
				Globals.m_chipON_OFF[0] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 10:
				Globals.m_chipON_OFF[1] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 50:
				Globals.m_chipON_OFF[2] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 100:
				Globals.m_chipON_OFF[3] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 500:
				Globals.m_chipON_OFF[4] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 1000:
				Globals.m_chipON_OFF[5] = gameObject.GetComponent<Toggle>().isOn;
				break;
                case 5000:
				Globals.m_chipON_OFF[6] = gameObject.GetComponent<Toggle>().isOn;
				break;
                case 10000:
				Globals.m_chipON_OFF[7] = gameObject.GetComponent<Toggle>().isOn;
				break;
                case 25000:
                    Globals.m_chipON_OFF[8] = gameObject.GetComponent<Toggle>().isOn;
				break;
			case 100000:
				Globals.m_chipON_OFF[9] = gameObject.GetComponent<Toggle>().isOn;
				break;
			}
		}
		else
		{
			MessageBox.Show("You Don't have enough balance to use this Chip!!");
			gameObject.GetComponent<Toggle>().isOn = false;
			// The slot is found by looking the value up in Globals.m_Chipvalue rather than through
			// the switch above.
			Globals.m_chipON_OFF[System.Array.IndexOf(Globals.m_Chipvalue, ChipValue)] = false;
		}

		StartCoroutine(ThreeDiceChipScript.objTDChipScript.updatePanel(false));
	}
}
