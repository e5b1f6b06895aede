/*
 * Replaces every triple stake with a random set of cells, each staked with the selected chip; the
 * number of cells comes from the button name. A left press outside remove mode totals and wipes
 * the existing triple stakes, draws picks with KRandom.GenerateRandom(index, 0, 1000) and stakes
 * each pick. The removals and placements are logged as one undo entry, and then every triple
 * button is redrawn.
 */
using Kimaya.Math;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleBetLuckyPickScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Number of nonzero triple cells found by the scan, used to free their bet slots in the limit
    /// check.
    /// </summary>
    private int bCount;
    private int index;
    public AudioClip m_clip;
    private string indexName;
    /// <summary>
    /// Scratch lists shared by all lucky-pick buttons; they are filled and cleared within one
    /// press.
    /// </summary>
    private static List<int> prevButtons = new List<int>();
    private static List<int> prevBets = new List<int>();
    private static List<int> currentBets = new List<int>();
    private static List<int> randomBets;
    private static int currentTrippleBet;

    void Start()
    {
        // TrimStart strips any leading characters from that set, so "Button10" becomes "10" and
        // "Button5" becomes 5.
        indexName = name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' });
        index = int.Parse(indexName);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // checks if there is a line open to bet on, if not it won't allow a place bet and returns an alert
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        if (TripleMainScript.chipSelected == 0)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }

        // Right presses and remove mode do nothing on this button.
        if (eventData.button == PointerEventData.InputButton.Left && TripleMainScript.mainScript.m_removeToggle.isOn != true)

        {

            currentTrippleBet = 0;
            bCount = 0;
            // Scans 1000 cells, so trippleBet must hold at least that many.
            for (int i = 0; i < 1000; i++)
            {
                if (TripleMainScript.trippleBet[i] != 0)
                {
                    currentTrippleBet += TripleMainScript.trippleBet[i];
                    bCount++;
                }
            }


            GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);
            // The existing triple stakes count as returned funds: Balance 500 and TotalBet 200, of
            // which 150 is triple, leave 450, which covers chip 10 times 5 picks.
            if ((TripleMainScript.Balance - Globals.TotalBet + currentTrippleBet) >= (TripleMainScript.chipSelected * index))
            {
                // Slots held by the stakes to be wiped are freed first: betCount 8 with 3 triple
                // stakes and 5 picks needs a limit of at least 10.
                if ((Globals.betCount - bCount + index) <= Globals.betCountLimit)
                {
                    bCount = 0;
                    TripleMainScript.TotalBet -= currentTrippleBet;

                    for (int i = 0; i < 1000; i++)
                    {

                        if (TripleMainScript.trippleBet[i] != 0)
                        {
                            // Removals are logged as negative amounts ahead of the placements in
                            // the same lists, so one undo reverses both.
                            prevButtons.Add(i);
                            prevBets.Add(-TripleMainScript.trippleBet[i]);
                            Globals.betCount--;
                            TripleMainScript.trippleBet[i] = 0;
                        }
                    }
                    GetComponent<AudioSource>().PlayOneShot(m_clip);

                    randomBets = KRandom.GenerateRandom(index, 0, 1000);

                    for (int i = 0; i < index; i++)
                    {
                        Globals.betCount++;
                        // Each of the first index results is used as a cell index and set to the
                        // chip value, replacing rather than adding, because the cells were just
                        // zeroed.
                        TripleMainScript.trippleBet[randomBets[i]] = TripleMainScript.chipSelected;
                        TripleMainScript.TotalBet+= TripleMainScript.chipSelected;
                        prevBets.Add(TripleMainScript.chipSelected);
                    }
                    // prevButtons now lists the removed cells followed by the picks, in step with
                    // prevBets.
                    prevButtons.AddRange(randomBets);
                    var tagsArray = Enumerable.Repeat("TrippleBetButton", prevButtons.Count);
                    TripleMainScript.AddToTripleUndo(tagsArray.ToArray(), prevButtons.ToArray(), prevBets.ToArray());
                    randomBets.Clear();
                    prevButtons.Clear();

                    prevBets.Clear();
                    currentBets.Clear();
                }
                else
                {
                    bCount = 0;
                    MessageBox.Show(Globals.Server_Error = "Bet Limit reached");
                    return;
                }

                OnToggleClickScript.togleClick = false;
                // Every triple button is redrawn so both the cleared cells and the new picks show.
                for (int i = 0; i < TripleMainScript.trippleBetButtons.Length; i++)
                {
                    TripleMainScript.trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
                }
            }
            else
            {
                MessageBox.Show(Globals.Server_Error = "Low Points");
            }
          
          
        }

    }

    /// <summary>
    /// The loop returns on its first pass: the minimum when the chip is below it, otherwise the
    /// chip, and 0 when index is 0.
    /// </summary>
    private int CheckBetLimit()
    {
        for (int i = 0; i < index; i++)
        {

            if (TripleMainScript.chipSelected < Globals.m_trippleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                return (int)Globals.m_trippleMinLimit;
            }
            return TripleMainScript.chipSelected;
        }
        return 0;

    }
}
