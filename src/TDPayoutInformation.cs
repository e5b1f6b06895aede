/*
 * Fills the paytable text fields at Start, showing each stored pay multiplier minus one as a ratio
 * of the form "1 : n". For the array fields, every element gets the same ratio. Each Total array
 * is written at indices 0 and 1 only, with one pay value shared by both. All values are read from
 * Globals once, so later changes to them are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TDPayoutInformation : MonoBehaviour {

	public Text[] ParTrio;
	public Text AnyTrio;
	public Text[] ParDouble;
	public Text[] AnyDouble;
    public Text[] SMEO;
    public Text AnyOne;
    public Text AnyTwo;
    public Text AnyThree;
    public Text[] Total_4_17;
    public Text[] Total_5_16;
    public Text[] Total_6_15;
    public Text[] Total_7_14;
    public Text[] Total_8_13;
    public Text[] Total_9_12;
    public Text[] Total_10_11;

    /// <summary>
    /// A single index is shared by all four loops and reset to zero before each one.
    /// </summary>
    int i=0;
	// Use this for initialization
	void Start () 
	{
		i = 0;
		while(i < ParTrio.Length)
		{	
			// Example: a stored ParTrio pay of 181 is shown as "1 : 180".
			ParTrio[i].text = "1 : " + (Globals.TD_ParTrioPay - 1);
			i++;
		}
		AnyTrio.text = "1 : " + (Globals.TD_AnyTrioPay - 1);
		
		i = 0;
		while(i < ParDouble.Length)
		{
			ParDouble[i].text = "1 : " + (Globals.TD_ParDoublePay - 1);
			i++;
		}
		i = 0;
		while(i < AnyDouble.Length)
		{
			AnyDouble[i].text = "1 : " + (Globals.TD_2DicePay - 1);
			i++;
		}
		i = 0;
		while(i < SMEO.Length)
        {
			SMEO[i].text = "1 : " + (Globals.TD_SMEOPay - 1);
			i++;
		}
        AnyOne.text = "1 : " + (Globals.TD_AnyOne_1Pay - 1);
        AnyTwo.text = "1 : " + (Globals.TD_AnyOne_2Pay - 1);
        AnyThree.text = "1 : " + (Globals.TD_AnyOne_3Pay - 1);

         // Each Total array needs at least two elements, or these writes throw; any elements past
         // index 1 are left untouched.
         Total_4_17[0].text = "1 : " + (Globals.TD_Total_4_17Pay - 1);
        Total_4_17[1].text = "1 : " + (Globals.TD_Total_4_17Pay - 1);
        Total_5_16[0].text = "1 : " + (Globals.TD_Total_5_16Pay - 1);
        Total_5_16[1].text = "1 : " + (Globals.TD_Total_5_16Pay - 1);
        Total_6_15[0].text = "1 : " + (Globals.TD_Total_6_15Pay - 1);
        Total_6_15[1].text = "1 : " + (Globals.TD_Total_6_15Pay - 1);
        Total_7_14[0].text = "1 : " + (Globals.TD_Total_7_14Pay - 1);
        Total_7_14[1].text = "1 : " + (Globals.TD_Total_7_14Pay - 1);
        Total_8_13[0].text = "1 : " + (Globals.TD_Total_8_13Pay - 1);
        Total_8_13[1].text = "1 : " + (Globals.TD_Total_8_13Pay - 1);
        Total_9_12[0].text = "1 : " + (Globals.TD_Total_9_12Pay - 1);
        Total_9_12[1].text = "1 : " + (Globals.TD_Total_9_12Pay - 1);
        Total_10_11[0].text = "1 : " + (Globals.TD_Total_10_11Pay - 1);
        Total_10_11[1].text = "1 : " + (Globals.TD_Total_10_11Pay - 1);

    }
}
