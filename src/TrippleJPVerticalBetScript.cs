/*
 * Bets on, or clears, a block of ten consecutive cells in the current pane: index*10 plus
 * paneSelected through nine more. For example, pane 300 and index 4 give 340 to 349. A left click
 * outside remove mode adds the stake to all ten cells after the limit checks. Any other press
 * removes their stakes. Either path records one undo entry and refreshes the ten buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;


public class TrippleJPVerticalBetScript : MonoBehaviour, IPointerDownHandler {

    int bCount, index;
    /// <summary>
    /// Static scratch lists shared by every instance and emptied after each undo entry.
    /// </summary>
    static List<int> currentButtons = new List<int>();
    static List<int> currentBets = new List<int>();

    void Start()
    {
        // Strips leading "Buton" letters from the name, so "Button4" gives 4.
        index = int.Parse(gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && !TrippleJPMainScript.mainScript.m_removeToggle.isOn)
        {
            
            // The chip check sits inside the betting branch, so clearing works with no chip
            // selected.
            if (TrippleJPMainScript.chipSelected != 0)
            {

                int bet = CheckBetLimit();

                // Balance alone must cover ten stakes of bet.
                if (TrippleJPMainScript.Balance >= bet * 10)
                {
                    bCount = 0;
                    // A first pass counts the empty cells and aborts before any change if an
                    // occupied cell would pass the maximum.
                    for (int i = (index * 10 + TrippleJPBetButtonScript.paneSelected); i < (TrippleJPBetButtonScript.paneSelected + index * 10 + 10); i++)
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

                    // The chip sound plays before the bet-count check, so a refused click still
                    // sounds.
                    GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);

                    // Only previously empty cells add to betCount; e.g. with 3 occupied, betCount
                    // rises by 7.
                    if (Globals.betCount + bCount <= Globals.betCountLimit)
                    {
                        Globals.betCount += bCount;
                        bCount = 0;

                        for (int i = (index * 10 + TrippleJPBetButtonScript.paneSelected); i < (TrippleJPBetButtonScript.paneSelected + index * 10 + 10); i++)
                        {
                            currentButtons.Add(i);
                            currentBets.Add(bet);

                            // Every cell of the block gets the stake, including occupied ones.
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
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show("Please select a chip");
            }
        }
        else
        {
            // Reached by a right or middle press, or by a left press in remove mode.
            bCount = 0;
            for (int i = (index * 10 + TrippleJPBetButtonScript.paneSelected); i < (TrippleJPBetButtonScript.paneSelected + index * 10 + 10); i++)
            {
                if (TrippleJPMainScript.trippleBet[i] > 0)
                {
                    bCount++;
                }
            }

            if (bCount != 0)
            {
                // The count drops by the number of cells that held a stake, and the loop below
                // zeroes exactly those cells.
                Globals.betCount -= bCount;
                GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                for (int i = (index * 10 + TrippleJPBetButtonScript.paneSelected); i < (TrippleJPBetButtonScript.paneSelected + index * 10 + 10); i++)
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
        // Refreshes positions index*10 to index*10+9 of trippleBetButtons; each GUIUpdate adds
        // paneSelected itself.
        for (int i = (index * 10); i < (index * 10 + 10); i++)
        {
            TrippleJPMainScript.trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
        }
    }

    /// <summary>
    /// Any cell of the column that would stay below the minimum makes the minimum limit apply.
    /// </summary>
    int CheckBetLimit()
    {
        for (int i = (index * 10 + TrippleJPBetButtonScript.paneSelected); i < (TrippleJPBetButtonScript.paneSelected + index * 10 + 10); i++)
        {
            // For example, with min 10, chip 5 and stakes 10 and 0 in the block, the second cell
            // gives 5 < 10, so the block uses 10.
            if (TrippleJPMainScript.trippleBet[i] + TrippleJPMainScript.chipSelected < Globals.m_trippleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                return (int)Globals.m_trippleMinLimit;
            }
        }

        return TrippleJPMainScript.chipSelected;
    }
}
