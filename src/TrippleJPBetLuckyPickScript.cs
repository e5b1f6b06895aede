/*
 * Runs a lucky-pick button that replaces every current triple stake with a set of randomly chosen
 * cells, each given the same stake. The number of cells comes from the button's name. Existing
 * stakes are removed and recorded as negative amounts before the new cells are filled. Removal and
 * placement go into one undo entry, and then every grid button is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Linq;
using Kimaya.Math;


public class TrippleJPBetLuckyPickScript : MonoBehaviour, IPointerDownHandler
{

    int bCount;

    int index;
    string indexName;
    public AudioClip m_clip;

    /// <summary>
    /// Static scratch lists shared by all lucky-pick buttons and emptied after each use.
    /// </summary>
    static List<int> prevButtons = new List<int>();
    static List<int> prevBets = new List<int>();
    static List<int> currentBets = new List<int>();
    static List<int> randomBets;

    static int currentTrippleBet;
    
    void Start()
    {
        // TrimStart strips any leading run of these letters, so "Button12" yields "12".
        indexName = gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' });
        index = int.Parse(indexName);
        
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
            int bet = CheckBetLimit();

            currentTrippleBet = 0;
            bCount = 0;

            // Scans the first 1000 cells to total the current triple stake and count the occupied
            // cells.
            for (int j = 0; j < 1000; j++)
            {
               
                if(TrippleJPMainScript.trippleBet[j] != 0)
                {
                    currentTrippleBet += TrippleJPMainScript.trippleBet[j];
                    bCount++;
                }
            }

            // The chip sound plays before the balance and count checks, so refused clicks still
            // sound.
            GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);

            // Current triple stakes are added back because they will be removed. For example,
            // Balance 500, Globals.TotalBet 200 with 150 of it on triple, bet 10 and index 5 gives
            // 450 against 50, which passes.
            if ((TrippleJPMainScript.Balance - Globals.TotalBet + currentTrippleBet) >= bet*index)
            {
                // The count after replacement is betCount minus the cells removed plus the new
                // picks.
                if (Globals.betCount - bCount + index <= Globals.betCountLimit)
                {
                    bCount = 0;
                   
                    TrippleJPMainScript.TotalBet -= currentTrippleBet;

                    for (int i = 0; i < 1000; i++)
                    {
                        if (TrippleJPMainScript.trippleBet[i] != 0)
                        {
                            prevButtons.Add(i);
                            prevBets.Add(-TrippleJPMainScript.trippleBet[i]);

                            Globals.betCount--;
                            TrippleJPMainScript.trippleBet[i] = 0;
                        }
                    }

                    GetComponent<AudioSource>().PlayOneShot(m_clip);
                    randomBets = KRandom.GenerateRandom(index, 0, 1000);

                    for (int i = 0; i < index; i++)
                    {
                        Globals.betCount++;
                        // Each pick adds one entry to prevBets, so after AddRange prevBets stays
                        // aligned with prevButtons: removals first, then picks.
                        TrippleJPMainScript.trippleBet[randomBets[i]] = bet;
                        TrippleJPMainScript.TotalBet += bet;
                        prevBets.Add(bet);
                    }

                    prevButtons.AddRange(randomBets);

                    // One undo entry covers both the removal and the new stakes.
                    TrippleJPMainScript.AddToTripleUndo(Enumerable.Repeat("TrippleBetButton", prevButtons.Count).ToArray(),
                        prevButtons.ToArray(), prevBets.ToArray());

                    randomBets.Clear();
                    prevButtons.Clear();
                    prevBets.Clear();
                    currentBets.Clear();
                }
                else
                {
                    bCount = 0;
                    Globals.Server_Error = "Bet Limit reached";
                    MessageBox.Show("Bet Limit reached");
                    return;
                }
                
                TrippleJPOnToggleClickScript.togleClick = false;
                for (int i = 0; i < TrippleJPMainScript.trippleBetButtons.Length; i++)
                {
                    TrippleJPMainScript.trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show("Low Points");
            }
        }
    }

    /// <summary>
    /// The loop body returns on its first pass, so the result depends only on the chip compared
    /// with the minimum limit. It returns 0 when index is 0 or negative.
    /// </summary>
    int CheckBetLimit()
    {
        for (int i = 0; i < index; i++)
        {
            if (TrippleJPMainScript.chipSelected < Globals.m_trippleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                return (int)Globals.m_trippleMinLimit;
            }

            return TrippleJPMainScript.chipSelected;
        }
        return 0;
    }
}
