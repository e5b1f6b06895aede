/*
 * Shows the breakdown of one past transaction when a history entry is clicked, and enlarges the
 * entry's first child while the pointer is over it. OpenHistoryDetails builds a popup under the
 * object named "Canvas History" and writes a header chosen from boolWinTrans and
 * Globals.m_gameIndex. It then finds the first Globals.listHistory entry whose trans_id equals
 * TransactionID. For each bet in that entry it turns the bet code into a label and a payout rate,
 * checks the label against the entry's result string, and adds a row. Win popups list only the
 * bets that matched the result, while bet popups list every bet and highlight the matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ABHistoryDetailScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Compared with each history entry's trans_id after Convert.ToInt32, and shown as the second
    /// header label in the popup.
    /// </summary>
    public int TransactionID;
	/// <summary>
	/// True for a win popup, which lists only bets that matched the result; false lists every bet
	/// of the transaction.
	/// </summary>
	public bool boolWinTrans;
	public GameObject objHistoryPopUp;
    public ABMouseEventScript[] m_betBUttonChilds;
    /// <summary>
    /// Row prefab: its first child's Text takes the bet label and its second child's Text takes the
    /// stake and payout.
    /// </summary>
    public GameObject objHistoryPopUpElement;
    public List<GameObject> m_rows = new List<GameObject>();
    /// <summary>
    /// Set by connectData when the current bet matches the result, and reset to false after each
    /// row so one bet's match never carries into the next.
    /// </summary>
    bool numberExists = false;

    #region Event Implemention
    public void OnPointerEnter(PointerEventData eventData)
    {
        try
        {
            // GetChild throws UnityException when the object has no children; the catch below
            // swallows it so hovering does nothing instead of failing.
            gameObject.transform.GetChild(0).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        catch(UnityEngine.UnityException ex) { }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        try
        {
            // Restores the unit scale after the 1.5 hover scale.
            gameObject.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        }
        catch(UnityEngine.UnityException ex) { }
    }
    #endregion

    public void OpenHistoryDetails()
    {
        m_betBUttonChilds = ABMainScript.mainScriptObj.betButtonsChilds;
		// Keeps the same transaction from expanding twice: once the first matching history entry
		// is handled, later entries with the same trans_id are skipped.
		int tempTransactionId = 0;
		numberExists = false;
		GameObject objTemp = (GameObject)Instantiate (objHistoryPopUp);
		// worldPositionStays false keeps the prefab's local layout relative to the canvas.
		objTemp.transform.SetParent (GameObject.Find("Canvas History").transform, false);
		if (boolWinTrans) 
		{
			// Game indexes 1 and 3 get the "POINTS" header wording; any other index gets the
			// "TOTAL" wording.
			if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3) 
			{
				objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "WIN POINTS";
			}
			else
			{
				objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "TOTAL WIN";
			}
			objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = TransactionID.ToString();
		} 
		else 
		{
			if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3) 
			{
				objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "BET  POINTS";
			} 
			else 
			{
				objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "TOTAL BET";
			}
			objTemp.transform.GetChild (0).transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = TransactionID.ToString();
		}
		for (int outer = 0; outer < Globals.listHistory.Count; outer++) 
		{
			if (System.Convert.ToInt32 (Globals.listHistory [outer].trans_id) == TransactionID) 
			{
                if (tempTransactionId != TransactionID)
                {
					tempTransactionId = TransactionID;
					// nooftupple sets how many bets are read, so series and nbet must each hold at
					// least that many items.
					for (int inner = 0; inner < Globals.listHistory [outer].nooftupple; inner++) 
					{
                        float tempSeriesValue = 0;
                        string tempSeries = Globals.listHistory[outer].series[inner];
						char[] tempchars = tempSeries.ToCharArray ();
						char tempSS = ' ', tempRB = ' ';
                        // The result string is read by position: index 0 is compared with 'A' and
                        // 'B', index 1 with suit letters, and index 2 with rank letters.
                        char[] tempResult = Globals.listHistory[outer].result.ToCharArray();

                        // Suit 'D' or 'H' counts as red; any other suit letter counts as black.
                        tempRB = tempResult[1] == 'D' || tempResult[1] == 'H' ? 'R' : 'B';

						// Ranks T, J, Q, K, 8 and 9 form group 'B' and every rank except 7 forms
						// group 'S'; for rank 7 tempSS stays a space, so neither range bet can
						// match.
						if (tempResult [2] == 'T' || tempResult [2] == 'J' || tempResult [2] == 'Q' || tempResult [2] == 'K'
                            || tempResult[2] == '8' || tempResult[2] == '9') 
						{
							tempSS = 'B';
						} 
						else if (tempResult [2] != '7') 
						{
							tempSS = 'S';
						}
						bool boolCardNumber = false, boolCardSuit = false;
                        // The first character of the bet code picks the bet kind, its label and
                        // its payout rate from Globals; a character outside 'A', 'B' and '0'-'3'
                        // keeps the raw series string with rate 0.
                        switch (tempchars[0])
                        {
                            case 'A':
                                tempSeries = "Andar";
                                tempSeriesValue = Globals.AB_ABPay;
                                if (tempResult[0] == 'A')
                                {
                                    // When the first and third resultArray values differ by a
                                    // multiple of 13 (for example 15 and 2), the Andar bet uses
                                    // AB_ABPay1stCard instead of AB_ABPay.
                                    if ((Globals.listHistory[outer].resultArray[0] - Globals.listHistory[outer].resultArray[2]) % 13 == 0)
                                    {
                                        tempSeriesValue = Globals.AB_ABPay1stCard;
                                    }
                                }
                                break;
                            case 'B':
                                tempSeries = "Bahar";
                                tempSeriesValue = Globals.AB_ABPay;
                                if (tempResult[0] == 'B')
                                {
                                    // Same rule for Bahar, comparing the first and second
                                    // resultArray values.
                                    if ((Globals.listHistory[outer].resultArray[0] - Globals.listHistory[outer].resultArray[1]) % 13 == 0)
                                    {
                                        tempSeriesValue = Globals.AB_ABPay1stCard;
                                    }
                                }
                                break;   
                            case '0':
                                tempSeries = string.Empty;
                                // Card-number bet: the label starts empty and connectData appends
                                // the rank taken from the code's third character.
                                boolCardNumber = true;
                                tempSeriesValue = Globals.AB_PCardPay;
                                break;
                            case '1':
                                // Card-suit bet: the label starts empty and connectData appends
                                // the suit name taken from the code's second character.
                                boolCardSuit = true;
                                tempSeriesValue = Globals.AB_CardTypePay;
                                tempSeries = string.Empty;
                                break;
                            case '2':
                                // A 'C' in the second character gives Black; anything else gives
                                // Red.
                                if (tempchars[1].ToString().Contains("C"))
                                {
                                    tempSeries = "Black";
                                }
                                else
                                {
                                    tempSeries = "Red";
                                }
                                tempSeriesValue = Globals.AB_ColorPay;
                                break;
                            case '3':
                                // A '1' in the third character gives the low range; anything else
                                // gives the high range.
                                if (tempchars[2].ToString().Contains("1"))
                                {
                                    tempSeries = "A to 6";
                                }
                                else
                                {
                                    tempSeries = "8 to K";
                                }
                                tempSeriesValue = Globals.AB_SixCardPay;
                                   
                                break;
                        }
                        connectData();
						// Local function that captures this bet's loop variables; it runs once per
						// bet, from the call just above its declaration, which C# allows for local
						// functions.
						void connectData()
						{
							if (boolCardSuit) 
							{
								switch (tempchars [1]) 
								{
									case 'C': tempSeries += "Clubs"; break;
									case 'D': tempSeries += "Diamonds"; break;
									case 'H': tempSeries += "Hearts"; break;
									case 'S': tempSeries += "Spades"; break;
								}
							}
							if (boolCardNumber) 
							{
								switch (tempchars [2]) 
								{
									case 'T': tempSeries += "10"; break;
									case 'J': tempSeries += "Jack"; break;
									case 'Q': tempSeries += "Queen"; break;
									case 'K': tempSeries += "King"; break;
									default:
                                        tempSeries += tempchars[2].ToString();
									break;
								}
							}
							// The chain stops at the first label that matches. For example, a bet
							// coded '0' with rank '5' gets the label "5", passes every earlier
							// check, and matches when the result's rank character is '5'.
							if (tempResult [0] == 'A' && tempSeries == "Andar") 
							{
								numberExists = true;
							} 
							else if (tempResult [0] == 'B' && tempSeries == "Bahar") 
							{
								numberExists = true;
							} 
							else if (tempResult [1] == 'H' && tempSeries == "Hearts") 
							{
								numberExists = true;
							} 
							else if (tempResult [1] == 'S'  && tempSeries =="Spades") 
							{
								numberExists = true;
							} 
							else if (tempResult [1] == 'D' && tempSeries == "Diamonds") 
							{
								numberExists = true;
							} 
							else if (tempResult [1] == 'C'  && tempSeries == "Clubs") 
							{
								numberExists = true;
							} 
							else if (tempRB == 'R' && tempSeries == "Red") 
							{
								numberExists = true;
							} 
							else if (tempRB == 'B' && tempSeries == "Black") 
							{
								numberExists = true;
							} 
							else if (tempSS == 'S' && tempSeries == "A to 6") 
							{
								numberExists = true;
							} 
							else if (tempSS == 'B' && tempSeries == "8 to K") 
							{
								numberExists = true;
							} 
							else if (tempResult [2] == '1' && tempSeries == "1") 
							{
								numberExists = true;
							} 
							else if (tempResult [2] == 'T' && tempSeries == "10") 
							{
								numberExists = true;
							}
                            else if (tempSeries != "10" && tempSeries == tempResult[2].ToString())
                            {
                                numberExists = true;
                            }
							else if (tempResult [2] == 'J' && tempSeries == "Jack") 
							{
								numberExists = true;
							} 
							else if (tempResult [2] == 'Q' && tempSeries == "Queen") 
							{
								numberExists = true;
							} 
							else if (tempResult [2] == 'K' && tempSeries == "King") 
							{
								numberExists = true;
							}
                            GameObject tempRows;
							if (boolWinTrans) 
							{
                                if (numberExists)
                                {
                                    tempRows = (GameObject)Instantiate(objHistoryPopUpElement);
                                    tempRows.transform.SetParent(objTemp.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform, false);
                                    tempRows.transform.GetChild(0).GetComponentInChildren<Text>().text = tempSeries;
                                    // Row text is "stake : stake × rate", so a stake of 10 at rate
                                    // 2 shows "10 : 20".
                                    tempRows.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[outer].nbet[inner].ToString() + " : " + (Globals.listHistory[outer].nbet[inner] * tempSeriesValue).ToString();
                                    tempRows.GetComponent<Image>().color = Color.red;
                                }
							}
							else 
							{
                                // Bet popups always add a row. A matching bet is coloured red and
                                // keeps its rate, while a bet that did not match has its rate set
                                // to 0, so its payout reads 0.
                                tempRows = (GameObject)Instantiate(objHistoryPopUpElement);
                                tempRows.transform.SetParent(objTemp.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform, false);
                                tempRows.transform.GetChild(0).GetComponentInChildren<Text>().text = tempSeries;
                                if (numberExists)
                                {
                                    tempRows.GetComponent<Image>().color = Color.red;
                                }
                                else
                                {
                                    tempSeriesValue = 0;
                                }
                                tempRows.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[outer].nbet[inner].ToString() + " : " + (Globals.listHistory[outer].nbet[inner] * tempSeriesValue).ToString();
							}

							numberExists = false;
						}
					} // inner loop
				} // if 
			}// if
		}// outer loop
    }
}
