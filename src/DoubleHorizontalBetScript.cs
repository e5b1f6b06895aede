/*
 * Adds or removes a stake on ten double-bet cells: index, index+10, up to index+90, where index
 * comes from the button's name. A left press outside remove mode adds one amount to each of the
 * ten cells, after checking balance, the per-cell maximum and the bet-slot limit. Any other press,
 * or remove mode, clears those cells. Either way one undo record covers the ten cells, and every
 * grid cell is redrawn afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleHorizontalBetScript : MonoBehaviour, IPointerDownHandler
{

    #region PRIVATE_FUNCTION
    /// <summary>
    /// Count of cells changing between empty and staked, used to adjust Globals.betCount.
    /// </summary>
    int bCount;
    int index;

    /// <summary>
    /// Scratch lists for one undo record, shared by all instances and cleared after each push.
    /// </summary>
    static List<int> currentButtons = new List<int>();
    static List<int> currentBets = new List<int>();
    #endregion


    #region UNITYSCRIPT_FUNCTION
    void Start()
    {
        // TrimStart drops leading characters from the set B, u, t, o, n, so Button3 gives 3.
        // int.Parse throws if anything non-numeric remains.
        index = int.Parse(gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if (!Globals.boolInteractable||AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        // This check runs for every button, so a right press with no chip selected stops here
        // instead of clearing.
        if (TripleMainScript.chipSelected == 0)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Left && !TripleMainScript.mainScript.m_removeToggle.isOn)
        {
            #region NON_MOBILE
            int newBet = CheckBetLimit();
            // All ten cells must be affordable up front. Example: newBet 10 needs 100 free.
            if ((TripleMainScript.Balance - Globals.TotalBet) >= newBet * 10)
            {
                bCount = 0;
               
                // Counts empty cells that will become new bets. Any filled cell over the max
                // after adding the chip aborts before anything changes.
                for (int i = index; i < 100; i += 10)
                {
                    if (TripleMainScript.doubleBet[i] == 0)
                    {
                        bCount++;
                    }
                    else
                    {
                        if((TripleMainScript.doubleBet[i] + newBet) > Globals.m_trippleDoubleMaxLimit)
                        {
                            MessageBox.Show("Upper Limit riched At " + i);
                            return;
                        }
                    }
                }
                // The sound plays once the maximum check passes, even if the slot check below then
                // fails.
                GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);

                // Only newly staked cells use bet slots. Cells already staked just grow.
                if ((Globals.betCount + bCount) <= Globals.betCountLimit)
                {
                    Globals.betCount += bCount;
                    bCount = 0;
                    for (int i = index; i < 100; i += 10)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(newBet);
                        TripleMainScript.doubleBet[i] += newBet;
                        TripleMainScript.TotalBet += newBet;
                    }

                    TripleMainScript.AddToTripleUndo(
                        Enumerable.Repeat("DoubleBetButton", currentButtons.Count).ToArray(),
                        currentButtons.ToArray(),
                        currentBets.ToArray());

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
            else
            {
                Globals.Server_Error = "No enough balance";
                MessageBox.Show("No enough balance");
            }
            #endregion
        }
        else
        {
            // Removal path: counts staked cells so betCount drops by exactly that many.
            bCount = 0;

            for (int i = index; i < 100; i += 10)
            {
                if (TripleMainScript.doubleBet[i] > 0)
                {
                    bCount++;
                }
            }
            if (bCount != 0)
            {
                Globals.betCount -= bCount;
                GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);
               
                // The >= 0 test accepts every non-negative cell, so empty cells also enter the
                // undo record with a zero amount.
                for (int i = index; i < 100; i += 10)
                {
                    if (TripleMainScript.doubleBet[i] >= 0)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(-TripleMainScript.doubleBet[i]);
                        TripleMainScript.TotalBet -= TripleMainScript.doubleBet[i];
                        TripleMainScript.doubleBet[i] = 0;
                    }
                }

                TripleMainScript.AddToTripleUndo(
                    Enumerable.Repeat("DoubleBetButton", currentButtons.Count).ToArray(),
                    currentButtons.ToArray(),
                    currentBets.ToArray());

                currentButtons.Clear();
                currentBets.Clear();
            }
            bCount = 0;
        }
        // Reset before the redraw so the mobile PLAY total is recomputed.
        OnToggleClickScript.togleClick = false;

        for (int i = 0; i < TripleMainScript.doubleBetButtons.Length; i++)
        {
            TripleMainScript.doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
        }
    }

    #endregion


    #region FUNCTIONALITY_FUNCTIONS
    /// <summary>
    /// Returns the minimum if any cell of the column would stay below it after the chip; otherwise
    /// returns the chip.
    /// </summary>
    int CheckBetLimit()
    {
        // Example: minimum 10, chip 5, one cell empty and the rest at 20. The empty cell gives 5 <
        // 10, so all ten cells get 10.
        for (int i = index; i < 100; i += 10)
        {
            if ((TripleMainScript.doubleBet[i] + TripleMainScript.chipSelected) < Globals.m_trippleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
                return (int)Globals.m_trippleDoubleMinLimit;
            }
        }
        return TripleMainScript.chipSelected;
    }
    #endregion
}
