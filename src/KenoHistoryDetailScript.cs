/*
 * Handles one history row. Hovering enlarges its first child. Opening it builds a popup with one
 * line per bet tuple of the matching transaction, showing the numbers played, the stake and the
 * win. A tuple wins when it contains the stored result value, or when its matches against the 20
 * drawn numbers reach the scheme threshold for that many spots. The win is read from the Keno pay
 * table. In the win view, lines without a win are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KenoHistoryDetailScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public int TransactionID;
    public bool boolWinTrans;

    string sdt;
    /// <summary>
    /// Holds the most recently started row.
    /// </summary>
    public static KenoHistoryDetailScript obj;
    public GameObject objHistoryPopUp, objHistoryPopUpElement;

    // Use this for initialization
    void Start()
    {
        obj = this;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // GetChild on a row without children throws UnityException; that is caught and ignored.
        try
        {
            this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        catch (UnityException) { }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        try
        {
            this.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        catch (UnityException) { }
    }

    public void ResultMethod(int i)
    {
        // The joined result is passed back through the sdt field, so this must run before sdt is
        // read.
        sdt = string.Empty;
        // Joins the first 20 result numbers with '-', for example 3-17-...-80; fewer than 20
        // throws, and a row still waiting for its draw gives an empty string.
        for (int j = 0; j < 20 && Globals.listHistory[i].resultArray != null; j++)
        {
            sdt = sdt + Globals.listHistory[i].resultArray[j];
            if ((j + 1) != 20)
            {
                sdt = sdt + "-";
            }
        }
    }

    bool numberExists;
    public void OpenHistoryDetails()
    {
        numberExists = false;
        GameObject objHistoryPopup = Instantiate(objHistoryPopUp);
        // Passing false keeps the popup's local layout under the "Main" object.
        objHistoryPopup.transform.SetParent(GameObject.Find("Main").transform, false);
        if (boolWinTrans)
        {
            // Fixed prefab path: child 0, then child 3, holds the title label and the amount
            // label. The amount label is given TransactionID.
            objHistoryPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "TOTAL WIN";
            objHistoryPopup.transform.GetChild(0).transform.GetChild(3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }
        else
        {
            objHistoryPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "TOTAL BET";
            objHistoryPopup.transform.GetChild(0).transform.GetChild(3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }
        for (int i = 0; i < Globals.listHistory.Count; i++)
        {
            // Every history entry whose trans_id converts to this TransactionID adds its lines.
            if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID)
            {
                for (int j = 0; j < Globals.listHistory[i].nooftupple; j++)
                {
                    GameObject objHistoryPopupElement = Instantiate(objHistoryPopUpElement);

                    objHistoryPopupElement.transform.SetParent(objHistoryPopup.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).transform, false);
                    string temp = string.Empty;

                    // Each row of nballs is read up to a -1 marker: 5, 12, 40, -1 gives "5-12-40".
                    // The lookahead at k + 1 relies on that marker being present.
                    for (int k = 0; k < Globals.listHistory[i].nballs.GetLength(1); k++)
                    {
                        if (Globals.listHistory[i].nballs[j, k] == Convert.ToInt32(Globals.listHistory[i].result))
                        {
                            if (!numberExists)
                            {
                                numberExists = true;
                            }
                        }

                        if (Globals.listHistory[i].nballs[j, k] != -1)
                            temp += Globals.listHistory[i].nballs[j, k];
                        if (Globals.listHistory[i].nballs[j, k + 1] != -1)
                        {
                            temp += "-";
                        }
                        else
                        {
                            break;
                        }
                    }

                    ResultMethod(i);

                    // Comparing as strings needs exact text equality, so "5" matches "5" but not
                    // "05".
                    string[] resultArray = sdt.Split('-').Select(Convert.ToString).ToArray();
                    string[] betArray = temp.Split('-').Select(Convert.ToString).ToArray();

                    string[] matchedNumbers = new string[1];
                    List<string> matchedNumberList = new List<string>();

                    // Counts every occurrence of each bet number in the result. With bets 5-12-40
                    // and results containing 5 and 40, the count is 2.
                    for (int betIndex = 0; betIndex < betArray.Length; betIndex++)
                    {
                        matchedNumbers = Array.FindAll(resultArray, o => o.Equals(betArray[betIndex]));
                        matchedNumberList.AddRange(matchedNumbers);
                    }
                    // The threshold comes from schemeArr at spot count minus one, so a 3-spot bet
                    // uses schemeArr[2].
                    if (matchedNumberList.Count >= KenoMainScript.mainScript.schemeArr[betArray.Length - 1])
                    {
                        numberExists = true;
                    }

                    objHistoryPopupElement.transform.GetChild(0).GetComponentInChildren<Text>().text = temp;
                    // The stake is nbet times KenoMrp.
                    objHistoryPopupElement.transform.GetChild(1).GetComponentInChildren<Text>().text = (Globals.listHistory[i].nbet[j] * Globals.KenoMrp).ToString();

                    float winAmmount = 0;
                    // The flag is shared across tuples and is cleared here once used.
                    if (numberExists)
                    {
                        numberExists = false;
                        objHistoryPopupElement.transform.GetComponent<Image>().color = Color.red;
                        print(matchedNumberList.Count + ", " + betArray.Length + " = " + Globals.KenoPay[matchedNumberList.Count - 1, betArray.Length - 1]);
                        // Win = stake × KenoPay[matches - 1, spots - 1] / 10. A stake of 20 and a
                        // table value of 30 give 20 × 3 = 60.
                        winAmmount = float.Parse(objHistoryPopupElement.transform.GetChild(1).GetComponentInChildren<Text>().text) * (Globals.KenoPay[matchedNumberList.Count - 1, betArray.Length - 1] / 10);
                    }
                    else
                    {
                        // Destroy takes effect at the end of the frame, so the label update below
                        // still runs on this line.
                        if (boolWinTrans)
                            Destroy(objHistoryPopupElement);
                    }

                    // The label becomes "stake : win", for example "20 : 60".
                    objHistoryPopupElement.transform.GetChild(1).GetComponentInChildren<Text>().text = objHistoryPopupElement.transform.GetChild(1).GetComponentInChildren<Text>().text + " : " + winAmmount;
                }//j
            }
        }//i
    }
}
