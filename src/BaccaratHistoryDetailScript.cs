/*
 * Shows the details of one history transaction. Hovering enlarges the row's first child.
 * OpenHistoryDetails builds a popup under the Canvas History object that lists each bet of the
 * matching history entries. For each bet it turns the series code into a label and payout rate,
 * and uses the recorded result and resultArray to decide whether the bet won. It then adds a row
 * showing the stake and the stake times the payout. Win transactions list only winning bets; bet
 * transactions list every bet, with losing ones paying 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Globals;
using System;

public class BaccaratHistoryDetailScript : MonoBehaviour, IPointerEnterHandler , IPointerExitHandler
{
    /// <summary>
    /// Compared with the trans_id of each entry in Globals.listHistory.
    /// </summary>
    public int TransactionID;
    public static string drtype = string.Empty;

    public GameObject objHistoryPopUp;
    public GameObject objHistoryPopUpElement;
    /// <summary>
    /// True selects the win display, which shows only winning rows; false selects the bet display,
    /// which shows all rows.
    /// </summary>
    public bool boolWinTrans;
    bool numberExists = false;
    /// <summary>
    /// The catch swallows the UnityException that GetChild raises when the row has no child, so
    /// hovering an empty row does nothing.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        try
        {
            this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        }
        catch (UnityException e)
        {

        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        try
        {
            this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        catch (UnityException e)
        {

        }
    }


    /// <summary>
    /// True when the two values differ by a multiple of 13, for example 3 and 16, or 20 and 7. It
    /// serves as the pair test for two result entries.
    /// </summary>
    bool isjodi(int a, int b)
    {
        int remainder = (a - b);
        if (remainder % 13 == 0)
        {
            return true;
        }
        return false;
    }

    public void OpenHistoryDetails()
    {
        bool isDoubleBet;
        int intresultFirstTwoCardSum = 0, intValueOfBanker1 = 0, j = 0;
        numberExists = false;

        GameObject newdetailObject = Instantiate(objHistoryPopUp) as GameObject;
        newdetailObject.transform.SetParent(GameObject.Find("Canvas History").transform, false);
        // Game index 1 or 3 uses the points captions; other games use the totals captions.
        if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3)
            newdetailObject.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (boolWinTrans ? "WIN POINTS" : "BET POINTS");
        else
            newdetailObject.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (boolWinTrans ? "TOTAL WIN" : "TOTAL BET");
        newdetailObject.transform.GetChild(0).transform.GetChild(0).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        // Static, so every detail row shares it. It is decoded as UTF-8 from the current game's
        // dr_type bytes.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[CurrentGameNumber].dr_type);

        for (int i = 0; i < Globals.listHistory.Count; i++)
        {
            // Every history entry with this transaction ID adds rows, and each of its nooftupple
            // bets is handled separately.
            if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID)
            {
                for (int k = 0; k < Globals.listHistory[i].nooftupple; k++)
                {
                    float payout = 0;

                    char[] chresultArray = Globals.listHistory[i].result.ToCharArray();
                    string series = Globals.listHistory[i].series[k];
                    char[] chseriesArray = series.ToCharArray();
                    isDoubleBet = false;
                    // The first character of the series code chooses the label and the base payout
                    // rate.
                    switch (chseriesArray[0])
                    {
                        case 'P':
                            series = "Player";
                            payout = Globals.B_PlayerPay;
                            break;
                        case 'B':
                            
                            series = "Banker";
                            payout = Globals.B_BankerPay;

                            // Adds up the entries at indices 1, 3 and 5 until a -1 appears. Each
                            // entry is reduced mod 13, raised by one, and set to 0 if above 10,
                            // and a running total above 10 is taken mod 10. Example: 1 and 3
                            // become 2 and 4, the total is 6, and the total-6 Banker payout is
                            // used.
                            for (int v = 1; v < 6; v += 2)
                            {
                                if (Globals.listHistory[i].resultArray[v] != -1)
                                {
                                    intValueOfBanker1 = Globals.listHistory[i].resultArray[v];
                                    while (intValueOfBanker1 >= 13)
                                    {
                                        intValueOfBanker1 = intValueOfBanker1 - 13;
                                    }
                                    intValueOfBanker1 += 1;
                                    if (intValueOfBanker1 > 10)
                                        intValueOfBanker1 = 0;
                                    intresultFirstTwoCardSum = intresultFirstTwoCardSum + intValueOfBanker1;
                                    if (intresultFirstTwoCardSum > 10)
                                    {
                                        intresultFirstTwoCardSum = intresultFirstTwoCardSum % 10;
                                    }
                                }
                                else
                                    break;
                            }
                            if (intresultFirstTwoCardSum == 6)
                                payout = Globals.B_BankerPayWintotal6;
                            break;
                        case 'T':
                            series = "Tie";
                            payout = Globals.B_TiePay;
                            break;
                        case 'D':
                            series = "Any Double Player";
                            payout = Globals.B_ADPlayerPay;
                            break;
                        case 'E':
                            series = "Any Double Banker";
                            payout = Globals.B_ADBankerPay;
                            break;
                        case 'F':
                            // The trailing space separates the rank that is appended below and
                            // matches the Contains checks later on.
                            series = "Particular Double Player ";
                            isDoubleBet = true;
                            payout = Globals.B_PDPlayerPay;
                            break;
                        case 'G':
                            series = "Particular Double Banker ";
                            payout = Globals.B_PDBankerPay;
                            isDoubleBet = true;
                            break;
                    }
                    // For particular doubles, the third character of the code gives the rank j. T,
                    // J, Q and K map to 10 through 13; any other character must be a digit, or
                    // int.Parse throws.
                    if (isDoubleBet)
                    {
                        switch (chseriesArray[2])
                        {
                            case 'T':
                                series += "10";
                                j = 10;
                                break;
                            case 'J':
                                series += "Jack";
                                j = 11;
                                break;
                            case 'Q':
                                series += "Queen";
                                j = 12;
                                break;
                            case 'K':
                                series += "King";
                                j = 13;
                                break;
                            default:
                                series += chseriesArray[2].ToString();
                                j = int.Parse(chseriesArray[2].ToString());
                                break;
                        }
                    }
                    // A bet wins when the result's first character matches Player, Banker or Tie,
                    // or when the relevant two result entries form a pair. A particular double
                    // also needs the pair to have rank j.
                    if ((chresultArray[0] == 'P') && (series == "Player"))
                    {
                        numberExists = true;

                    }
                    else if ((chresultArray[0] == 'B') && (series == "Banker"))
                    {
                        numberExists = true;
                    }
                    else if ((chresultArray[0] == 'T') && (series == "Tie"))
                    {
                        numberExists = true;
                    }
                    else if (isjodi(Globals.listHistory[i].resultArray[0], Globals.listHistory[i].resultArray[2]) && (series == "Any Double Player"))
                    {
                        numberExists = true;
                    }
                    else if (isjodi(Globals.listHistory[i].resultArray[1], Globals.listHistory[i].resultArray[3]) && (series == "Any Double Banker"))
                    {
                        numberExists = true;
                    }
                    else if (series.Contains("Particular Double Player "))
                    {
                        if (isjodi(Globals.listHistory[i].resultArray[0], Globals.listHistory[i].resultArray[2]))
                        {
                            // The smaller entry of the pair, reduced mod 13, must be one below j.
                            // Entries 17 and 4 form a pair, the smaller is 4, so only rank 5 wins.
                            int s = (Globals.listHistory[i].resultArray[0] < Globals.listHistory[i].resultArray[2]) ? Globals.listHistory[i].resultArray[0] : Globals.listHistory[i].resultArray[2];
                            while (s >= 13)
                            {
                                s = s - 13;
                            }
                            if ((j - s) == 1)
                            {
                                numberExists = true;
                            }
                        }
                    }
                    else if (series.Contains("Particular Double Banker "))
                    {
                        if (isjodi(Globals.listHistory[i].resultArray[1], Globals.listHistory[i].resultArray[3]))
                        {
                            int s = (Globals.listHistory[i].resultArray[1] < Globals.listHistory[i].resultArray[3]) ? Globals.listHistory[i].resultArray[1] : Globals.listHistory[i].resultArray[3];
                            while (s >= 13)
                            {
                                s = s - 13;
                            }
                            if ((j - s) == 1)
                            {
                                numberExists = true;
                            }
                        }
                    }

                    // On a Tie result, Player and Banker bets are shown as won at rate 1, so the
                    // second amount equals the stake.
                    if (series == "Player" || series == "Banker")
                    {
                        if (chresultArray[0] == 'T')
                        {
                            payout = 1;
                            numberExists = true;
                        }

                    }
                    
                    // Rows go under the popup's first child, inside its third child's first child.
                    // Each row reads stake : stake times payout, so 100 at a rate of 2 shows 100 :
                    // 200.
                    if (boolWinTrans)
                    {
                        if (numberExists)
                        {
                            GameObject newelementObject = Instantiate(objHistoryPopUpElement) as GameObject;
                            newelementObject.transform.SetParent(newdetailObject.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform, false);
                            newelementObject.transform.GetChild(0).GetComponentInChildren<Text>().text = series;
                            newelementObject.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].nbet[k].ToString() + " : " + (Globals.listHistory[i].nbet[k] * payout).ToString();
                            newelementObject.transform.GetComponent<Image>().color = Color.red;
                        }
                    }
                    else
                    {
                        GameObject newelementObject = Instantiate(objHistoryPopUpElement) as GameObject;
                        newelementObject.transform.SetParent(newdetailObject.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform, false);
                        newelementObject.transform.GetChild(0).GetComponentInChildren<Text>().text = series;
                        if (numberExists)
                        {
                            newelementObject.transform.GetComponent<Image>().color = Color.red;
                        }
                        else
                        {
                            // Losing bets in a bet transaction show a payout of 0.
                            payout = 0;
                        }
                        newelementObject.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].nbet[k].ToString() + " : " + (Globals.listHistory[i].nbet[k] * payout).ToString();
                    }
                    // Cleared so the next bet counts as a loss until one of the checks above marks
                    // it a win.
                    numberExists = false;
                }
            }
        }
    }
}
