/*
 * Replaces all double bets with a random pick. The button's numeric name gives how many cells to
 * fill, and each filled cell gets the same amount. Current stakes are cleared first, and the new
 * cells come from GenerateRandom over 0–99. Removals and additions go into one undo record, so one
 * undo reverses the whole pick. Every double-bet cell is redrawn afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using static Kimaya.Math.KRandom;

public class DoubleBetLuckyPickScript : MonoBehaviour, IPointerDownHandler
{

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Shared by all lucky-pick buttons: scratch lists for one undo record, holding cell indexes
    /// and signed amounts in matching order.
    /// </summary>
    static List<int> prevButtons = new List<int>();
    static List<int> prevBets = new List<int>();
    static List<int> currentBets = new List<int>();

    /// <summary>
    /// Number of staked cells found in the current scan. It is reset to zero on each outcome.
    /// </summary>
    int bCount;
    int currentButton;
    static List<int> randomBets;
    static int currentDoubleBet;
    #endregion


    #region PUBLIC_VARIABLES
    public AudioClip m_clip;
    #endregion
    void Start()
    {
        currentButton = int.Parse(gameObject.name);
    }

    #region UNITYSCRIPT_FUNCTION
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Globals.boolInteractable||AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        if (TripleMainScript.chipSelected == 0)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
        }else if (eventData.button == PointerEventData.InputButton.Left)
        {
            
            // In remove mode, and for any button other than left, the press changes nothing.
            if (!TripleMainScript.mainScript.m_removeToggle.isOn)
            {
                #region NON_MOBILE
                currentDoubleBet = 0;
                for (int i = 0; i < 100; i++)
                {
                    if (TripleMainScript.doubleBet[i] != 0)
                    {
                        currentDoubleBet += TripleMainScript.doubleBet[i];
                        bCount++;
                    }
                }
                int newBet = CheckBetLimit();
                // Stakes about to be cleared count toward the balance. Example: 5 cells at 10 need
                // 50. With 20 free and 40 currently staked, 60 ≥ 50 passes.
                if ((TripleMainScript.Balance - Globals.TotalBet + currentDoubleBet) >= newBet * currentButton)
                {
                    // Bet slots are counted after the cleared cells are released: betCount, minus
                    // the staked cells, plus the cells to fill.
                    if ((Globals.betCount - bCount + currentButton) <= Globals.betCountLimit)
                    {
                        bCount = 0;
                        TripleMainScript.TotalBet -= currentDoubleBet;
                        for (int i = 0; i < 100; i++)
                        {
                            if (TripleMainScript.doubleBet[i] != 0)
                            {
                                prevButtons.Add(i);
                                prevBets.Add(-TripleMainScript.doubleBet[i]);
                                Globals.betCount--;
                                TripleMainScript.doubleBet[i] = 0;
                            }
                        }
                        GetComponent<AudioSource>().PlayOneShot(m_clip);
                        // Each of the first currentButton indexes returned is set to newBet by
                        // assignment.
                        randomBets = GenerateRandom(currentButton, 0, 100);
                        for (int i = 0; i < currentButton; i++)
                        {
                            Globals.betCount++;
                            TripleMainScript.doubleBet[randomBets[i]] = newBet;
                            TripleMainScript.TotalBet += newBet;
                            prevBets.Add(newBet);
                        }
                        prevButtons.AddRange(randomBets);
                        // One record holds the negative removals first, then the new positive
                        // stakes, all tagged DoubleBetButton.
                        TripleMainScript.AddToTripleUndo(
                            Enumerable.Repeat("DoubleBetButton", prevButtons.Count).ToArray(),
                            prevButtons.ToArray(),
                            prevBets.ToArray());
                        randomBets.Clear();
                        prevButtons.Clear();
                        prevBets.Clear();
                        currentBets.Clear();

                        OnToggleClickScript.togleClick = false;

                        for (int i = 0; i < TripleMainScript.doubleBetButtons.Length; i++)
                        {
                            TripleMainScript.doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
                        }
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
                    bCount = 0;
                    Globals.Server_Error = "No enough balance";
                    MessageBox.Show("Low Points");
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// Compares the chip alone with the minimum, because every cell is cleared before filling.
    /// Example: chip 5, minimum 10 gives 10 per cell. The loop returns on its first pass, so 0
    /// comes back only when currentButton is 0.
    /// </summary>
    private int CheckBetLimit()
    {
        for (int i = 0; i < currentButton; i++)
        {
            if (TripleMainScript.chipSelected < Globals.m_trippleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
                return (int)Globals.m_trippleDoubleMinLimit;
            }
            else
            {
                return TripleMainScript.chipSelected;
            }
        }
        return 0;
    }


    #endregion  


}
