/*
 * Fills the payout labels each time the object is enabled, showing each Globals pay value as a
 * payout per 10 staked, net of the stake.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SupportScript : MonoBehaviour
{
	public GameObject Single;
	public GameObject Double;
	public GameObject Triple;
	public GameObject Quadruple1;
	public GameObject Quadruple2;
	public GameObject Hextuple;
	public GameObject DuoDecouple;
	public GameObject OctoDecouple;

	void OnEnable ()
	{
		// An RSinglePay of 36 shows "10 : 350". Both quadruple labels read RQuadruplePay.
		Single.GetComponent<Text> ().text = "10 : "+ (Globals.RSinglePay-1)*10;
		Double.GetComponent<Text> ().text = "10 : "+ (Globals.RDoublePay-1)*10;
		Triple.GetComponent<Text> ().text = "10 : " + (Globals.RTriplePay-1)*10;
		Quadruple1.GetComponent<Text> ().text = "10 : " +(Globals.RQuadruplePay-1)*10;
		Quadruple2.GetComponent<Text> ().text = "10 : " +(Globals.RQuadruplePay-1)*10;
		Hextuple.GetComponent<Text> ().text = "10 : " +(Globals.RHextuplePay-1)*10;
		DuoDecouple.GetComponent<Text> ().text = "10 : " +(Globals.RDuoDecuplePay-1)*10;
		OctoDecouple.GetComponent<Text> ().text = "10 : " +(Globals.ROctoDecuplePay-1)*10;
	}
}
