using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MatkaHorizontalBet : MonoBehaviour , IPointerDownHandler
{
	private int buttonID;

	public const int columnLength = 10;
	public const int rowLength = 23;
	public const int SPRowLength = 12;
	public const int DPRowLength = 9;

	private Button button;

	// Use this for initialization
	void Start ()
	{
		//Set Button ID
		buttonID=int.Parse(gameObject.name);
		button=GetComponent<Button>();
	}

	/// <summary>
	/// On mobile, the SP and DP schemes use shorter rows; all other cases use the full 23-cell row.
	/// </summary>
	public static int GetRowLenth(PlayScheme playScheme)
	{
		if (Globals.isMobile) {
			switch(playScheme){
			case PlayScheme.SP:
				return SPRowLength;
			case PlayScheme.DP:
				return DPRowLength;
			}
		}
		return rowLength;
	}

	/// <summary>
	/// Cells are laid out column-major, ten per row-step. On mobile, SP starts after the first 10
	/// cells, and DP starts after that plus the 12 SP rows, at 10 + 120 = 130.
	/// </summary>
	public static int GetStartIndex(PlayScheme playScheme){
		if (Globals.isMobile) {
			switch(playScheme){
			case PlayScheme.SP:
				return columnLength;
			case PlayScheme.DP:
				return columnLength + columnLength * SPRowLength;
			}
		}
		return 0;
	}

	public void OnPointerDown(PointerEventData eventData){
		if(eventData.button == PointerEventData.InputButton.Right){
			return;
		}

		if (!Globals.boolInteractable||AutoSpinControler.thisObj.loop) {
			MessageBox.Show("No more bets please! ");
			return;
		}
		//If not in delete mode
		if(!MatkaMainScript.DeleteBetFlag)
		{
			//Check if a chip is selected or not
			if(MatkaMainScript.ChipSelected>0){
				//Check if Money of user covers the bet on the whole row
				int addition=CheckBetLimit();
				// The balance must cover one stake on every cell of the row, e.g. a stake of 5 on
				// the 23-cell row needs 115.
				if(Globals.UserMoney>=addition*GetRowLenth(MatkaMainScript.playScheme)){
					// Every cell is first checked against its maximum, and nothing is staked until
					// all of them pass, so a row never ends up half-placed.
					for (int i = buttonID+GetStartIndex(MatkaMainScript.playScheme); i < buttonID+GetStartIndex(MatkaMainScript.playScheme)+GetRowLenth(MatkaMainScript.playScheme) * columnLength; i += columnLength) {
						// This maximum check uses the amount actually staked below, which may be
						// raised to the minimum.
						if (MatkaMainScript.mainScript.betButtons [i].Bet + addition > MatkaMainScript.mainScript.betButtons [i].MTK_MaxValue) {
							MessageBox.Show ("Upper limit is : " + MatkaMainScript.mainScript.betButtons [i].MTK_MaxValue + " in " + MatkaMainScript.mainScript.betButtons [i].gameObject.tag);
							return;
						}
					}

					for (int i = buttonID+GetStartIndex(MatkaMainScript.playScheme); i < buttonID+GetStartIndex(MatkaMainScript.playScheme)+GetRowLenth(MatkaMainScript.playScheme) * columnLength; i += columnLength) {
						MatkaMainScript.mainScript.betButtons [i].Bet+=addition;
						MatkaMainScript.TotalBet+=addition;
					}

					// A single undo entry records the whole row by its start index, so undoing it
					// removes every cell at once.
					MatkaMainScript.undoStack.Push (new MTKUndo { cartItem = new MTKCart (null, addition, buttonID + GetStartIndex (MatkaMainScript.playScheme)), operation = Operation.Horizontal, scheme = Globals.isMobile ? MatkaMainScript.playScheme : PlayScheme.Else });
					MatkaMainScript.mainScript.undoButton.interactable = true;
				}
				else
				{
					MessageBox.Show("Low balance");
				}
			}
			else
			{
				MessageBox.Show("Please select chip!");
			}
		}
		else
		{
			MessageBox.Show("Can't delete all");
		}
					
	}

	/// <summary>
	/// The first cell of the row that the chip alone would leave below its minimum gives that
	/// minimum as the stake for the whole row.
	/// </summary>
	int CheckBetLimit()
	{
		for (int i = buttonID+GetStartIndex(MatkaMainScript.playScheme); i < buttonID+GetStartIndex(MatkaMainScript.playScheme)+GetRowLenth(MatkaMainScript.playScheme) * columnLength; i += columnLength) {
			if (MatkaMainScript.mainScript.betButtons [i].Bet + MatkaMainScript.ChipSelected < MatkaMainScript.mainScript.betButtons [i].MTK_MinValue) {
				MessageBox.Show ("Lower Limit is " + MatkaMainScript.mainScript.betButtons [i].MTK_MinValue);
				return (int)MatkaMainScript.mainScript.betButtons [i].MTK_MinValue;
			}
		}
		return MatkaMainScript.ChipSelected;
	}
}
