/*
 * Places the selected chip on a whole column of ten bet buttons when pressed. The column index
 * comes from the GameObject's name, and the column's buttons sit at that index times ten onward in
 * MatkaMainScript.mainScript.betButtons. Before any stake is added, the press is checked in this
 * order: not a right click, betting open, no auto spin, not in delete mode, a chip selected,
 * enough balance, and every button under its maximum. Only then does the stake go on each button
 * and into TotalBet, and an undo entry is pushed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatkaVerticalBet : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Example: buttonID 3 covers betButtons indices 30 to 39.
    /// </summary>
    private int buttonID;
    public const int columnLength = 10;
    private Button button;

    private void Start()
    {
        // The name must parse as an integer. Presses are only handled correctly after Start has
        // run.
        buttonID = int.Parse(gameObject.name);
        button = GetComponent<Button>();
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
            return;
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No more bets please! ");
            return;
        }

        if (!MatkaMainScript.DeleteBetFlag)
        {
            if (MatkaMainScript.ChipSelected > 0)
            {
                // The minimum-limit check may raise the stake to a button's minimum. The balance
                // must cover that stake on each of the ten buttons.
                var chipSelected = CheckBetLimit();
                // Example: a stake of 5 needs a balance of at least 50. The balance is compared
                // here, not deducted.
                if (Globals.UserMoney >= chipSelected * columnLength)
                {
                    // Every maximum is checked before anything is added, so a refused press leaves
                    // all ten buttons unchanged.
                    for (var index = buttonID * columnLength; index < buttonID * columnLength + columnLength; index++)
                    {
                        if (MatkaMainScript.mainScript.betButtons[index].Bet + chipSelected >
                            MatkaMainScript.mainScript.betButtons[index].MTK_MaxValue)
                        {
                            MessageBox.Show("Upper limit is : " + MatkaMainScript.mainScript.betButtons[index].MTK_MaxValue + "in " +
                                            MatkaMainScript.mainScript.betButtons[index].gameObject.tag);
                            return;
                        }
                    }
                    for (var i = buttonID * columnLength; i < buttonID * columnLength + columnLength; ++i)
                    {
                        MatkaMainScript.mainScript.betButtons[i].Bet += chipSelected;
                        // Each accepted press adds ten times the stake to TotalBet.
                        MatkaMainScript.TotalBet += chipSelected;
                    }
                    // The entry stores the column index and stake with no Button, and
                    // Operation.Vertical marks it as a column bet.
                    MatkaMainScript.undoStack.Push(new MTKUndo {cartItem = new MTKCart {Button = null, Qty = chipSelected, Index = buttonID}, operation = Operation.Vertical, scheme = PlayScheme.Else});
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
    /// Returns ChipSelected unless some button in the column would stay below its minimum. Example:
    /// Bet 0, chip 2 and minimum 5 give a message and a return of 5, and OnPointerDown then adds 5
    /// to all ten buttons. The float minimum is truncated by the int cast.
    /// </summary>
    private int CheckBetLimit()
    {
        // The first button that the chip alone would leave below its minimum gives the stake.
        for (var index = buttonID * columnLength; index < buttonID * columnLength + columnLength; index++)
        {
            if (MatkaMainScript.mainScript.betButtons[index].Bet + MatkaMainScript.ChipSelected <
                MatkaMainScript.mainScript.betButtons[index].MTK_MinValue)
            {
                MessageBox.Show("Lower Limit is " + MatkaMainScript.mainScript.betButtons[index].MTK_MinValue);
                return (int)MatkaMainScript.mainScript.betButtons[index].MTK_MinValue;
            }
        }

        return MatkaMainScript.ChipSelected;
    }

    #endregion
}
