/*
 * This is a clickable row in the bet history. Hovering scales its first child to 1.5 and back to
 * 1. OpenHistoryDetails instantiates a popup under CanvasMain and fills the header with a label
 * (win or bet wording, depending on Globals.m_gameIndex), TransactionID, and the amount text
 * copied from this row's first child. It then scans Globals.listHistory for entries with this
 * transaction id and adds one element per bet: up to six numbers are listed joined by "-", and
 * larger groups are named through RouletteManager.roulette_index. A bet that contains the draw
 * result is coloured red and shows stake times its payout rate. In win mode, bets without the
 * result are removed, so only winning bets remain.
 */
using UnityEngine;
using UnityEngine.UI;
using Kimaya;
using System;
using UnityEngine.EventSystems;

public class HistoryDetailScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public int TransactionID;
    public bool boolWinTrans=false;

    public GameObject objHistoryPopUp;
    public GameObject objHistoryPopUpElement;
    /// <summary>
    /// This is a per-element hit flag shared by both branches; it is reset at the start and after
    /// each hit so that the next bet starts clear.
    /// </summary>
    bool numberExists = false;

    /// <summary>
    /// Transform.GetChild throws UnityException when there is no child, so the catch makes hovering
    /// a childless row do nothing.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        try
        {
            transform.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }catch(UnityException)
        {

        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        try
        {
            transform.gameObject.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
        }
        catch (UnityException)
        {

        }
    }

    public void OpenHistoryDetails()
    {
        numberExists = false;
        GameObject tempPopup = Instantiate(objHistoryPopUp);
        float tempPrice =0;
        if (Globals.isMobile == true && Globals.isAmericanRoullete == false)
        {
            tempPopup.transform.SetParent(GameObject.Find("CanvasMain").transform, false);
        }
        else
        {
            tempPopup.transform.SetParent(GameObject.Find("CanvasMain").transform, false);
        }

        // The header panel is child 0 → child 3, whose children 0, 1 and 2 hold the label, the id
        // and the amount.
        if (boolWinTrans == true)
        {
            // For game index 1 or 3, the label uses "POINTS" wording; any other index uses
            // "TOTAL".
            if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3)
            {
                tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "WIN POINTS";
            }
            else
            {
                tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "TOTAL WIN";
            }
            tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
            tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(2).GetComponent<Text>().text = this.transform.GetChild(0).GetComponent<Text>().text;
        }
        else
        {
            if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3)
            {
                tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "BET POINTS";
            }
            else
            {
                tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "TOTAL BET";
            }
            tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
            tempPopup.transform.GetChild(0).transform.GetChild(3).GetChild(2).GetComponent<Text>().text = this.transform.GetChild(0).GetComponent<Text>().text;
        }


        // Every matching entry adds elements, so two entries with the same id both appear. A
        // trans_id that Convert.ToInt32 cannot parse throws, and the catch below skips that entry.
        for (int k = 0; k < Globals.listHistory.Count; k++)
        {
            try
            {
                if (Convert.ToInt32(Globals.listHistory[k].trans_id) == TransactionID)
                {
                    // For bet i, tupple[i] is how many numbers it covers, nballs[i, j] lists them,
                    // and nbet[i] is the stake.
                    for (int i = 0; i < Globals.listHistory[k].nooftupple; i++)
                    {
                        GameObject tempPopUpElement = Instantiate(objHistoryPopUpElement);
                        // Passing false to SetParent keeps the prefab's local layout instead of
                        // its world position.
                        tempPopUpElement.transform.SetParent(tempPopup.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).transform, false);

                        // Bets of up to six numbers are shown by listing the numbers; larger
                        // groups are shown by a name.
                        if (Globals.listHistory[k].tupple[i] <= 6)
                        {
                            string tempConsecutive = string.Empty;
                            // The row is read until -1 or its end, so -1 marks the last filled
                            // slot. For example, a row of 5, 8, -1 gives "5-8".
                            for (int j = 0; j < Globals.listHistory[k].nballs.GetLength(1); j++)
                            {
                                if (Globals.listHistory[k].nballs[i, j] == Convert.ToInt32(Globals.listHistory[k].result) && !numberExists)
                                {
                                    numberExists = true;
                                }

                                if (Globals.listHistory[k].nballs[i, j] != -1)
                                {
                                    // The value 37 is displayed as "00", so a row of 0, 37 reads
                                    // "0-00".
                                    tempConsecutive += Globals.listHistory[k].nballs[i, j].ToString() == "37" ? "00" : Globals.listHistory[k].nballs[i, j].ToString();
                                    if (j < Globals.listHistory[k].nballs.GetLength(1) - 1)
                                    {
                                        if (Globals.listHistory[k].nballs[i, j + 1] != -1)
                                        {
                                            tempConsecutive += "-";
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                    break;
                            }
                            // On a hit, the rate is chosen by tuple size; in this branch, sizes 1
                            // to 6 each have a case.
                            if (numberExists)
                            {
                                numberExists = false;
                                tempPopUpElement.transform.GetComponent<Image>().color = Color.red;
                                switch (Globals.listHistory[k].tupple[i])
                                {
                                    case 1:
                                        tempPrice = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        tempPrice = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        tempPrice = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        tempPrice = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        tempPrice = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        tempPrice = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        tempPrice = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        tempPrice = Globals.ROctoDecuplePay;
                                        break;

                                }
                            }
                            else
                            {
                                // On a miss, the payout is 0. In win mode the element is destroyed
                                // and the reference cleared, so the text step below is skipped.
                                tempPrice = 0;
                                if (boolWinTrans)
                                {
                                    Destroy(tempPopUpElement);
                                    tempPopUpElement = null;
                                }
                            }
                            // Unity's bool conversion is false for a null reference, which is the
                            // case after the win-mode removal above.
                            if (tempPopUpElement)
                            {
                                tempPopUpElement.transform.GetChild(0).GetComponentInChildren<Text>().text = tempConsecutive;
                                // The text reads "stake : stake × rate"; a stake of 10 at a rate
                                // of 2 shows "10 : 20".
                                tempPopUpElement.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[k].nbet[i] + " : " + Globals.listHistory[k].nbet[i] * tempPrice;
                            }
                        }
                        else
                        {
                            string name = string.Empty;
                            // This holds up to 18 numbers. A larger tuple makes arr[j] throw, and
                            // the catch ends that entry after logging.
                            int[] arr = new int[18];
                            for (int j = 0; j < Globals.listHistory[k].tupple[i]; j++)
                            {
                                arr[j] = Globals.listHistory[k].nballs[i, j];
                            }

                            // Indices 152 to 164 get a display name; any other index leaves the
                            // name empty.
                            switch (RouletteManager.roulette_index(Globals.listHistory[k].tupple[i], arr))
                            {
                                case 152:
                                    name = "1ST 12";
                                    break;
                                case 153:
                                    name = "2ND 12";
                                    break;
                                case 154:
                                    name = "3RD 12";
                                    break;
                                case 155:
                                    name = "3RD ROW";
                                    break;
                                case 156:
                                    name = "2ND ROW";
                                    break;
                                case 157:
                                    name = "1ST ROW";
                                    break;
                                case 158:
                                    name = "SNAKE";
                                    break;
                                case 159:
                                    name = "1 TO 18";
                                    break;
                                case 160:
                                    name = "19 TO 36";
                                    break;
                                case 161:
                                    name = "RED";
                                    break;
                                case 162:
                                    name = "BLACK";
                                    break;
                                case 163:
                                    name = "ODD";
                                    break;
                                case 164:
                                    name = "EVEN";
                                    break;
                            }

                            // Unlike the short-bet loop, this scans the whole row without stopping
                            // at -1.
                            for (int j = 0; j < Globals.listHistory[k].nballs.GetLength(1); j++)
                            {
                                if (Globals.listHistory[k].nballs[i, j] == Convert.ToInt32(Globals.listHistory[k].result) && !numberExists)
                                {
                                    numberExists = true;
                                }
                            }
                            if (numberExists)
                            {
                                numberExists = false;
                                tempPopUpElement.transform.GetComponent<Image>().color = Color.red;
                                // A group size other than the listed cases leaves tempPrice at
                                // whatever it last held in this call.
                                switch (Globals.listHistory[k].tupple[i])
                                {
                                    case 1:
                                        tempPrice = Globals.RSinglePay;
                                        break;
                                    case 2:
                                        tempPrice = Globals.RDoublePay;
                                        break;
                                    case 3:
                                        tempPrice = Globals.RTriplePay;
                                        break;
                                    case 4:
                                        tempPrice = Globals.RQuadruplePay;
                                        break;
                                    case 5:
                                        tempPrice = Globals.RQuintuple;
                                        break;
                                    case 6:
                                        tempPrice = Globals.RHextuplePay;
                                        break;
                                    case 12:
                                        tempPrice = Globals.RDuoDecuplePay;
                                        break;
                                    case 18:
                                        tempPrice = Globals.ROctoDecuplePay;
                                        break;
                                }
                            }
                            else
                            {
                                tempPrice = 0;
                                if(boolWinTrans)
                                {
                                    Destroy(tempPopUpElement);
                                    tempPopUpElement = null;
                                }
                            }
                            // This is the same display step as the short-bet branch, but it shows
                            // the group name instead of the number list.
                            if (tempPopUpElement != null)
                            {
                                tempPopUpElement.transform.GetChild(0).GetComponentInChildren<Text>().text = name;
                                tempPopUpElement.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[k].nbet[i] + " : " + Globals.listHistory[k].nbet[i] * tempPrice;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                print("History Details");
                print(ex);
                // The label says "i", but the value printed is the entry index k, followed by that
                // entry's trans_id.
                print(" i = " + k + " " + Globals.listHistory[k].trans_id);
            }
        }
    }
}
