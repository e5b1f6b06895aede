/*
 * Stakes or clears one column of ten triple cells at once, starting at paneSelected plus index and
 * stepping by 10, with index taken from the button name. A left press outside remove mode adds the
 * same amount to every cell after checking funds for ten cells, each cell's maximum and the number
 * of new bet slots. Any other press, or remove mode, zeroes every staked cell in the column. Each
 * change is logged as one undo entry and the column's triple buttons are redrawn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleHorizontalBetScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Counts cells that are empty before staking, or staked before clearing, to adjust
    /// Globals.betCount.
    /// </summary>
    private int bCount;
    private int index;
    /// <summary>
    /// Scratch lists shared by all column buttons; they are filled and cleared within one press.
    /// </summary>
    private static List<int> currentButtons = new List<int>();
    private static List<int> currentBets = new List<int>();
    void Start()
    {
        // "Button3" becomes 3, so with paneSelected 200 the column is 203, 213, …, 293.
        index = int.Parse(gameObject.name.TrimStart(new char[] { 'B', 'u', 't', 'o', 'n' }));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // checks if there is a line open to bet on, if not it won't allow a place bet and returns an alert
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // Only staking needs a chip; clearing a column works without one.
        if (TripleMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left && TripleMainScript.mainScript.m_removeToggle.isOn != true)
        {
            int amount = CheckBetLimit();

            // The balance must cover the amount on all ten cells, e.g. an amount of 5 needs 50
            // free.
            if ((TripleMainScript.Balance - Globals.TotalBet) >= amount * 10)
            {
                bCount = 0;

                // Counts empty cells, which will take new bet slots. Any occupied cell going over
                // the max with one more chip aborts the whole column.
                for (int i = TrippleBetButtonScript.paneSelected + index; i < TrippleBetButtonScript.paneSelected + 100; i += 10)
                {
                    if (TripleMainScript.trippleBet[i] == 0)
                    {

                        bCount++;

                    }
                    else if ((TripleMainScript.trippleBet[i] + amount > Globals.m_trippleMaxLimit))
                    {
                        MessageBox.Show("Upper Limit riched At " + i);
                        return;
                    }
                }
                // The sound plays before the slot check, so it is heard even when the bet is then
                // refused.
                GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);
                // Example: betCount 20 and 4 empty cells need a limit of at least 24.
                if ((Globals.betCount + bCount) <= Globals.betCountLimit)
                {
                    Globals.betCount += bCount;
                    bCount = 0;
                    for (int i = TrippleBetButtonScript.paneSelected + index; i < TrippleBetButtonScript.paneSelected + 100; i += 10)
                    {
                        currentButtons.Add(i);
                        currentBets.Add(amount);
                        // The amount is added on top of any existing stake in each cell.
                        TripleMainScript.trippleBet[i] = TripleMainScript.trippleBet[i] + amount;
                        TripleMainScript.TotalBet = TripleMainScript.TotalBet + amount;
                    }

                    var tagsArray = Enumerable.Repeat("TrippleBetButton", currentButtons.Count);

                    TripleMainScript.AddToTripleUndo(tagsArray.ToArray(), currentButtons.ToArray(), currentBets.ToArray());

                    currentButtons.Clear();
                    currentBets.Clear();



                }
                else
                {
                    bCount = 0;
                    MessageBox.Show(Globals.Server_Error = "Bet Limit reached");
                }
            }
        }
        else
        {
            // Right presses and remove mode both clear the column.
            bCount = 0;
            for (int i = TrippleBetButtonScript.paneSelected + index; i < TrippleBetButtonScript.paneSelected + 100; i += 10)
            {


                if (TripleMainScript.trippleBet[i] > 0)
                {
                    bCount++;
                }

            }
            // An empty column changes nothing and logs no undo entry.
            if (bCount > 0)
            {
                Globals.betCount -= bCount;

                GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);
                for (int i = TrippleBetButtonScript.paneSelected + index; i < TrippleBetButtonScript.paneSelected + 100; i += 10)
                {
                    if (TripleMainScript.trippleBet[i] > 0)
                    {
                        currentButtons.Add(i);
                        // Negative amounts let undo restore each cleared stake.
                        currentBets.Add(-TripleMainScript.trippleBet[i]);
                        TripleMainScript.TotalBet = TripleMainScript.TotalBet - TripleMainScript.trippleBet[i];
                        TripleMainScript.trippleBet[i] = 0;
                    }
                }
                var tagsArray = Enumerable.Repeat("TrippleBetButton", currentButtons.Count);

                TripleMainScript.AddToTripleUndo(tagsArray.ToArray(), currentButtons.ToArray(), currentBets.ToArray());

                currentButtons.Clear();
                currentBets.Clear();

            }

            bCount = 0;
        }


        OnToggleClickScript.togleClick = false;

        // The loop indexes trippleBetButtons by on-screen position; each GUIUpdate re-derives its
        // cell from its name plus paneSelected.
        for (int i = index; i < index + 100; i += 10)
        {
            TripleMainScript.trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
        }
    }
    /// <summary>
    /// Any cell of the column that would stay below the minimum raises the amount to the minimum
    /// for all ten.
    /// </summary>
    private int CheckBetLimit()
    {
        // It returns the minimum itself rather than the shortfall, e.g. minimum 10, chip 5 and one
        // empty cell give 10 for every cell.
        for (int i = (TrippleBetButtonScript.paneSelected + index); i < (TrippleBetButtonScript.paneSelected + 100); i += 10)
        {

            if ((TripleMainScript.trippleBet[i] + TripleMainScript.chipSelected) < Globals.m_trippleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                return (int)Globals.m_trippleMinLimit;
            }
        }
        return TripleMainScript.chipSelected;
    }
}
