/*
 * Shows a chip's value on its label and, for the chip marked as default, makes that value the
 * current chip value at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChipAmount : MonoBehaviour
{

    public SetDefoultChip isdefoultChip;
    public int Amount;
    public Text chiptext;
    void Start()
    {
        if (isdefoultChip == SetDefoultChip.set)
        {
            Globals.CURRENT_CHIP_VALUE = Amount;
            print("CHIP SELECT AMOUNT " + Amount);
        }
        if (chiptext != null)
        {
            chiptext.text = Amount.ToString();
        }
    }
}
