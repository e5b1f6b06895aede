/*
 * Each time the object is enabled, writes the single, double and triple payout values from Globals
 * into the three text objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrippleJPPayoutSchemeScript : MonoBehaviour {

 public GameObject Single,Double,Triple;
 void OnEnable()
 {
     Single.GetComponent<Text>().text = Globals.TSinglePay.ToString();
		 Double.GetComponent<Text>().text = Globals.TDoublePay.ToString();
		 Triple.GetComponent<Text>().text = Globals.TTriplePay.ToString();
 }
}
