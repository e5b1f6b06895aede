/*
 * A column button that acts on ten triple cells at once: index*10 + paneSelected through nine
 * cells past it. A left press with remove mode off stakes all ten, after the minimum, balance,
 * maximum and bet-count checks; any other press clears the staked cells. Each change is pushed as
 * one undo entry through AddToTripleUndo using parallel arrays, and the column's bet buttons are
 * then refreshed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TrippleVerticalBetScript : MonoBehaviour,IPointerDownHandler {
	/// <summary>
	/// Counts empty cells when placing a bet and staked cells when clearing one.
	/// </summary>
	int bCount;
	int index;
    /// <summary>
    /// Static scratch lists shared by every instance and emptied after each undo push.
    /// </summary>
    static List<int> currentButtons = new List<int> ();
	static List<int> currentBets = new List<int>();


    // Use this for initialization
    void Start () {
		// TrimStart strips any of the characters B, u, t, o, n from the front, so "Button7"
		// becomes 7; a name with no trailing number makes int.Parse throw. With index 3 and
		// paneSelected 200, the cells are 230 to 239.
		index = int.Parse (gameObject.name.TrimStart ('B', 'u', 't', 'o', 'n'));
	}
	
	public void OnPointerDown(PointerEventData eventData){
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Left && TripleMainScript.mainScript.m_removeToggle.isOn == false) {
			if (TripleMainScript.chipSelected != 0) {
				int bet = CheckBetLimit ();
				// The balance must cover the bet on all ten cells: a bet of 5 needs 50 free. If it
				// does not, nothing is placed and no message is shown.
				if (TripleMainScript.Balance - Globals.TotalBet >= (bet*10)) {
					bCount = 0;

                    // Any already-staked cell that would pass the maximum aborts the whole column
                    // with a message before anything changes.
                    for (int i =  ((index * 10) + TrippleBetButtonScript.paneSelected); i < (TrippleBetButtonScript.paneSelected + (index * 10) + 10) ; i++) {
						if (TripleMainScript.trippleBet [i] == 0) {
							bCount++;
						}else if (TripleMainScript.trippleBet[i] + bet > Globals.m_trippleMaxLimit) {
							MessageBox.Show("Upper Limit riched At " + (i));
							return;
						}
					}
                    // The sound plays before the bet-count check, so it also plays when the limit
                    // then refuses the bet.
                    GetComponent<AudioSource> ().PlayOneShot (TripleMainScript.mainScript.m_clip);
                    // betCount tracks distinct staked cells, so only cells that were empty add to
                    // it.
                    if (Globals.betCount + bCount <= Globals.betCountLimit)  
                    {
    
                        Globals.betCount = Globals.betCount + bCount;
						bCount = 0;

                        for (int i = ((index * 10) + TrippleBetButtonScript.paneSelected); i < (TrippleBetButtonScript.paneSelected + (index * 10) + 10); i++)
						{
							currentButtons.Add (i);
							currentBets.Add (bet);
							// Every cell in the column gets the bet, including cells that were
							// already staked.
							TripleMainScript.trippleBet[i] = TripleMainScript.trippleBet[i] + bet;
							TripleMainScript.TotalBet = TripleMainScript.TotalBet + bet;

						}
						IEnumerable<string> buttons = Enumerable.Repeat ("TrippleBetButton", currentButtons.Count);
						TripleMainScript.AddToTripleUndo (buttons.ToArray (), currentButtons.ToArray (), currentBets.ToArray ());
						currentButtons.Clear ();
						currentBets.Clear ();

					}else{
						bCount = 0;
						Globals.Server_Error = "Bet Limit reached";
						MessageBox.Show("Bet Limit reached");
					}
				}

			} else {
				Globals.Server_Error = "Please select a chip";
				MessageBox.Show ("Please select a chip");
			}
		} else {
			
			// Reached on a non-left press or when the remove toggle is on.
			bCount = 0;
            for (int i = ((index * 10) + TrippleBetButtonScript.paneSelected); i < (TrippleBetButtonScript.paneSelected + (index * 10) + 10); i++)
			{
				if (TripleMainScript.trippleBet[i] > 0) {
					bCount++;
				}
			}
			if (bCount != 0) {
				Globals.betCount = Globals.betCount - bCount;
                GetComponent<AudioSource> ().PlayOneShot (TripleMainScript.mainScript.m_clip);
                for (int i = ((index * 10) + TrippleBetButtonScript.paneSelected); i < (TrippleBetButtonScript.paneSelected + (index * 10) + 10); i++)
				{
					if (TripleMainScript.trippleBet[i] > 0) {
						currentButtons.Add (i);
						// Removed stakes are recorded as negative amounts so that undo can restore
						// them.
						currentBets.Add (-TripleMainScript.trippleBet[i]);
						TripleMainScript.TotalBet = TripleMainScript.TotalBet - TripleMainScript.trippleBet[i];
						TripleMainScript.trippleBet[i] = 0;
					}
				}
				IEnumerable<string> buttons = Enumerable.Repeat ("TrippleBetButton", currentButtons.Count);
				TripleMainScript.AddToTripleUndo (buttons.ToArray () , currentButtons.ToArray(), currentBets.ToArray());
				currentButtons.Clear ();
				currentBets.Clear ();
			}
			bCount = 0;
		}
		OnToggleClickScript.togleClick = false;
        // Refreshes the buttons at index*10 to index*10+9; unlike the bet cells, this range does
        // not add paneSelected.
        for (int i = (index * 10); i < ((index * 10) + 10); i++)
		{
			TripleMainScript.trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
		}
	}
	/// <summary>
	/// If any cell of the column would stay below the minimum, the whole column is staked at the
	/// minimum instead of the chip.
	/// </summary>
	int CheckBetLimit(){
        for (int i = ((index * 10) + TrippleBetButtonScript.paneSelected); i < (TrippleBetButtonScript.paneSelected + (index * 10) + 10); i++) {
            // Example: with a minimum of 10, an empty cell and a chip of 5, 0+5 is below 10, so
            // all ten cells are staked at 10.
            if (TripleMainScript.trippleBet[i] + TripleMainScript.chipSelected < Globals.m_trippleMinLimit) { 
				MessageBox.Show ("Lower Limit is " + Globals.m_trippleMinLimit); 
				return ((int)Globals.m_trippleMinLimit);
			}
		}
		return TripleMainScript.chipSelected;
	}

}
