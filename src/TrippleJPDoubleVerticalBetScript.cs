/*
 * Places or clears a double bet on ten consecutive cells of the shared 100-cell doubleBet array,
 * from index*10 to index*10+9, with index read from the object's name. A left click with the
 * remove toggle off and a chip selected gets a stake from CheckBetLimit and checks the balance,
 * the per-cell maximum and the bet-count limit. It then adds the stake to all ten cells. Any other
 * click clears them. Each change is one undo entry, and the click ends by redrawing all double-bet
 * buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleJPDoubleVerticalBetScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Number of cells changing between empty and filled; it is used to adjust Globals.betCount.
    /// </summary>
    private int bCount;
    /// <summary>
    /// Parallel lists of cell and signed change for the undo record, static and cleared after each
    /// use.
    /// </summary>
    private static List<int> currentButtons = new List<int>();
    private static List<int> currentBets = new List<int>();
    private int index;
    // Use this for initialization
    private void Start()
    {
        // Leading letters of Button are stripped and the rest parsed; an index of 3 covers cells
        // 30 to 39.
        index = int.Parse(gameObject.name.TrimStart('B', 'u', 't', 'o', 'n'));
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
            // The chip check sits inside the placing branch, so clearing works with no chip
            // selected.
            if (TrippleJPMainScript.chipSelected != 0)
            {
                var chip = CheckBetLimit();
                // The balance must cover ten stakes, e.g. chip 5 needs 50. If it is lower, no
                // message is shown and the click goes on to the redraw at the end.
                if (TrippleJPMainScript.Balance >= chip*10)
                {
                    bCount = 0;
                    // Only empty cells add to the bet count, and any cell that would go over the
                    // maximum ends the click before anything changes.
                    for (var i = index*10; i < index*10 + 10; i++)
                        if (TrippleJPMainScript.doubleBet[i] == 0)
                        {
                            bCount++;
                        }
                        else if (TrippleJPMainScript.doubleBet[i] + chip > Globals.m_trippleDoubleMaxLimit)
                        {
                            MessageBox.Show("Upper Limit riched At " + i);
                            return;
                        }
                    // Played before the bet-count check, so a refused click still sounds.
                    GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                    if (Globals.betCount + bCount <= Globals.betCountLimit)
                    {
                        // Only cells that were empty raise the count; the stake still goes onto
                        // all ten cells.
                        Globals.betCount += bCount;
                        bCount = 0;
                        for (var i = index * 10; i < index * 10 + 10; i++)
                        {
                            currentButtons.Add(i);
                            currentBets.Add(chip);
                            TrippleJPMainScript.doubleBet[i] += chip;
                            TrippleJPMainScript.TotalBet += chip;
                        }
                        var buttons = Enumerable.Repeat("DoubleBetButton", currentButtons.Count);
                        TrippleJPMainScript.AddToTripleUndo(buttons.ToArray(), currentButtons.ToArray(), currentBets.ToArray());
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
            // Clear path: a non-left click, or any click with the remove toggle on.
            bCount = 0;
            for (var i = index*10; i < index*10 + 10; i++)
                if (TrippleJPMainScript.doubleBet[i] > 0)
                    bCount++;

            if (bCount != 0)
            {
                // Only cells holding a bet lower the count, while the loop zeroes every cell and
                // logs empty ones with a change of 0.
                Globals.betCount -= bCount;
                GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                for (var i = index * 10; i < index * 10 + 10; i++)
                {
                    if (TrippleJPMainScript.doubleBet[i] >= 0)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(-TrippleJPMainScript.doubleBet[i]);
                        TrippleJPMainScript.TotalBet -= TrippleJPMainScript.doubleBet[i];
                        TrippleJPMainScript.doubleBet[i] = 0;
                    }
                }
                var buttons = Enumerable.Repeat("DoubleBetButton", currentButtons.Count);
                TrippleJPMainScript.AddToTripleUndo(buttons.ToArray(), currentButtons.ToArray(), currentBets.ToArray());
                currentButtons.Clear();
                currentBets.Clear();
            }
            bCount = 0;
        }
        // Runs after every path except the early returns, including the limit message and a failed
        // balance check.
        TrippleJPOnToggleClickScript.togleClick = false;
        for (var i = 0; i < TrippleJPMainScript.doubleBetButtons.Length; i++)
            TrippleJPMainScript.doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
    }

    /// <summary>
    /// Any cell of the column that would stay below the minimum makes the minimum replace the chip.
    /// </summary>
    private int CheckBetLimit()
    {
        for (var i = index*10; i < index*10 + 10; i++)
        {
            // Example: minimum 10, chip 5: an empty cell gives 0+5 < 10, so all ten cells get 10,
            // whatever they already hold.
            if (TrippleJPMainScript.doubleBet[i] + TrippleJPMainScript.chipSelected < Globals.m_trippleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
                return (int) Globals.m_trippleDoubleMinLimit;
            }
        }
        return TrippleJPMainScript.chipSelected;
    }
}
