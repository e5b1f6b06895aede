/*
 * Places a lucky-pick double bet: one left click, with the remove toggle off, wipes every existing
 * double bet and puts the stake on a number of cells of the shared 100-cell doubleBet array drawn
 * by KRandom. The number of cells is parsed from the object's name. OnPointerDown runs the guards
 * and gets the stake from CheckBetLimit. It then checks balance and the bet-count limit, adjusts
 * TotalBet and Globals.betCount, and logs the removals and placements as one undo entry.
 */
using System.Collections.Generic;
using System.Linq;
using Kimaya.Math;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleJPDoubleBetLuckyPickScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Count of non-zero double-bet cells from the latest scan; it is set back to zero before each
    /// reuse.
    /// </summary>
    private int bCount;
    /// <summary>
    /// prevButtons and prevBets are parallel: entry k of one is a cell and entry k of the other its
    /// signed change for the undo record. They are static, so every lucky-pick button shares them,
    /// and they are cleared after each successful pick.
    /// </summary>
    private static List<int> prevButtons = new List<int>();
    private static List<int> prevBets = new List<int>();
    private static List<int> currentBets = new List<int>();

    private int currentButton;

    private static List<int> randomBets;

    private static int currentDoubleBet;

    public AudioClip m_clip;

    // Use this for initialization
    private void Start()
    {
        // The name must parse as an integer; a button named 5 picks five cells.
        currentButton = int.Parse(gameObject.name);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }


        if (TrippleJPMainScript.chipSelected == 0)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && !TrippleJPMainScript.mainScript.m_removeToggle.isOn)
        {
            // Stake for each picked cell, raised to the minimum limit when the chip is below it.
            var chip = CheckBetLimit();
            currentDoubleBet = 0;
            bCount = 0;
            for (var i = 0; i < 100; i++)
                if (TrippleJPMainScript.doubleBet[i] != 0)
                {
                    currentDoubleBet += TrippleJPMainScript.doubleBet[i];
                    bCount++;
                }
            // Balance is checked as if the existing double bets were already refunded, e.g.
            // balance 500, total 200 all double, chip 10 and 20 picks needs 200 <= 500.
            if (TrippleJPMainScript.Balance - Globals.TotalBet + currentDoubleBet >= chip*currentButton)
            {
                // The old double bets count as already removed, e.g. betCount 30 with 8 double
                // bets and 10 picks gives 32, which must not exceed the limit.
                if (Globals.betCount - bCount + currentButton <= Globals.betCountLimit)
                {
                    bCount = 0;
                    // The whole old double stake leaves TotalBet at once; each cleared cell is
                    // then logged as a negative entry so undo can restore it.
                    TrippleJPMainScript.TotalBet -= currentDoubleBet;
                    for (var i = 0; i < 100; i++)
                        if (TrippleJPMainScript.doubleBet[i] != 0)
                        {
                            prevButtons.Add(i);
                            prevBets.Add(-TrippleJPMainScript.doubleBet[i]);
                            Globals.betCount--;
                            TrippleJPMainScript.doubleBet[i] = 0;
                        }
                  
                    GetComponent<AudioSource>().PlayOneShot(m_clip);
                    // Each drawn cell is assigned the chip rather than added to, since every
                    // double bet was just zeroed.
                    randomBets = KRandom.GenerateRandom(currentButton, 0, 100);
                    for (var i = 0; i < currentButton; i++)
                    {
                        Globals.betCount++;
                        TrippleJPMainScript.doubleBet[randomBets[i]] = chip;
                        TrippleJPMainScript.TotalBet += chip;
                        prevBets.Add(chip);
                    }
                    // Appending the drawn cells after the removed ones keeps prevButtons aligned
                    // with prevBets, which got the negatives first and the chips after.
                    prevButtons.AddRange(randomBets);
                    var buttons = Enumerable.Repeat("DoubleBetButton", prevButtons.Count);
                    TrippleJPMainScript.AddToTripleUndo(buttons.ToArray(), prevButtons.ToArray(), prevBets.ToArray());
                    randomBets.Clear();
                    prevButtons.Clear();
                    prevBets.Clear();
                    currentBets.Clear();
                    // The redraw happens only after a successful pick; the error paths leave the
                    // display unchanged.
                    TrippleJPOnToggleClickScript.togleClick = false;
                    for (var i = 0; i < TrippleJPMainScript.doubleBetButtons.Length; i++)
                        TrippleJPMainScript.doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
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
                MessageBox.Show("Low Points");
            }
        }
    }

    private int CheckBetLimit()
    {
        // The loop returns on its first pass, so a pick count of 0 gives 0, and any other count
        // gives the minimum limit when the chip is below it, else the chip.
        for (var i = 0; i < currentButton; i++)
        {
            if (TrippleJPMainScript.chipSelected < Globals.m_trippleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
                return (int) Globals.m_trippleDoubleMinLimit;
            }
            return TrippleJPMainScript.chipSelected;
        }
        return 0;
    }
}
