/*
 * A row button that stakes or clears the same amount on ten double numbers at once: index, index +
 * 10, and so on up to index + 90, where index comes from the object's name. Adding first checks
 * the balance, the per-number maximum and the doublebetCount limit for the whole row before
 * changing any stake; removing takes up to one amount from each number. Both paths collect their
 * changes in two static lists, push them to DoubleMainSCript as one undo call and clear the lists.
 * Every double bet button is then refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Kimaya;
using UnityEngine.EventSystems;
using System.Linq;

public class DoubleJPHorizontalBetbutton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Scratch counter, reset around each use.
    /// </summary>
    int bCount;
      /// <summary>
      /// Shared by every row button, and filled and cleared within one click. The two lists run in
      /// parallel: number index and signed amount.
      /// </summary>
      static List<int> DoublecurrentButtons = new List<int>();
        static List<int> DoublecurrentBets = new List<int>();

    int index;

    void Start()
    {
        // With a name from 0 to 9, the row covers ten slots, ending at index + 90.
        index = Int32.Parse(this.gameObject.name);
    
    }
    private int CheckBetLimit()
    {
        // Every number of the row is checked; the chip is returned only when none is below the minimum.
        for (int i = index; i < 100; i += 10)
        {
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
        if (eventData.button == PointerEventData.InputButton.Left && Globals.isbetplace)
        {
            if (DoubleMainSCript.chipSelected != 0)
            {
                int tempcunit = CheckBetLimit();
                Debug.Log("1");
                // Ten numbers each get tempcunit, so the balance must cover ten times that amount;
                // a chip of 5 needs 50.
                if (DoubleMainSCript.Balance >= (tempcunit * 10))
                {
                    // Counts the numbers that would become new stakes. An already-staked number
                    // that would pass the maximum ends the click with nothing changed.
                    bCount = 0;
                    for (int i = index; i < 100; i += 10)
                    {

                        if (DoubleMainSCript.DoubleNumber[i] == 0)
                        {
                            bCount++;
                        }
                        else if (DoubleMainSCript.DoubleNumber[i] + tempcunit > (Globals.m_doubleDoubleMaxLimit))
                        {
                            MessageBox.Show("Upper Limit riched At " + i);
                            return;
                        }
                    }
                    // The new stakes are admitted all together or not at all.
                    if (Globals.doublebetCount + bCount <= Globals.doublebetCountLimit)
                    {
                        Globals.doublebetCount += bCount;
                        bCount = 0;
                        for (int i = index; i < 100; i = i + 10)
                        {
                            DoublecurrentButtons.Add(i);
                            DoublecurrentBets.Add(tempcunit);
                            DoubleMainSCript.DoubleNumber[i] += tempcunit;
                            DoubleMainSCript.TotalBet += tempcunit;
                        }
                        DoubleChanceSound.objDoubleChanceSound.BetClick();
                        // Every undo entry is tagged "DoubleIn", one per number.
                        var op = Enumerable.Repeat("DoubleIn", DoublecurrentButtons.Count);
                        DoubleMainSCript.AddToDoubleUndo(op.ToArray(), DoublecurrentButtons.ToArray(), DoublecurrentBets.ToArray());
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
            else
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show("Please select a chip");
            }
        }

        else if (eventData.button == PointerEventData.InputButton.Left && !Globals.isbetplace)
        {
            // Remove mode uses the amount CheckBetLimit returns, so the lower-limit message can
            // show here too.
            int tempcunit = CheckBetLimit();

            // Here bCount only tells whether any number in the row holds a stake; an empty row
            // changes nothing.
            bCount = 0;
            for (int j = index; j < 100; j += 10)
            {
               
                if (DoubleMainSCript.DoubleNumber[j] > 0)
                {
                    bCount++;
                    }
            }
            if (bCount != 0)
            {
                // Only numbers whose whole stake is taken off are counted as removed.
                Globals.doublebetCount -= Enumerable.Range(0, 10).Count(k => DoubleMainSCript.DoubleNumber[index + k * 10] > 0 && DoubleMainSCript.DoubleNumber[index + k * 10] <= tempcunit);
                DoubleChanceSound.objDoubleChanceSound.BetClick();
                for (int j = index; j < 100; j += 10)
                {

                    // A stake of at least tempcunit loses tempcunit, and a smaller one is cleared.
                    // With tempcunit 5, stakes 8 and 3 end at 3 and 0, with undo amounts -5 and
                    // -3; empty numbers add a 0 entry.
                    if ((DoubleMainSCript.DoubleNumber[j] - tempcunit) >= 0)
                    {
                        DoublecurrentButtons.Add(j);
                        DoublecurrentBets.Add(-tempcunit);
                        DoubleMainSCript.TotalBet -= tempcunit;
                        DoubleMainSCript.DoubleNumber[j] -= tempcunit;
                    }
                    else if (DoubleMainSCript.DoubleNumber[j] >= 0)
                    {
                        DoublecurrentButtons.Add(j);
                        DoublecurrentBets.Add(-(DoubleMainSCript.DoubleNumber[j]));
                        DoubleMainSCript.TotalBet -= DoubleMainSCript.DoubleNumber[j];
                        DoubleMainSCript.DoubleNumber[j] -= DoubleMainSCript.DoubleNumber[j];
                    }
                }
                var op = Enumerable.Repeat("DoubleIn", DoublecurrentButtons.Count);
                DoubleMainSCript.AddToDoubleUndo(op.ToArray(), DoublecurrentButtons.ToArray(), DoublecurrentBets.ToArray());
                DoublecurrentButtons.Clear();
                DoublecurrentBets.Clear();
            }
            bCount = 0;
        }
        // Refreshes every double button through DoubleMainSCript.DoubleBetbutton, not only the ten
        // that changed.
        for (int l = 0; l < DoubleMainSCript.DoubleBetbutton.Length; l++)
        {
            DoubleMainSCript.DoubleBetbutton[l].GetComponent<DoubleJPBetbuttonScript>().GUIUpdate();
        }
    }
}
