using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One chip of the baccarat play scheme: a click switches the chip, named by its value
/// ("500(Clone)"), on or off in the chip row. A chip not below the balance is refused and stays
/// off.
/// </summary>
public class BaccaratPlaySchemeChipClickScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        int value = int.Parse(gameObject.name.TrimEnd("(Clone)".ToCharArray()));
        if (value < Globals.UserMoney)
        {
            Globals.m_chipON_OFF[Array.IndexOf(Globals.m_Chipvalue, value)] = GetComponent<Toggle>().isOn;
        }
        else
        {
            MessageBox.Show("You Don't have enough balance to use this Chip!!");
            GetComponent<Toggle>().isOn = false;
            Globals.m_chipON_OFF[Array.IndexOf(Globals.m_Chipvalue, value)] = false;
        }
        StartCoroutine(BaccaratChipScript.obj.ChipUpdate(false));
    }
}
