/*
 * Builds a detail panel for the history record whose trans_id equals TransactionID. It
 * instantiates the panel under CanvasHistory and sets the header from Globals.m_gameIndex and
 * m_totalWinOpen. It then adds one row per bet with the bet's label, its stake and the payout.
 * Each bet is a four-character code checked against the record's three-digit dice result, which
 * picks the label and the pay multiplier from Globals. Winning rows are tinted red, and in
 * total-win mode losing rows are destroyed so only winners remain.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Below script is written to open the transaction detail panel
/// </summary>
public class DiceHistoryDetailScript : MonoBehaviour {
	public int TransactionID;
	public GameObject m_historyDetail;
	public GameObject m_historyDetailElement;
	/// <summary>
	/// Win flag for the row being built. It is set by the any-one check or by the switch, and
	/// cleared after each winning row, so every row starts false.
	/// </summary>
	bool numberExists = false;
	/// <summary>
	/// When true, the header uses win wording and losing rows are removed from the panel.
	/// </summary>
	public bool m_totalWinOpen =false;

	/// <summary>
	/// Below method is called to open history detail panel
	/// </summary>
	public void OpenHistoryDetails(){
		
		// Logs every pay multiplier used below to the Unity console before the panel is built.
		print ("Globals.TD_AnyTrioPay = " + Globals.TD_AnyTrioPay);
		print ("Globals.TD_ParTrioPay = " + Globals.TD_ParTrioPay);
		print ("Globals.TD_ParDoublePay = " + Globals.TD_ParDoublePay);
		print ("Globals.TD_2DicePay = " + Globals.TD_2DicePay);
		print ("Globals.TD_Total_4_17Pay = " + Globals.TD_Total_4_17Pay);
		print ("Globals.TD_Total_5_16Pay = " + Globals.TD_Total_5_16Pay);
		print ("Globals.TD_Total_6_15Pay = " + Globals.TD_Total_6_15Pay);
		print ("Globals.TD_Total_7_14Pay = " + Globals.TD_Total_7_14Pay);
		print ("Globals.TD_Total_8_13Pay = " + Globals.TD_Total_8_13Pay);
		print ("Globals.TD_Total_9_12Pay = " + Globals.TD_Total_9_12Pay);
		print ("Globals.TD_Total_10_11Pay = " + Globals.TD_Total_10_11Pay);
		print ("Globals.TD_AnyOne_1Pay = " + Globals.TD_AnyOne_1Pay);
		print ("Globals.TD_AnyOne_2Pay = " + Globals.TD_AnyOne_2Pay);
		print ("Globals.TD_AnyOne_3Pay = " + Globals.TD_AnyOne_3Pay);
		print ("Globals.TD_SMEOPay = " + Globals.TD_SMEOPay);

		GameObject ig = Instantiate (m_historyDetail);

		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position under the canvas.
		ig.transform.SetParent (GameObject.Find ("CanvasHistory").transform, false);

		numberExists = false;
		// Game indexes 1 and 3 use "points" wording in the header; all others use "TOTAL" wording.
		if (m_totalWinOpen) {
			if(Globals.m_gameIndex==1 || Globals.m_gameIndex==3)
				ig.transform.GetChild (0).transform.GetChild (0).GetChild(0).GetComponent<Text> ().text = "WIN POINTS";
			else
				ig.transform.GetChild (0).transform.GetChild (0).GetChild(0).GetComponent<Text> ().text = "TOTAL WIN";
			// The header value is the transaction id itself, not an amount.
			ig.transform.GetChild (0).transform.GetChild (0).GetChild(1).GetComponent<Text> ().text = TransactionID.ToString ();
		} else {
			if(Globals.m_gameIndex==1 || Globals.m_gameIndex==3)
				ig.transform.GetChild (0).transform.GetChild (0).GetChild(0).GetComponent<Text> ().text = "BET POINTS";
			else
				ig.transform.GetChild (0).transform.GetChild (0).GetChild(0).GetComponent<Text> ().text = "TOTAL BET";
			ig.transform.GetChild (0).transform.GetChild (0).GetChild(1).GetComponent<Text> ().text = TransactionID.ToString ();
		}
			


		for (int i = 0; i < Globals.listHistory.Count; i++) {
			// The result string holds one digit per die, such as "253".
			string strTriple = Globals.listHistory[i].result.ToString ();
			// Subtracting 48, the character code of '0', turns each digit into its value, so "253"
			// becomes {2,5,3}.
			int[] dices = Globals.listHistory [i].result.Select (m => (int)(m-48)).ToArray ();
			int[] result;
			bool BigSmallExist=false;
			// Convert.ToInt32 throws on a non-numeric trans_id, which stops the whole panel build.
			if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID) {
			
				// When all three dice match, the Even, Small, Big and Odd cases below skip their
				// check. Those rows keep the raw code as their label, stay false and pay zero.
				if (strTriple[0] == strTriple[1] && strTriple[1] == strTriple[2]) {
					BigSmallExist = true;
				}

				// series[j] and nbet[j] are read in parallel for each of the nooftupple bets, so
				// both must hold at least that many entries.
				for (int j = 0; j < Globals.listHistory [i].nooftupple; j++) {
					
					float number = 0;
					GameObject ip = Instantiate (m_historyDetailElement);
					// Rows go under the first child of the panel's third content child, which is
					// where the list is laid out.
					ip.transform.SetParent (ig.transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).transform, false);

					string strTemp= string.Empty;
					strTemp = Globals.listHistory [i].series[j];

					// 1+(char)48 is the int 49, which compares equal to '1', so this branch
					// handles codes starting with '1', with the chosen face in strTemp[1]. The
					// checks run from three matches down to one. For example, "1444" against "434"
					// matches two dice and pays TD_AnyOne_2Pay.
					if (strTemp[0] == 1+(char)48) {
						if (strTriple[0] == strTemp[1] && strTriple[1] == strTemp[1] && strTriple[2] == strTemp[1]) {
							numberExists = true;
							number = Globals.TD_AnyOne_3Pay;
						} else if ((strTriple[0] == strTemp[1] && strTriple[1] == strTemp[1]) || (strTriple[0] == strTemp[1] && strTriple[2] == strTemp[1]) || (strTriple[1] == strTemp[1] && strTriple[2] == strTemp[1])) {
							numberExists = true;
							number = Globals.TD_AnyOne_2Pay;
						} else if (strTriple [0] == strTemp [1] || strTriple [1] == strTemp [1] || strTriple [2] == strTemp [1]) {
							numberExists = true;
							number = Globals.TD_AnyOne_1Pay;
						}
					}

					// Maps each code to its display label and, for most bet types, sets the win
					// flag and multiplier. A code not listed keeps its raw text as the label.
					switch (strTemp) {
					case "1111":
						strTemp = ((string)"One On Any Dice");
						break;
					case "1222":
						strTemp = ((string)"Two On Any Dice");
						break;
					case "1333":
						strTemp = ((string)"Three On Any Dice");
						break;
					case "1444":
						strTemp = ((string)"Four On Any Dice");
						break;
					case "1555":
						strTemp = ((string)"Five On Any Dice");
						break;
					case "1666":
						strTemp = ((string)"Six On Any Dice");
						break;
					case "2112":
						strTemp = ((string)"One-Two");
						// A two-dice bet wins when both faces appear anywhere in the result. For
						// example, "2135" against "531" wins at TD_2DicePay.
						numberExists = strTriple.Contains ("1") && strTriple.Contains ("2") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2113":
						strTemp = ((string)"One-Three");
						numberExists = strTriple.Contains ("1") && strTriple.Contains ("3") ? true : false;
						number =Globals.TD_2DicePay;
						break;
					case "2114":
						strTemp = ((string)"One-Four");
						numberExists = strTriple.Contains ("1") && strTriple.Contains ("4") ? true : false;
						number =Globals.TD_2DicePay;
						break;
					case "2115":
						strTemp = ((string)"One-Five");
						numberExists =  strTriple.Contains ("1") && strTriple.Contains ("5") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2116":
						strTemp = ((string)"One-Six");
						numberExists =  strTriple.Contains ("1") && strTriple.Contains ("6") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2123":
						strTemp = ((string)"Two-Three");
						numberExists =  strTriple.Contains ("2") && strTriple.Contains ("3") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2124":
						strTemp = ((string)"Two-Four");
						numberExists =  strTriple.Contains ("2") && strTriple.Contains ("4") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2125":
						strTemp = ((string)"Two-Five");
						numberExists =  strTriple.Contains ("2") && strTriple.Contains ("5") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2126":
						strTemp = ((string)"Two-Six");
						numberExists =  strTriple.Contains ("2") && strTriple.Contains ("6") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2134":
						strTemp = ((string)"Three-Four");
						numberExists = strTriple.Contains ("3") && strTriple.Contains ("4") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2135":
						strTemp = ((string)"Three-Five");
						numberExists = strTriple.Contains ("3") && strTriple.Contains ("5") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2136":
						strTemp = ((string)"Three-Six");
						numberExists =  strTriple.Contains ("3") && strTriple.Contains ("6") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2145":
						strTemp = ((string)"Four-Five");
						numberExists = strTriple.Contains ("4") && strTriple.Contains ("5") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2146":
						strTemp = ((string)"Four-Six");
						numberExists =  strTriple.Contains ("4") && strTriple.Contains ("6") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "2156":
						strTemp = ((string)"Five-Six");
						numberExists = strTriple.Contains ("5") && strTriple.Contains ("6") ? true : false;
						number = Globals.TD_2DicePay;
						break;
					case "M112":
						strTemp = ("Total-4");
						// Total bets compare the sum of the dice with a fixed value. Totals at
						// equal distance from the ends share one multiplier, for example 4 and 17
						// both use TD_Total_4_17Pay. For example, "356" sums to 14 and wins
						// "M266".
						numberExists = ((dices [0] + dices [1] + dices [2]) == 4) ? true : false;
						number = Globals.TD_Total_4_17Pay;
						break;
					case "M113":
						strTemp = ((string)"Total-5");
						numberExists = (dices [0] + dices [1] + dices [2] == 5) ? true : false;
						number = Globals.TD_Total_5_16Pay;
						break;
					case "M114":
						strTemp = ((string)"Total-6");
						numberExists = (dices [0] + dices [1] + dices [2] == 6) ? true : false;
						number = Globals.TD_Total_6_15Pay;
						break;
					case "M115":
						strTemp = ((string)"Total-7");
						numberExists = (dices [0] + dices [1] + dices [2] == 7) ? true : false;
						number = Globals.TD_Total_7_14Pay;
						break;
					case "M116":
						strTemp = ((string)"Total-8");
						numberExists = (dices [0] + dices [1] + dices [2] == 8) ? true : false;
						number = Globals.TD_Total_8_13Pay;
						break;
					case "M126":
						strTemp = ((string)"Total-9");
						numberExists = (dices [0] + dices [1] + dices [2] == 9) ? true : false;
						number = Globals.TD_Total_9_12Pay;
					 	break;
					case "M136":
						strTemp = ((string)"Total-10");
						numberExists = (dices [0] + dices [1] + dices [2] == 10) ? true : false;
						number = Globals.TD_Total_10_11Pay;
						break;
					case "M146":
						strTemp = ((string)"Total-11");
						numberExists = (dices [0] + dices [1] + dices [2] == 11) ? true : false;
						number = Globals.TD_Total_10_11Pay;
						break;
					case "M156":
						strTemp = ((string)"Total-12");
						numberExists = (dices [0] + dices [1] + dices [2] == 12) ? true : false;
						number = Globals.TD_Total_9_12Pay;
						break;
					case "M166":
						strTemp = ((string)"Total-13");
						numberExists = (dices [0] + dices [1] + dices [2] == 13) ? true : false;
						number= Globals.TD_Total_8_13Pay;
						break;
					case "M266":
						strTemp = ((string)"Total-14");
						numberExists = (dices [0] + dices [1] + dices [2] == 14) ? true : false;
						number =  Globals.TD_Total_7_14Pay;
						break;
					case "M366":
						strTemp = ((string)"Total-15");
						numberExists = (dices [0] + dices [1] + dices [2] == 15) ? true : false;
						number = Globals.TD_Total_6_15Pay;
						break;
					case "M466":
						strTemp = ((string)"Total-16");
						numberExists = (dices [0] + dices [1] + dices [2] == 16) ? true : false;
						number = Globals.TD_Total_5_16Pay;
						break;
					case "M566":
						strTemp = ((string)"Total-17");
						numberExists = (dices [0] + dices [1] + dices [2] == 17) ? true : false;
						number = Globals.TD_Total_4_17Pay;
						break;
					case "E666":
						if (!BigSmallExist) {
							strTemp = ((string)"Even");
							// Even wins when the sum of the dice is divisible by two, for example
							// 2+5+3=10.
							numberExists = ((dices [0] + dices [1] + dices [2]) % 2) == 0 ? true : false;
							number = Globals.TD_SMEOPay;
						}
						break;
					case "S111":
						if (!BigSmallExist) {
							strTemp = ((string)"Small");
							// Small covers sums 3 to 10, and Big below covers 11 to 18. Together
							// they span every possible sum of three dice.
							numberExists = (dices [0] + dices [1] + dices [2]) >= 3 && (dices [0] + dices [1] + dices [2]) <= 10 ? true : false;
							number = Globals.TD_SMEOPay;
						}
						break;
					case "B666":
						if (!BigSmallExist) {
							strTemp = ((string)"Big");
							numberExists = (dices [0] + dices [1] + dices [2]) >= 11 && (dices [0] + dices [1] + dices [2]) <= 18 ? true : false;
							number = Globals.TD_SMEOPay;
						}
						break;
					case "O111":
						if (!BigSmallExist) {
							strTemp = ((string)"Odd");
							// Odd is the exact complement of the Even check above.
							numberExists = ((dices [0] + dices [1] + dices [2]) % 2) != 0 ? true : false;
							number = Globals.TD_SMEOPay;
						}
						break;
					case "D111":
						strTemp = ((string)"One-One");
						// A pair bet wins when at least two dice show that face. For example,
						// "D333" against {3,3,5} finds two threes and wins at TD_ParDoublePay.
						result = Array.FindAll (dices, o => o.Equals(1));
						numberExists = result.Length  > 1 ? true : false;
						number =Globals.TD_ParDoublePay;
					 	break;
					case "D222":
						strTemp = ((string)"Two-Two");
						result = Array.FindAll (dices, o => o.Equals(2));
						numberExists = result.Length  > 1 ? true : false;
						number = Globals.TD_ParDoublePay;
						break;
					case "D333":
						strTemp = ((string)"Three-Three");
						result = Array.FindAll (dices, o => o.Equals(3));
						numberExists = result.Length  > 1 ? true : false;
						number = Globals.TD_ParDoublePay;
						break;
					case "D444":
						strTemp = ((string)"Four-Four");
						result = Array.FindAll (dices, o => o.Equals(4));
						numberExists = result.Length  > 1 ? true : false;
						number = Globals.TD_ParDoublePay;
						break;
					case "D555":
						strTemp = ((string)"Five-Five");
						result = Array.FindAll (dices, o => o.Equals(5));
						numberExists = result.Length  > 1 ? true : false;
						number = Globals.TD_ParDoublePay;
						break;
					case "D666":
						strTemp = ((string)"Six-Six");
						result = Array.FindAll (dices, o => o.Equals(6));
						numberExists = result.Length  > 1 ? true : false;
						number = Globals.TD_ParDoublePay;
						break;
					case "T111":
						strTemp = ((string)"One-One-One");
						// A specific-triple bet needs all three dice to show the face, so the
						// count must exceed 2.
						result = Array.FindAll (dices, o => o.Equals(1));
						numberExists = result.Length  > 2 ? true : false;
						number = Globals.TD_ParTrioPay;
						break;
					case "T222":
						strTemp = ((string)"Two-Two-Two");
						result = Array.FindAll (dices, o => o.Equals(2));
						numberExists = result.Length  > 2 ? true : false;
						number = Globals.TD_ParTrioPay;
						break;
					case "T333":
						strTemp = ((string)"Three-Three-Three");
						result = Array.FindAll (dices, o => o.Equals(3));
						numberExists = result.Length  > 2 ? true : false;
						number = Globals.TD_ParTrioPay;
						break;
					case "T444":
						strTemp = ((string)"Four-Four-Four");
						result = Array.FindAll (dices, o => o.Equals(4));
						numberExists = result.Length  > 2 ? true : false;
						number = Globals.TD_ParTrioPay;
						break;
					case "T555":
						strTemp = ((string)"Five-Five-Five");
						result = Array.FindAll (dices, o => o.Equals(5));
						numberExists = result.Length  > 2 ? true : false;
						number = Globals.TD_ParTrioPay;
						break;
					case "T666":
						strTemp = ((string)"Six-Six-Six");
						result = Array.FindAll (dices, o => o.Equals(6));
						numberExists = result.Length  > 2 ? true : false;
						number =Globals.TD_ParTrioPay;
						break;
					case "A111":
						strTemp = ((string)"Same Number on all Dices");
						// Wins on any triple regardless of face, paying TD_AnyTrioPay.
						numberExists = ((dices[0] == dices[1]) && (dices[1] == dices[2]))? true : false;
						number = Globals.TD_AnyTrioPay;
						break;
					}


					// The first child of the row shows the label resolved above.
					ip.transform.GetChild (0).GetComponentInChildren<Text> ().text = ((string)strTemp).ToString ();
					// A losing row shows zero payout even when a multiplier was assigned in the
					// switch.
					if(!numberExists)
						number =0;
					// Displays "stake : stake × multiplier". For example, a stake of 10 at
					// multiplier 6 shows "10 : 60".
					ip.transform.GetChild (1).GetComponentInChildren<Text> ().text = Globals.listHistory [i].nbet[j].ToString()+ " : "+ (Globals.listHistory [i].nbet[j]*number).ToString();
					if (numberExists) {
						// Resets the shared flag so the next row starts as a loss until proven
						// otherwise.
						numberExists = false;
						ip.transform.GetComponent<Image> ().color = Color.red;
					} else {
						// In total-win mode losing rows are destroyed; otherwise they stay
						// untinted.
						if (m_totalWinOpen)
							Destroy (ip);
					}
				}
			}
		}
	}
}
