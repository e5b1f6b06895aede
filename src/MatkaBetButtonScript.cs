using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One Matka cell: holds and shows its stake, and takes its bet type's limits from its tag (Akda,
/// SP, DP or Triple). Its place in MatkaMainScript.betButtons is the number it bets on.
/// </summary>
public class MatkaBetButtonScript : MonoBehaviour, IPointerDownHandler
{
    public Text betText;
    public float MTK_MinValue;
    public float MTK_MaxValue;
    private int bet;

    public int Bet
    {
        get { return bet; }
        set
        {
            bet = value;
            betText.text = bet > 0 ? bet.ToString() : string.Empty;
        }
    }

    void Start()
    {
        // Limits are read once here, so the level must be chosen before the cell starts; the level
        // selector sets them before it shows the game.
        switch (gameObject.tag)
        {
            case "Akda":
                MTK_MinValue = Globals.MTK_Akda_MinValue;
                MTK_MaxValue = Globals.MTK_Akda_MaxValue;
                break;
            case "SP":
                MTK_MinValue = Globals.MTK_SP_MinValue;
                MTK_MaxValue = Globals.MTK_SP_MaxValue;
                break;
            case "DP":
                MTK_MinValue = Globals.MTK_DP_MinValue;
                MTK_MaxValue = Globals.MTK_DP_MaxValue;
                break;
            case "Triple":
                MTK_MinValue = Globals.MTK_Triple_MinValue;
                MTK_MaxValue = Globals.MTK_Triple_MaxValue;
                break;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
            return;
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No more bets please! ");
            return;
        }
        // In delete mode a click takes the whole stake off this cell.
        if (MatkaMainScript.DeleteBetFlag)
        {
            if (Bet > 0)
            {
                MatkaMainScript.undoStack.Push(new MTKUndo { cartItem = new MTKCart(this, Bet), operation = Operation.Remove, scheme = PlayScheme.Else });
                MatkaMainScript.mainScript.undoButton.interactable = true;
                MatkaMainScript.TotalBet -= Bet;
                Bet = 0;
                if (Globals.TotalBet == 0)
                {
                    MatkaMainScript.mainScript.lastBetButton.gameObject.SetActive(true);
                    MatkaMainScript.mainScript.lastBetButton.interactable = MatkaMainScript.mainScript.isLastBetAvailable();
                    MatkaMainScript.mainScript.doubleUpButton.gameObject.SetActive(false);
                }
            }
            return;
        }
        if (MatkaMainScript.ChipSelected <= 0)
        {
            MessageBox.Show("Please select chip!");
            return;
        }
        // As for rows and columns, a first stake below the minimum is raised to it, and the upper
        // check uses the chip.
        int amount = MatkaMainScript.ChipSelected;
        if (Bet + MatkaMainScript.ChipSelected < MTK_MinValue)
        {
            MessageBox.Show("Lower Limit is " + MTK_MinValue);
            amount = (int)MTK_MinValue;
        }
        if (Globals.UserMoney < amount)
        {
            MessageBox.Show("Low balance");
        }
        else if (Bet + MatkaMainScript.ChipSelected > MTK_MaxValue)
        {
            MessageBox.Show("Upper limit is : " + MTK_MaxValue + " in " + gameObject.tag);
        }
        else
        {
            Bet += amount;
            MatkaMainScript.TotalBet += amount;
            MatkaMainScript.undoStack.Push(new MTKUndo { cartItem = new MTKCart(this, amount), operation = Operation.Add, scheme = PlayScheme.Else });
            MatkaMainScript.mainScript.undoButton.interactable = true;
        }
    }
}
