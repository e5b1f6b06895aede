/*
 * Stakes or removes the same amount on a block of ten numbers at once,
 * DoubleMainSCript.DoubleNumber[index*10] through [index*10+9], where index comes from the
 * GameObject name (index 3 covers 30 to 39). A left tap adds when Globals.isbetplace is true and
 * subtracts when false, keeping TotalBet and Globals.doublebetCount in step with the per-number
 * stakes. Each change to the block is written as one multi-entry undo record built in the two
 * static scratch lists, which are cleared after each use. Paths that do not return early finish by
 * redrawing every DoubleBetbutton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class DoubleJPVerticalBetbutton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Counter used by both branches and reset to zero after each tap.
    /// </summary>
    private int bCount;
    private int index;
    /// <summary>
    /// These lists are shared by all instances as scratch buffers; ToArray copies them into the
    /// undo record before Clear, so no entries carry over between taps.
    /// </summary>
    private static List<int> DoublecurrentButtons = new List<int>();
    private static List<int> DoublecurrentBets = new List<int>();

    private void Start()
    {
        // The name must parse to an integer, and index*10+9 must lie inside DoubleNumber.
        index = int.Parse(gameObject.name);
    }

    private int CheckBetLimit()
    {
        // Every number of the column is checked; the chip is returned only when none is below the minimum.
        for (int i = index * 10; i < (index * 10) + 10; i++)
        {
            // Example: with min 10 and chip 5, if any of the ten numbers is empty then 0+5 < 10,
            // so all ten get 10.
            if (DoubleMainSCript.DoubleNumber[i] + DoubleMainSCript.chipSelected < Globals.m_doubleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_doubleDoubleMinLimit);
                return (int)Globals.m_doubleDoubleMinLimit;
            }
        }
        return DoubleMainSCript.chipSelected;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace == true)
        {
            if (DoubleMainSCript.chipSelected == 0)
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show("Please select a chip");
                return;
            }
            int bet = CheckBetLimit();
            Debug.Log("1");
            // Balance must cover ten stakes of bet, one for each number, and is only compared
            // here.
            if (DoubleMainSCript.Balance >= bet * 10)
            {
                bCount = 0;
                // This first pass validates and counts without changing anything. Each empty
                // number will take a new doublebetCount slot, and a staked number pushed past the
                // maximum aborts the whole tap with no redraw.
                for (int i = index * 10; i < (index * 10) + 10; i++)
                {
                    if (DoubleMainSCript.DoubleNumber[i] == 0)
                    {
                        bCount += 1;
                    }
                    else if (DoubleMainSCript.DoubleNumber[i] + bet > Globals.m_doubleDoubleMaxLimit)
                    {
                        MessageBox.Show("Upper Limit riched At " + i);
                        return;
                    }
                }
                // The ten numbers are staked only if their new slots fit the limit; otherwise none
                // are, so the block is never left partly staked.
                if (Globals.doublebetCount + bCount <= Globals.doublebetCountLimit)
                {
                    Globals.doublebetCount += bCount;
                    bCount = 0;
                    for (int i = index * 10; i < (index * 10) + 10; i++)
                    {
                        DoublecurrentButtons.Add(i);
                        DoublecurrentBets.Add(bet);
                        DoubleMainSCript.DoubleNumber[i] += bet;
                        DoubleMainSCript.TotalBet += bet;
                    }
                    DoubleChanceSound.objDoubleChanceSound.BetClick();
                    // All ten entries are tagged "DoubleIn" and go in one call, so a single undo
                    // step covers the whole block.
                    IEnumerable<string> repeated = Enumerable.Repeat("DoubleIn", DoublecurrentButtons.Count);
                    DoubleMainSCript.AddToDoubleUndo(repeated.ToArray<string>(), DoublecurrentButtons.ToArray(), DoublecurrentBets.ToArray());
                    DoublecurrentButtons.Clear();
                    DoublecurrentBets.Clear();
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
                MessageBox.Show(Globals.Server_Error = "Low Points");
            }
        }
        //Minus
        else if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace == false)
        {
            // The removal amount comes from the same minimum check, so removing can show the
            // lower-limit message and take the minimum instead of the chip.
            int bet = CheckBetLimit();
            bCount = 0;
            for (int i = index * 10; i < (index * 10) + 10; i++)
            {
                // Counts the staked numbers in the column; only those the loop below empties free a
                // slot of the distinct-bet count.
                if (DoubleMainSCript.DoubleNumber[i] > 0)
                    bCount += 1;
            }

            if (bCount != 0)
            {
                // This must run before the loop changes the stakes: numbers holding at most bet
                // are emptied below and give back their slot. Example: with bet 10, stakes 25, 4
                // and 0 become 15, 0 and 0, and the count drops by one.
                Globals.doublebetCount -= Enumerable.Range(index * 10, 10).Count(n => DoubleMainSCript.DoubleNumber[n] > 0 && DoubleMainSCript.DoubleNumber[n] <= bet);
                for (int i = (index * 10); i < (index * 10) + 10; i++)
                {
                    {
                        // Stakes of at least bet lose bet, and smaller ones are emptied. A number
                        // already at zero takes the second branch and adds a zero entry, so the
                        // undo record lists all ten numbers.
                        if (DoubleMainSCript.DoubleNumber[i] - bet >= 0)
                        {
                            DoublecurrentButtons.Add(i);
                            DoublecurrentBets.Add(-bet);
                            DoubleMainSCript.TotalBet -= bet;
                            DoubleMainSCript.DoubleNumber[i] -= bet;
                        }

                        else if (DoubleMainSCript.DoubleNumber[i] >= 0)
                        {
                            DoublecurrentButtons.Add(i);
                            DoublecurrentBets.Add(-DoubleMainSCript.DoubleNumber[i]);
                            DoubleMainSCript.TotalBet -= DoubleMainSCript.DoubleNumber[i];
                            DoubleMainSCript.DoubleNumber[i] -= DoubleMainSCript.DoubleNumber[i];
                        }
                    }
                }
                IEnumerable<string> repeated = Enumerable.Repeat("DoubleIn", DoublecurrentButtons.Count);
                DoubleMainSCript.AddToDoubleUndo(repeated.ToArray<string>(), DoublecurrentButtons.ToArray(), DoublecurrentBets.ToArray());
                DoublecurrentButtons.Clear();
                DoublecurrentBets.Clear();
            }
            bCount = 0;
        }

        // Each element of DoubleBetbutton must carry a DoubleJPBetbuttonScript. The redraw also
        // runs for non-left clicks and after a refused bet limit.
        for (int i = 0; i < DoubleMainSCript.DoubleBetbutton.Length; i++)
        {
            DoubleMainSCript.DoubleBetbutton[i].GetComponent<DoubleJPBetbuttonScript>().GUIUpdate();
        }
    }
}
