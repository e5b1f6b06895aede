/*
 * Builds the details popup for one history row when it is left-clicked. OPNE places a copy of
 * objHistoryPopUp under HISTORY and fills in the transaction ID and draw time. It then walks
 * Globals.listHistory, and for each record whose trans_id matches, adds one row per bet showing
 * the bet position and "stake : winnings". When boolWinTrans is set, rows for bets that did not
 * contain the result are destroyed, so only winning bets remain. Errors in one record are printed
 * and the walk goes on with the next.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KERHistroyTotalwinTotalBet : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// TransactionID is matched against each record's trans_id; DrawTime is only displayed.
    /// </summary>
    public string TranNo;
    public int TransactionID;
    public string DrawTime;
    public bool boolWinTrans = false;
    public GameObject objHistoryPopUp;
    public GameObject objHistoryPopUpElement;
    public GameObject objHistoryPopUpParent;
    public GameObject objHistoryPopUpElementParent;

    /// <summary>
    /// Set when the draw result is among the current bet's numbers; it is reset after each bet is
    /// scored, so it never carries over to the next row.
    /// </summary>
    bool numberExists = false;
    public void OPNE()
    {
        numberExists = false;
        // Payout factor for the current bet; a tupple value with no case leaves it at the previous
        // bet's value.
        float i = 0;
        GameObject pop = Instantiate(objHistoryPopUp);
        pop.transform.SetParent(GameObject.Find("HISTORY").transform, false);

        pop.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = TransactionID.ToString();
        pop.transform.GetChild(6).GetChild(0).GetComponent<Text>().text =  DrawTime;
        UnityEngine.Debug.Log(DrawTime);

        for (int j = 0; j < Globals.listHistory.Count; j++)
        {
            try
            {
                // trans_id goes through Convert.ToInt32, so a value that cannot be converted
                // throws and is handled by the catch below.
                if (Convert.ToInt32(Globals.listHistory[j].trans_id) == TransactionID)
                {

                    // nooftupple is the number of bets in the record; row n of nballs, tupple[n]
                    // and nbet[n] all describe bet n.
                    for (int n = 0; n < Globals.listHistory[j].nooftupple; n++)
                    {
                        GameObject popElement = Instantiate(objHistoryPopUpElement);
                        // Rows are attached to whichever object named
                        // "KERHistoryDetailsChildParent" GameObject.Find returns.
                        popElement.transform.SetParent(GameObject.Find("KERHistoryDetailsChildParent").transform, false);

                        // Bets covering up to six numbers are labelled by listing the numbers;
                        // larger bets are named by the table area they cover.
                        if (Globals.listHistory[j].tupple[n] <= 6)
                        {
                            string betpos = string.Empty;
                            // A row of nballs holds the bet's numbers followed by -1 padding. The
                            // label stops at the first -1, and 37 is shown as "00". Example: {5,
                            // 8, -1, ...} gives "5-8".
                            for (int m = 0; m < Globals.listHistory[j].nballs.GetLength(1); m++)
                            {
                                // The match test runs before the -1 test, so each slot is compared
                                // with the result before the loop can stop.
                                if (Globals.listHistory[j].nballs[n, m] == Convert.ToInt32(Globals.listHistory[j].result) && numberExists == false)
                                {
                                    numberExists = true;
                                }
                                if (Globals.listHistory[j].nballs[n, m] != -1)
                                {
                                    betpos += Globals.listHistory[j].nballs[n, m].ToString() == "37" ? "00" : Globals.listHistory[j].nballs[n, m].ToString();
                                    if (m < Globals.listHistory[j].nballs.GetLength(1) - 1)
                                    {
                                        {
                                            if (Globals.listHistory[j].nballs[n, m + 1] != -1)
                                            {
                                                betpos += "-";
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    break;
                                }
                            }

                            if (numberExists == true)
                            {
                                numberExists = false;
                                // Example: a two-number bet containing the result gets RDoublePay,
                                // and its row shows nbet followed by nbet times that factor.
                                switch (Globals.listHistory[j].tupple[n])
                                {
                                    case 1:
                                        i = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        i = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        i = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        i = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        i = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        i = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        i = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        i = Globals.ROctoDecuplePay;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                i = 0;
                                // A losing bet shows a win of 0, or, when boolWinTrans is set, is
                                // removed from the popup altogether.
                                if (boolWinTrans == true)
                                {
                                    Destroy(popElement);
                                    popElement = null;
                                }
                            }
                            if (popElement != null)
                            {
                                popElement.transform.GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = betpos;
                                popElement.transform.GetChild(1).GetChild(0).GetComponentInChildren<Text>().text = Globals.listHistory[j].nbet[n].ToString() + " : " + Globals.listHistory[j].nbet[n] * i;
                            }
                        }
                        else
                        {
                            string betpos = string.Empty;
                            // Sized for the largest bet of 18 numbers; the first tupple[n] numbers
                            // are copied and the remaining slots stay 0.
                            int[] tempSentBet = new int[18];
                            for (int m = 0; m < Globals.listHistory[j].tupple[n]; m++)
                            {
                                tempSentBet[m] = Globals.listHistory[j].nballs[n, m];
                            }
                            // RouletteManager.roulette_index turns the count and numbers into a
                            // code, and codes 152 to 164 are given their area names. Any other
                            // code leaves the label empty.
                            switch (RouletteManager.roulette_index(Globals.listHistory[j].tupple[n], tempSentBet))
                            {
                                case 152:
                                    betpos = "1ST 12";
                                    break;
                                case 153:
                                    betpos = "2ND 12";
                                    break;
                                case 154:
                                    betpos = "3RD 12";
                                    break;
                                case 155:
                                    betpos = "3RD ROW";
                                    break;
                                case 156:
                                    betpos = "2ND ROW";
                                    break;
                                case 157:
                                    betpos = "1ST ROW";
                                    break;
                                case 158:
                                    betpos = "SNAKE";
                                    break;
                                case 159:
                                    betpos = "1 TO 18";
                                    break;
                                case 160:
                                    betpos = "19 TO 36";
                                    break;
                                case 161:
                                    betpos = "RED";
                                    break;
                                case 162:
                                    betpos = "BLACK";
                                    break;
                                case 163:
                                    betpos = "ODD";
                                    break;
                                case 164:
                                    betpos = "EVEN";
                                    break;

                            }
                            // Every slot in the row is searched for the result here, -1 padding
                            // included, because these bets have no number list to stop on.
                            for (int m = 0; m < Globals.listHistory[j].nballs.GetLength(1); m++)
                            {
                                if (Globals.listHistory[j].nballs[n, m] == Convert.ToInt32(Globals.listHistory[j].result) && numberExists == false)
                                {
                                    numberExists = true;
                                }
                            }

                            if (numberExists == true)
                            {
                                numberExists = false;
                                switch (Globals.listHistory[j].tupple[n])
                                {
                                    case 1:
                                        i = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        i = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        i = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        i = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        i = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        i = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        i = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        i = Globals.ROctoDecuplePay;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                i = 0;
                                if (boolWinTrans == true)
                                {
                                    Destroy(popElement);
                                    popElement = null;
                                }
                            }

                            if (popElement != null)
                            {
                                popElement.transform.GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = betpos;
                                popElement.transform.GetChild(1).GetChild(0).GetComponentInChildren<Text>().text = Globals.listHistory[j].nbet[n].ToString() + " : " + Globals.listHistory[j].nbet[n] * i;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Elements created before the exception stay in the popup.
                print("History Details");
                print(e);
                print(" i = " + j + " " + Globals.listHistory[j].trans_id);
            }
        }
    }

    /// <summary>
    /// Only a left click opens the popup, and each click builds a new copy.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            OPNE();
        }
    }
}
