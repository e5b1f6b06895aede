/*
 * Builds a history popup for one transaction. It places a new popup under the Canvas, labels it as
 * a win or bet total, and finds the rows of Globals.listHistory whose trans_id equals
 * TransactionID. Each ticket entry is decoded into a three-place string and checked against the
 * last three digits of the draw result. On a win transaction only matching entries are listed;
 * otherwise every entry is listed and the matches are colored red. The pointer handlers enlarge
 * and restore the first child while it is hovered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;


public class DerbyHistoryDetailScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	/// <summary>
	/// Written into the popup's value text and matched against each history row's trans_id.
	/// </summary>
	public int TransactionID;
	/// <summary>
	/// When true, only matching entries are listed under a TOTAL WIN label; when false, all entries
	/// are listed under TOTAL BET.
	/// </summary>
	public bool boolWinTrans;
	public GameObject objHistoryPopUp;
	public GameObject objHistoryPopUpElement;
	/// <summary>
	/// Match flag for the current entry. It is cleared at the start of each call and after each
	/// entry, so one entry's match never carries over to the next.
	/// </summary>
	bool numberExists = false;

	/// <summary>
	/// Scales child 0 to 1.5 while hovered; the empty catch swallows a UnityException so a failed
	/// lookup is ignored.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData)
	{
		try{
			this.gameObject.transform.GetChild (0).transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		}
		catch(UnityException){

		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		try{
			this.gameObject.transform.GetChild (0).transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		catch(UnityException){

		}
	}

	public void OpenHistoryDetails()
	{
		int horseNo, horseNo1, horseNo2;
		int matched = 0;
		string strwinningno,strwin3;
		int[] intwinningno,intwin3no;
		numberExists = false;
		// Every call creates another popup. It is parented with worldPositionStays false so it
		// keeps its prefab layout under the Canvas.
		GameObject objpopup = Instantiate (objHistoryPopUp);
		objpopup.transform.SetParent (GameObject.Find ("Canvas").transform, false);

		if (boolWinTrans) {
			objpopup.transform.GetChild (0).transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = "TOTAL WIN";
			objpopup.transform.GetChild (0).transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = TransactionID.ToString ();
		} else {
			objpopup.transform.GetChild (0).transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = "TOTAL BET";
			objpopup.transform.GetChild (0).transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = TransactionID.ToString ();
		}

        for (int i=0; i < Globals.listHistory.Count;i++)
		{
			string strwin = Globals.listHistory [i].result;
			// The result must be an integer string, or Convert.ToInt32 throws a FormatException.
			// Only the last three digits count: for 4725, t%1000 is 725, so s1 = 7, s2 = 2 and s3
			// = 5, the zero-based first, second and third places.
			int t = Convert.ToInt32 (strwin);
			int s1 = (t%1000)/100;
			int s2 = (t%100)/10;
			int s3 = t % 10;

            intwinningno = strwin.Select(x => (int)(x - '0')).ToArray();
			int[] intwin3No = new int[4];


			if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID)
			{
                // nooftupple is the number of ticket rows in nballs to read; row j's bet amount is
                // nbet[j].
                for (int j=0; j<Globals.listHistory[i].nooftupple; j++)
				{

                        // Only even columns of nballs are read. In each value, the thousands digit
                        // picks the bet code and the hundreds, tens and units digits are
                        // zero-based horse indices for the first, second and third places.
                        for (int k=0; k<Globals.listHistory[i].nballs.GetLength(1); k+=2) 
					{
						string strNo = string.Empty;
						string strNo1 = string.Empty;
						string strNo2 = string.Empty;
                            switch (Globals.listHistory[i].nballs[j, k]/1000)
						{
						    case 1:
							  horseNo = (Globals.listHistory[i].nballs[j, k])/100%10;
							  horseNo1 = (Globals.listHistory[i].nballs[j, k])/10%10;
							  horseNo2 =(Globals.listHistory[i].nballs[j, k])%10;

							// Indices are shown one-based, and 10 is shown as Z so each place
							// stays one character: 1390 decodes to 3, 9, 0 and displays as 4Z1.
							strNo = (horseNo+1).ToString ();
							strNo1 = (horseNo1+1).ToString ();
							strNo2 = (horseNo2+1).ToString ();

								strNo = (((strNo == "10") ? ("Z") : (strNo)) + ((strNo1 == "10") ? ("Z") : (strNo1)) + ((strNo2 == "10") ? ("Z") : (strNo2)));

								// Code 1 wins only when all three places match the result in
								// order.
								if (horseNo == s1 && horseNo1 == s2 && horseNo2 == s3 && numberExists == false)
								{
									numberExists = true;
								}

								break;

							// Code 2 is any order. The three zero-based ticket digits are compared
							// with the three zero-based result places, and the ticket
							// wins only if all three are found.
							case 2: 
							  horseNo = (Globals.listHistory[i].nballs[j, k])/100%10;
							  horseNo1 = (Globals.listHistory[i].nballs[j, k])/10%10;
							  horseNo2 = (Globals.listHistory[i].nballs[j, k])%10;

							  strNo = (horseNo+1).ToString ();
							  strNo1 = (horseNo1+1).ToString ();
							  strNo2 = (horseNo2+1).ToString ();

								strNo = (((strNo == "10") ? ("Z") : (strNo)) + ((strNo1 == "10") ? ("Z") : (strNo1)) + ((strNo2 == "10") ? ("Z") : (strNo2)));

								strwinningno = s1.ToString () + s2.ToString () + s3.ToString ();

								strwin3 = horseNo.ToString () + horseNo1.ToString () + horseNo2.ToString ();
								intwin3no = strwin3.Select (x => (int)(x - '0')).ToArray ();

								// For result 725 and ticket digits 5, 2, 7, each digit is found in
								// the string 725, so matched reaches 3. matched is reset in both
								// branches so the next entry starts at zero.
								for (int l = 0; l < intwin3no.Length; l++) {

									if (strwinningno.Contains(intwin3no [l].ToString ()))
									{
										matched++;
									}
								}
									

								if (matched == 3) {
									numberExists = true;
									matched = 0;
								} else {
									numberExists = false;
									matched = 0;
								}

								break;
							// Codes 3 to 8 bet on some places only and print - for each place not
							// bet: 3 is first and second, 4 second and third, 5 first and third, 6
							// first, 7 second, 8 third. Each wins when every place bet matches its
							// result place.
							case 3:
								horseNo = (Globals.listHistory[i].nballs[j, k])/100%10;
							  horseNo1 = (Globals.listHistory[i].nballs[j, k])/10%10;

							  strNo1 = (horseNo+1).ToString ();
							  strNo2 = (horseNo1+1).ToString ();

								strNo = (((strNo1 == "10") ? ("Z") : (strNo1)) + ((strNo2 == "10") ? ("Z") : (strNo2)) + "-");

								if (horseNo == s1 && horseNo1 == s2 && numberExists == false)
								{
									numberExists = true;
								}

								break;
							case 4:
							  horseNo1 = (Globals.listHistory[i].nballs[j, k])/10%10;
							  horseNo2 =	(Globals.listHistory[i].nballs[j, k])%10;

								strNo1 = (horseNo1+1).ToString ();
								strNo2 = (horseNo2+1).ToString ();

								strNo = ("-" + ((strNo1 == "10") ? ("Z") : (strNo1)) + ((strNo2 == "10") ? ("Z") : (strNo2)));

								if (horseNo1 == s2 && horseNo2 == s3 && numberExists==false)
								{
									numberExists = true;
								}

								break;
							case 5:
							  horseNo = (Globals.listHistory[i].nballs[j, k])/100%10;
							  horseNo2 = (Globals.listHistory[i].nballs[j, k])%10;

								strNo1 = (horseNo+1).ToString ();
								strNo2 = (horseNo2+1).ToString ();

								strNo = (((strNo1 == "10") ? ("Z") : (strNo1)) + "-" + ((strNo2 == "10") ? ("Z") : (strNo2)));

								if (horseNo == s1 && horseNo2 == s3 && numberExists==false)
								{
									numberExists = true;
								}

								break;
							case 6:
							  horseNo = (Globals.listHistory[i].nballs[j, k])/100%10;

								strNo1 = (horseNo+1).ToString ();

								strNo = (((strNo1 == "10") ? ("Z") : (strNo1)) + "-" + "-");

								if (horseNo == s1 && numberExists==false)
								{
									numberExists = true;
								}
								break;
							case 7:
							  horseNo1 = (Globals.listHistory[i].nballs[j, k])/10%10;
								strNo1 = (horseNo1+1).ToString ();

								strNo = ("-" + ((strNo1 == "10") ? ("Z") : (strNo1))+"-");

								if ( horseNo1 == s2 && numberExists==false)
								{
									numberExists = true;
								}
								break;
							case 8:
							  horseNo2 =	(Globals.listHistory[i].nballs[j, k])%10;
								strNo2 = (horseNo2+1).ToString ();

								strNo = "-" +"-" + ((strNo2 == "10") ? ("Z") : (strNo2));

								if (horseNo2 == s3 && numberExists==false)
								{
									numberExists = true;
								}
								break;
						}
						
						// A code outside 1 to 8 leaves strNo empty and numberExists false, so that
						// entry is listed, uncolored, only on a bet popup.
						if (boolWinTrans) {
							if (numberExists) {

								GameObject objhistoryPopupEl = Instantiate (objHistoryPopUpElement);
								// Elements go under the container at the popup's child 0/1/0. The
								// element's text child 0 gets the decoded numbers and text child 1
								// the row's bet.
								objhistoryPopupEl.transform.SetParent (objpopup.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).transform, false);
								objhistoryPopupEl.transform.GetChild (0).GetComponentInChildren<Text> ().text = strNo;
								objhistoryPopupEl.transform.GetChild (1).GetComponentInChildren<Text> ().text = Globals.listHistory [i].nbet [j].ToString ();
								objhistoryPopupEl.transform.GetComponent<Image> ().color = Color.red;
							}
						} else {
							

							GameObject objhistoryPopupEl = Instantiate (objHistoryPopUpElement);
							objhistoryPopupEl.transform.SetParent (objpopup.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).transform, false);
							objhistoryPopupEl.transform.GetChild (0).GetComponentInChildren<Text> ().text = strNo;
							objhistoryPopupEl.transform.GetChild (1).GetComponentInChildren<Text> ().text = Globals.listHistory [i].nbet [j].ToString ();
							if (numberExists) {
								objhistoryPopupEl.transform.GetComponent<Image> ().color = Color.red;
							}
						}
						numberExists = false;
					}		
				}
			}
		}
	}
}
