/*
 * When enabled, fills four labels with Globals.SinglePay times 10, 20, 30 and 40; a SinglePay of
 * 1.5 shows 15, 30, 45 and 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleJPPayoutScript : MonoBehaviour
{
    public Text jp1x;
    public Text jp2x;
    public Text jp3x;
    public Text jp4x;


    private void OnEnable()
    {
        jp1x.text = (Globals.SinglePay * 10.0f).ToString();
        jp2x.text = (Globals.SinglePay * 20.0f).ToString();
        jp3x.text = (Globals.SinglePay * 30.0f).ToString();
        jp4x.text = (Globals.SinglePay * 40.0f).ToString();
    }
}
