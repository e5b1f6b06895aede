/*
 * Adds or removes a stake on the ten double-bet cells sharing a tens digit, index*10 through
 * index*10+9, with index taken from the button's name. A left press outside remove mode adds one
 * amount to each cell, after checking balance, the per-cell maximum and bet slots. Any other
 * press, or remove mode, clears the ten cells. Each change is pushed as one undo record, and all
 * grid cells are redrawn at the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleVerticalBetScript : MonoBehaviour, IPointerDownHandler
{

    #region PRIVATE_VARIABLES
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
        // Leading characters from the set B, u, t, o, n are dropped. Example: Button3 gives index
        // 3, so the cells are 30–39.
        index = int.Parse(gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable||AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        // The missing-chip check sits inside the add path, so a right press clears even with no
        // chip selected.
        if (eventData.button == PointerEventData.InputButton.Left && !TripleMainScript.mainScript.m_removeToggle.isOn)
        {
            if (TripleMainScript.chipSelected != 0)
            {
                #region NON_MOBILE    
                int newBet = CheckBetLimit();
                // All ten cells must be affordable at once. If not, nothing happens and no message
                // is shown.
                if ((TripleMainScript.Balance - Globals.TotalBet) >= newBet * 10)
                {
                    bCount = 0;

                    // Empty cells add to the count of new bets. A filled cell that would go over the
                    // max stops the whole row before any change.
                    for (int i = index * 10; i < ((index * 10) + 10); i++)
                    {
                        if (TripleMainScript.doubleBet[i] == 0)
                        {
                            bCount++;
                        }
                        else
                        {
                            if ((TripleMainScript.doubleBet[i] + newBet) > Globals.m_trippleDoubleMaxLimit)
                            {
                                MessageBox.Show("Upper Limit riched At " + i);
                                return;
                            }
                        }
                    }
                    // The sound plays before the slot check, so it also plays when that check
                    // fails.
                    GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);

                    // Only cells that were empty take new bet slots.
                    if ((Globals.betCount + bCount) <= Globals.betCountLimit)
                    {
                        Globals.betCount += bCount;
                        bCount = 0;
                        for (int i = index * 10; i < ((index * 10) + 10); i++)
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
                #endregion
            }
            else
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show("Please select a chip");
            }
        }
        else
        {
            // Removal path: counts staked cells so betCount drops by exactly that many.
            bCount = 0;

            for (int i = index * 10; i < ((index * 10) + 10); i++)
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

                for (int i = index * 10; i < ((index * 10) + 10); i++)
                {
                    // Every non-negative cell is recorded, so empty cells add zero entries to the
                    // undo record.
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
    /// Any cell of the row that would stay below the minimum makes the minimum replace the chip.
    /// </summary>
    int CheckBetLimit()
    {
        // Example: index 3, minimum 10, chip 5, cell 35 empty. 0 + 5 < 10, so cells 30–39 all get
        // 10.
        for (int i = (index * 10); i < ((index * 10) + 10); i++)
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
