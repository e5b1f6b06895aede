/*
 * Bets on, or clears, the ten cells of the current pane that share one units digit. They start at
 * paneSelected plus index and step by 10; e.g. pane 200 and index 3 give 203, 213, …, 293. A left
 * click outside remove mode adds the stake to all ten cells. Any other press clears them. Both
 * paths record one undo entry and update betCount and TotalBet.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class TrippleJPHorizontalBetScript : MonoBehaviour, IPointerDownHandler
{
    int bCount, index;
    /// <summary>
    /// Static scratch lists shared by every instance and emptied after each undo entry is built.
    /// </summary>
    static List<int> currentButtons = new List<int>();
    static List<int> currentBets = new List<int>();

    void Start()
    {
        // Strips leading "Buton" letters from the name, so "Button3" gives 3.
        index = int.Parse(gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        if (TrippleJPMainScript.chipSelected == 0 && (eventData.button == PointerEventData.InputButton.Left))
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && !TrippleJPMainScript.mainScript.m_removeToggle.isOn)
        {
            int bet = CheckBetLimit();

            // Balance alone must cover ten stakes; stakes already placed are not subtracted.
            if (TrippleJPMainScript.Balance >= bet * 10)
            {
                bCount = 0;
                // A first pass counts the empty cells and aborts before any change if an occupied
                // cell would pass the maximum.
                for (int i = (TrippleJPBetButtonScript.paneSelected + index); i < (TrippleJPBetButtonScript.paneSelected + 100); i += 10)
                {
                    if (TrippleJPMainScript.trippleBet[i] == 0)
                    {
                        bCount++;
                    }
                    else if (TrippleJPMainScript.trippleBet[i] + bet > Globals.m_trippleMaxLimit)
                    {
                        MessageBox.Show("Upper Limit riched At " + i);
                        return;
                    }
                }

                GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);

                // Only previously empty cells add to betCount.
                if (Globals.betCount + bCount <= Globals.betCountLimit)
                {
                    Globals.betCount += bCount;
                    bCount = 0;

                    for (int i = (TrippleJPBetButtonScript.paneSelected + index); i < (TrippleJPBetButtonScript.paneSelected + 100); i += 10)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(bet);

                        // All ten cells receive the stake, including ones that already hold one.
                        TrippleJPMainScript.trippleBet[i] += bet;
                        TrippleJPMainScript.TotalBet += bet;
                    }

                    TrippleJPMainScript.AddToTripleUndo(Enumerable.Repeat("TrippleBetButton", currentButtons.Count).ToArray(),
                        currentButtons.ToArray(), currentBets.ToArray());
                    currentButtons.Clear();
                    currentBets.Clear();
                }
                else
                {
                    bCount = 0;
                    Globals.Server_Error = "Bet Limit reached";
                    MessageBox.Show("Bet Limit reached");
                }
            }
        }
        else
        {
            // Reached by a right or middle press, or by a left press in remove mode; no chip is
            // needed to clear.
            bCount = 0;
            for (int i = (TrippleJPBetButtonScript.paneSelected + index); i < (TrippleJPBetButtonScript.paneSelected + 100); i += 10)
            {
                if (TrippleJPMainScript.trippleBet[i] > 0)
                {
                    bCount++;
                }
            }

            if (bCount > 0)
            {
                // The count drops by the number of cells that held a stake, and the second loop
                // zeroes exactly those cells.
                Globals.betCount -= bCount;
                GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                for (int i = (TrippleJPBetButtonScript.paneSelected + index); i < (TrippleJPBetButtonScript.paneSelected + 100); i += 10)
                {
                    if (TrippleJPMainScript.trippleBet[i] > 0)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(-TrippleJPMainScript.trippleBet[i]);

                        TrippleJPMainScript.TotalBet -= TrippleJPMainScript.trippleBet[i];
                        TrippleJPMainScript.trippleBet[i] = 0;
                    }
                }

                TrippleJPMainScript.AddToTripleUndo(Enumerable.Repeat("TrippleBetButton", currentButtons.Count).ToArray(),
                    currentButtons.ToArray(), currentBets.ToArray());
                currentButtons.Clear();
                currentBets.Clear();
            }
            bCount = 0;
        }

        TrippleJPOnToggleClickScript.togleClick = false;
        // Refreshes positions index, index+10, …, index+90 of trippleBetButtons; each GUIUpdate
        // adds paneSelected itself.
        for (int i = index; i < (index + 100); i += 10)
        {
            TrippleJPMainScript.trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
        }
    }

    /// <summary>
    /// Any row cell that would stay below the minimum makes the minimum apply to the whole row.
    /// </summary>
    int CheckBetLimit()
    {
        for (int i = (TrippleJPBetButtonScript.paneSelected + index); i < (TrippleJPBetButtonScript.paneSelected + 100); i += 10)
        {
            // For example, with min 10, chip 5 and cell stakes 0 and 20, the first cell gives 5 <
            // 10, so the whole row uses 10.
            if (TrippleJPMainScript.trippleBet[i] + TrippleJPMainScript.chipSelected < Globals.m_trippleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                return (int)Globals.m_trippleMinLimit;
            }
        }
        return TrippleJPMainScript.chipSelected;
    }
}
