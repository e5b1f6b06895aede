/*
 * Builds a popup that lists the bets of one past transaction and what each paid.
 * OpenHistoryDetails instantiates the popup under the "Canvas History" object and titles it for
 * the win or bet view. It then scans Globals.listHistory for the entry whose trans_id equals
 * TransactionID. From that entry's result it derives the drawn digits, walks the entry's bet rows,
 * marks the rows that hit, and adds one row element per shown bet. Only the first matching entry
 * is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DoubleHistoryDetailScript : MonoBehaviour
{
    public int TransactionID = 0;
    public bool boolWinTrans = false;
    public GameObject objHistoryPopUp, objHistoryPopUpElement;
    public AudioClip m_clip;
    /// <summary>
    /// Set for a bet row when one of its balls matches the result, and cleared after each row so
    /// the next row starts unmatched.
    /// </summary>
    bool numberExists;

    /// <summary>
    /// value chooses the view: true lists only winning rows, false lists every row and tints the
    /// winners red.
    /// </summary>
    public void OpenHistoryDetails(bool value)
    {
        boolWinTrans = value;
        float winingBalance = 0;
        numberExists = false;
        GameObject obj = GameObject.Instantiate(objHistoryPopUp);
        //add a parent for gameobject 
        obj.transform.SetParent(GameObject.Find("Canvas History").transform, false);
        if (boolWinTrans)
        {
            obj.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "WIN POINTS";
        }
        else
        {
            obj.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "BET POINTS";
        }
        obj.transform.GetChild(0).transform.GetChild(3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        int i;

        #region client side display
        // avail is a payout multiplier; it stays 1 unless the current game's lt_type starts with
        // 'E'.
        string str; int a, b, c; int avail = 1;
        for (i = 0; i < Globals.listHistory.Count; i++)
        {
            // The first two characters of result are parsed for every entry, before the
            // transaction check. For "47", c is 47, b is the last digit 7, and a becomes the first
            // digit 4 after the division.
            a = Convert.ToInt32(Globals.listHistory[i].result.Substring(0, 2));
            c = a % 100;
            b = a % 10;
            a = a / 10;

            if (Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID)
            {
                if (Globals.GameList[Globals.CurrentGameNumber].lt_type[0] == 'E')
                {
                    // For 'E' games the single character at index 4 of result is the multiplier
                    // applied to every pay rate below.
                    avail = Convert.ToInt32(Globals.listHistory[i].result.Substring(4, 1));
                }
                // Rows are read until a tupple entry of 0, and the row's tupple value gives the
                // bet kind used by both switches.
                for (int j = 0; Globals.listHistory[i].tupple[j] != 0; j++)
                {
                    str = "";
                    for (int k = 0; k < Globals.listHistory[i].nballs.GetLength(1); k++)
                    {
                        // Once a ball in the row has matched, the remaining balls are only added
                        // to the text and are not tested again.
                        if (!numberExists)
                        {
                            // Kind 1 is tested against the last digit b, kind 2 against the first
                            // digit a, and kind 3 against the two-digit value c, each with its own
                            // pay rate from Globals.
                            switch (Globals.listHistory[i].tupple[j])
                            {
                                case 1:
                                    if (Globals.listHistory[i].nballs[j, k] == b)
                                    {
                                        winingBalance = Globals.SSinglePay * avail;
                                        numberExists = true;
                                    }
                                    break;
                                case 2:
                                    if (Globals.listHistory[i].nballs[j, k] == a)
                                    {
                                        winingBalance = Globals.FSinglePay * avail;
                                        numberExists = true;
                                    }
                                    break;
                                case 3:
                                    if (Globals.listHistory[i].nballs[j, k] == c)
                                    {
                                        winingBalance = Globals.DoublePay * avail;
                                        numberExists = true;
                                    }
                                    break;
                            }
                        }
                        // -1 marks an unused ball slot and is left out of the row text.
                        if (Globals.listHistory[i].nballs[j, k] != -1)
                        {
                            str += Globals.listHistory[i].nballs[j, k];
                        }
                    }
                    // Values under 10 get a prefix: kind 3 is padded to two digits, so 5 shows as
                    // "05", and kinds 2 and 1 are labelled OPEN and CLOSE.
                    switch (Globals.listHistory[i].tupple[j])
                    {
                        case 3:
                            if (Convert.ToInt32(str) < 10)
                            {
                                str = "0" + str;
                            }
                            break;
                        case 2:
                            if (Convert.ToInt32(str) < 10)
                            {
                                str = "OPEN " + str;

                            }
                            break;
                        case 1:
                            if (Convert.ToInt32(str) < 10)
                            {
                                str = "CLOSE " + str;
                            }
                            break;
                    }
                    if (boolWinTrans)
                    {

                        // In the win view a row gets an element only if it matched, and that
                        // element is always red.
                        if (numberExists)
                        {
                            GameObject obj1 = GameObject.Instantiate(objHistoryPopUpElement);
                            obj1.transform.SetParent(obj.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).transform, false);
                            obj1.transform.GetChild(0).GetComponentInChildren<Text>().text = str;
                            // Shows the stake and the stake times this row's pay. A stake of 10 at
                            // a rate of 90 reads "10 : 900"; a row that did not match shows 0.
                            obj1.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].nbet[j] + " : " + Globals.listHistory[i].nbet[j] * winingBalance;
                            obj1.transform.GetComponent<Image>().color = Color.red;

                        }
                    }
                    else
                    {
                        GameObject obj1 = GameObject.Instantiate(objHistoryPopUpElement);
                        obj1.transform.SetParent(obj.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).transform, false);
                        obj1.transform.GetChild(0).GetComponentInChildren<Text>().text = str;
                        obj1.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].nbet[j] + " : " + Globals.listHistory[i].nbet[j] * winingBalance;
                        if (numberExists)
                        {
                            obj1.transform.GetComponent<Image>().color = Color.red;
                        }
                    }
                    // Reset so the next row's payout and highlight depend only on its own balls.
                    numberExists = false;
                    winingBalance = 0;
                }
                // Stops after the first entry with this transaction id.
                break;
            }
        }

        #endregion
    }
}
