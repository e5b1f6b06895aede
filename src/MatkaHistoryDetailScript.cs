/*
 * Builds a detail panel for the history transaction whose ID equals TransactionID. A new panel is
 * created under the root canvas, and its header label is chosen from the game index and from
 * whether the win view or the bet view was opened. The matching entries in Globals.listHistory
 * then add one row per series, showing the number, the stake and the stake times the payout. Each
 * series string starts with a type digit that picks the payout rule. Winning rows are coloured
 * red, and the win view keeps only those rows. numberExists carries each series' win state from
 * the match check to the row styling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/* Handles History Detail Prefab */
public class MatkaHistoryDetailScript : MonoBehaviour
{
    /// <summary>
    /// Set when the current series matches the draw result, and cleared after that row is styled,
    /// so each series starts as not winning.
    /// </summary>
    bool numberExists = false;

    public int TransactionID; //Transaction ID done set by click in History Page
    public GameObject historyDetailPrefab, historyDetailElementPrefab;
    public bool m_totalWinOpen = false;
    /// <summary>
    /// Static, so every instance shares it and each call replaces it with the newest panel.
    /// </summary>
    static public GameObject historyDetail; //Object of History Detail Panel

    //Opens the history detail panel for the selected transaction
    public void OpenHistoryDetails()
    {
        historyDetail = Instantiate(historyDetailPrefab); //Instantiate History Detail Panel.
        historyDetail.transform.SetParent(transform.root, false);

        numberExists = false;

        if (m_totalWinOpen) //If Open win value's Detail
        {
            if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3) //for mtk and krps
                historyDetail.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "WIN POINTS";
            else
                historyDetail.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "TOTAL WIN";
            historyDetail.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }
        else //If Open win value. or Bet's Detail
        {
            if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3) //for mtk and krps
                historyDetail.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "BET POINTS";
            else
                historyDetail.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "TOTAL BET";
            historyDetail.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }

        for (int i = 0; i < Globals.listHistory.Count; i++) //Go through for all the results
        {
            // The draw result as text; the first three digits are compared against series numbers,
            // and the akda case reads them as single digits.
            string totalwinReference = Globals.listHistory[i].result.ToString(); //Reference Value to Game Result

            if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID) //Check for the Detail Reference
            {
                print("SizeDeltaY:" + Globals.listHistory[i].nooftupple * 32.7f);

                // nooftupple bounds both series and nbet, so the two arrays are read with the same
                // index.
                for (int j = 0; j < Globals.listHistory[i].nooftupple; j++) //Nooftupple to get how many tupples are there inside particular transaction
                {
                    float tempPayout = 0;
                    string tempResult = string.Empty;
                    tempResult = Globals.listHistory[i].series[j];

                    // The leading digit is the bet type and the rest is the number; the payout
                    // matches 0 to triple, 1 to DP, 2 to SP and 3 to akda. Any other leading
                    // character keeps the whole string and a payout of zero.
                    switch (tempResult[0])
                    {
                        case '0':
                            if (totalwinReference.Equals(tempResult.Substring(1)))
                            {
                                numberExists = true;
                                tempPayout = Globals.MTK_TriplePay;
                            }
                            tempResult = tempResult.Substring(1);
                            break;
                        case '1':
                            if (totalwinReference.Equals(tempResult.Substring(1)))
                            {
                                numberExists = true;
                                tempPayout = Globals.MTK_DPPay;
                            }
                            tempResult = tempResult.Substring(1);
                            break;
                        case '2':
                            if (totalwinReference.Equals(tempResult.Substring(1)))
                            {
                                numberExists = true;
                                tempPayout = Globals.MTK_SPPay;
                            }
                            tempResult = tempResult.Substring(1);
                            break;
                        case '3':
                            // Subtracting 48 turns an ASCII digit into its value, and the akda
                            // wins when the result's digit sum mod 10 equals the series digit;
                            // result "478" gives 4+7+8=19, which is 9, so series "39" wins.
                            if (((totalwinReference[0] - 48) + (totalwinReference[1] - 48) + (totalwinReference[2] - 48)) % 10 == tempResult[1] - 48)
                            {
                                numberExists = true;
                                tempPayout = Globals.MTK_AkdaPay;
                            }
                            tempResult = tempResult[1].ToString();
                            break;
                    }

                    // In the win view a losing series is skipped before any row or height is
                    // added.
                    if (m_totalWinOpen && !numberExists)
                        continue;
                    // The content height grows by 32.7 per row, the same step used to place rows,
                    // so the scroll area covers every row.
                    historyDetail.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<RectTransform>().sizeDelta =
                        new Vector2(historyDetail.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<RectTransform>().sizeDelta.x,
                                    historyDetail.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<RectTransform>().sizeDelta.y + 32.7f);
                    GameObject historyDetailElement = Instantiate(historyDetailElementPrefab); //To Instantaite the element prefab inside detail prefab 
                    historyDetailElement.SetActive(true);
                    historyDetailElement.transform.SetParent(historyDetail.transform.GetChild(0).GetChild(3).GetChild(0).transform, false);
                    // The row was just parented, so childCount minus one is its index; the third
                    // row sits at 2 × -32.7 = -65.4.
                    historyDetailElement.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, (historyDetail.transform.GetChild(0).GetChild(3).GetChild(0).transform.childCount - 1) * (-32.7f));
                    historyDetailElement.transform.GetChild(0).GetComponent<Text>().text = tempResult.ToString(); //To set the result from results array
                    if (!numberExists)
                        tempPayout = 0;
                    // Shows "stake : winnings"; a stake of 10 with a payout of 9 reads "10 : 90",
                    // and a losing row reads "10 : 0".
                    historyDetailElement.transform.GetChild(1).GetComponent<Text>().text = Globals.listHistory[i].nbet[j].ToString() +
                                                                                           " : " + (Globals.listHistory[i].nbet[j] * tempPayout).ToString();
                    if (numberExists)
                    {
                        // Resetting here stops a win from carrying over into the next series.
                        numberExists = false;
                        if (Globals.isMobile)
                            historyDetailElement.GetComponent<Image>().color = Color.red;
                        else
                            historyDetailElement.transform.GetComponent<Image>().color = Color.red;
                    }
                    else if (m_totalWinOpen)
                        Destroy(historyDetailElement);
                }
            }
        }
    }
}
