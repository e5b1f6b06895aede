/*
 * Handles one Keno number button. A click toggles that number in the shared KenoMainScript.Bet
 * list and keeps KenoMainScript.BetCount, the clear button and the button colour in step with it.
 * Clicks are ignored while an auto-spin is running. For draw types containing "F", bets are
 * refused once the countdown reaches its last five seconds. At most 10 numbers can be selected.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetButtonScript : MonoBehaviour, IPointerClickHandler
{

    private bool betFlag;
    private string currentButton;
    // Use this for initialization
    void Start()
    {
        betFlag = false;
        // Trim removes the listed letters only from both ends, leaving the digits, so
        // "BetButtonsButton12" becomes "12".
        currentButton = this.gameObject.name.Trim(new char[] { 'B', 'e', 't', 'u', 'o', 'n', 's' });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A nonzero spin value means auto-spin is active, so the click is dropped.
        if (AutoSpinControler.thisObj != null)
        {
            if (AutoSpinControler.thisObj.spin != 0)
                return;
        }

        string type = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (type.Contains("F"))
        {
            //checking the betting  valid or not
            if ((Globals.timeRemaining.Seconds > 5 && Globals.timeRemaining.Minutes == 0) || Globals.timeRemaining.Minutes > 0)
            {
                PlacingBets(eventData);
            }
            else
            {
                MessageBox.Show("No more Bets Allowed!");
            }
        }
        else
        {
            PlacingBets(eventData);
        }
    }

    public void PlacingBets(PointerEventData eventData)
    {
        if (KenoMainScript.isKenoUIInteractable == true)
        {
            if (eventData.button == PointerEventData.InputButton.Left && this.gameObject.GetComponent<Button>().interactable)
            {
                KenoMainScript.mainScript.betButtonAudio.Play();
                // A button that is not yet selected adds its number. A selected one removes it, so
                // a second click undoes the first.
                if (!BetFlag)
                {
                    if (KenoMainScript.BetCount < 10)
                    {
                        BetFlag = true;
                        // Stores the zero-based index: button "12" adds 11. Bet and BetCount must
                        // change together, or the 10-bet limit and the clear button fall out of
                        // step.
                        KenoMainScript.Bet.Add(Int32.Parse(currentButton) - 1);
                        ButtonColorUpdate();
                        KenoMainScript.BetCount++;
                        KenoMainScript.mainScript.clearButton.interactable = true;
                    }
                    else
                    {
                        MessageBox.Show("No more than 10 BETs!");
                    }
                }
                else
                {
                    BetFlag = false;
                    // List.Remove drops only the first matching entry, which matches the single
                    // Add made when the number was selected.
                    KenoMainScript.Bet.Remove(Int32.Parse(currentButton) - 1);
                    ButtonColorUpdate();
                    KenoMainScript.BetCount--;
                    if (KenoMainScript.Bet.Count == 0)
                    {
                        // The clear button is disabled once the last number is removed.
                        KenoMainScript.mainScript.clearButton.interactable = false;
                    }
                }
            }
            // The selection panel refreshes whenever the UI is interactable, even if the click was
            // not a valid left click.
            SelectedBetsScript.SelectedBetsUIUpadate();
        }
    }
    public bool BetFlag
    {
        get
        {
            return betFlag;
        }
        set
        {
            betFlag = value;
        }
    }
    public void ButtonColorUpdate()
    {
        if (BetFlag)
        {
            this.gameObject.GetComponent<Image>().color = new Color(255 / 255f, 67 / 255f, 67 / 255f, 255f / 255f);
        }
        else
        {
            this.gameObject.GetComponent<Image>().color = Color.white;
        }
    }
    /// <summary>
    /// Clears only this button's flag and colour. KenoMainScript.Bet and BetCount are left
    /// unchanged.
    /// </summary>
    public void Reset()
    {
        BetFlag = false;
        ButtonColorUpdate();
    }
    public void changeToWinningColor()
    {
        // Marks a drawn number in green without changing BetFlag, so a later ButtonColorUpdate
        // restores red or white.
        this.gameObject.GetComponent<Image>().color = new Color(67 / 255f, 255 / 255f, 84 / 255f, 255f / 255f);

    }
}
