/*
 * Every time the payout panel becomes active, it writes the base pay of single, double and triple
 * bets into three labels. When the current game's first lt_type is 80, it also fills a four-step
 * table with each base pay multiplied by 1 through 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayoutSchemeScript : MonoBehaviour {

	public GameObject Single;
	public GameObject Double;
	public GameObject Triple;

	public GameObject s1x;
	public GameObject s2x;
	public GameObject s3x;
	public GameObject s4x;


	public GameObject d1x;
	public GameObject d2x;
	public GameObject d3x;
	public GameObject d4x;


	public GameObject t1x;
	public GameObject t2x;
	public GameObject t3x;
	public GameObject t4x;




	/// <summary>
	/// OnEnable runs each time the object is activated, so the labels show the Globals values as
	/// they are at that moment.
	/// </summary>
	void OnEnable () {


		Single.GetComponent<Text> ().text = Globals.TSinglePay.ToString ();
		Double.GetComponent<Text> ().text = Globals.TDoublePay.ToString ();
		Triple.GetComponent<Text> ().text = Globals.TTriplePay.ToString ();

		// For other game types the multiplier labels keep whatever text they already had. Example:
		// a TSinglePay of 9 gives 9, 18, 27 and 36.
		if (Globals.GameList [Globals.CurrentGameNumber].lt_type [0] == 80) {
			s1x.GetComponent<Text> ().text = (Globals.TSinglePay * 1f).ToString ();
			s2x.GetComponent<Text> ().text = (Globals.TSinglePay * 2f).ToString ();
			s3x.GetComponent<Text> ().text = (Globals.TSinglePay * 3f).ToString ();
			s4x.GetComponent<Text> ().text = (Globals.TSinglePay * 4f).ToString ();


			d1x.GetComponent<Text> ().text = (Globals.TDoublePay * 1f).ToString ();
			d2x.GetComponent<Text> ().text = (Globals.TDoublePay * 2f).ToString ();
			d3x.GetComponent<Text> ().text = (Globals.TDoublePay * 3f).ToString ();
			d4x.GetComponent<Text> ().text = (Globals.TDoublePay * 4f).ToString ();

			t1x.GetComponent<Text> ().text = (Globals.TTriplePay * 1f).ToString ();
			t2x.GetComponent<Text> ().text = (Globals.TTriplePay * 2f).ToString ();
			t3x.GetComponent<Text> ().text = (Globals.TTriplePay * 3f).ToString ();
			t4x.GetComponent<Text> ().text = (Globals.TTriplePay * 4f).ToString ();

		}

	}
}
