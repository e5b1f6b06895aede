/*
 * Handles one cell of the double-bet grid, numbered by its GameObject name and registered in the
 * static m_doubleButtonScript table. A left-click adds the selected chip, raised to the minimum
 * limit if needed, to TrippleJPMainScript.doubleBet and TotalBet and records an undo entry. A
 * right-click opens an input field whose end-edit goes to GetInput, and with the remove toggle on,
 * a click clears the cell. Globals.betCount tracks how many cells hold a stake and is checked
 * against betCountLimit before a new cell is opened. GUIUpdate redraws the cell after each change.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TrippleJPDoubleBetButtonsScript : MonoBehaviour, IPointerDownHandler
{
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    public Button clearButton;
    public InputField inputField;
    string STR=string.Empty;


    void Start()
    {
        // On desktop the clear button and input field are found as children and wired here; on
        // mobile the inspector-assigned fields are used as they are.
        if (!Globals.isMobile)
        {
            
        clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
        inputField = transform.Find("InputFieldDouble").GetComponent<InputField>();
        clearButton.onClick.AddListener(() =>
        {
            // Clearing is refused once betting is closed.
            if (!Globals.boolInteractable)
            {
                MessageBox.Show("No More Bets Allowed");
                return;
            }
            ClearBet();
        });
        // The edited string is ignored; GetInput reads the field itself.
        inputField.onEndEdit.AddListener((string a) => GetInput(inputField));
        }

        m_win = transform.Find("Win");
        ButtonImageTransform = transform.Find("ButtonImage");
        // The name must parse as an int from 0 to 99, or int.Parse throws or the registration
        // below goes out of range.
        currentButton = int.Parse(gameObject.name);
        m_doubleButtonScript[currentButton] = this;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Resetting togleClick lets GUIUpdate refresh the PLAY total at the end.
        TrippleJPOnToggleClickScript.togleClick = false;
        // No bet changes are made while betting is closed or auto-spin is looping.
        if (!Globals.boolInteractable|| AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        else
        {
            if (TrippleJPMainScript.mainScript.m_removeToggle.isOn)
            {
                ClearBet();
                return;
            }
            else
            {
                // Only a left-click needs a chip; a right-click with no chip still opens the
                // typed-amount field.
                if (TrippleJPMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
                {
                    Globals.Server_Error = "Please select a chip";
                    MessageBox.Show("Please select a chip");
                    return;
                }
                else
                {
                    if (eventData.button == PointerEventData.InputButton.Left)
                    {
                        // Example with a minimum of 10: an empty cell with a 5 chip stakes 10,
                        // while a cell already at 10 with a 5 chip adds 5.
                        int CheckiFChipOrMin =CheckBetLimit();
                        if (TrippleJPMainScript.Balance >= CheckiFChipOrMin)
                        {
                            // The maximum check adds chipSelected to the current stake; with a
                            // limit of 100, a stake of 95 plus a 10 chip is refused and nothing
                            // changes.
                            if (TrippleJPMainScript.doubleBet[currentButton] + TrippleJPMainScript.chipSelected > Globals.m_trippleDoubleMaxLimit)
                            {
                                Globals.Server_Error = "You Reached to " + Globals.m_trippleDoubleMaxLimit;
                                MessageBox.Show(Globals.Server_Error);
                            }
                            else
                            {
                                // betCount rises only when an empty cell gets its first stake, so
                                // at the limit new cells are refused but staked ones can still
                                // grow.
                                if (TrippleJPMainScript.doubleBet[currentButton] == 0)
                                {
                                    if (Globals.betCount == Globals.betCountLimit)
                                    {
                                        Globals.Server_Error = "Bet Limit reached";
                                        MessageBox.Show(Globals.Server_Error);
                                        return;
                                    }
                                    else
                                        Globals.betCount++;
                                }
                                GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                                TrippleJPMainScript.doubleBet[currentButton] += CheckiFChipOrMin;
                                TrippleJPMainScript.TotalBet += CheckiFChipOrMin;
                                TrippleJPMainScript.AddToTripleUndo(new string[1] { this.tag }, new int[1] { currentButton }, new int[1] { CheckiFChipOrMin });
                            }
                        }
                        else
                        {
                            Globals.Server_Error = "No enough balance";
                            MessageBox.Show("Low Points");
                        }
                    }
                    else if (eventData.button == PointerEventData.InputButton.Right)
                    {
                        // At the bet-count limit, typing is refused only for an empty cell.
                        if (TrippleJPMainScript.doubleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show("Bet Limit reached");
                            return;
                        }
                        // The input field opened earlier is hidden before this one is shown,
                        // selected and recorded as the open one.
                        if(TrippleJPMainScript.previousGameObject != null && TrippleJPMainScript.previousGameObject != gameObject)
                        {
                            TrippleJPMainScript.previousGameObject.SetActive(false);
                        }
                        inputField.gameObject.SetActive(true);
                    Globals.currentInputField = inputField;
                        TrippleJPMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);
                        TrippleJPMainScript.previousGameObject = inputField.gameObject;
                    }
                }
                }
        }
        // Reached after every path that does not return early, including the max-limit and
        // low-balance messages.
        GUIUpdate();
    }
    int CheckBetLimit()
    {
        if(TrippleJPMainScript.doubleBet[currentButton]+TrippleJPMainScript.chipSelected< Globals.m_trippleDoubleMinLimit)
        {
            MessageBox.Show("Lower Limit is "+Globals.m_trippleDoubleMinLimit);
            return (int)Globals.m_trippleDoubleMinLimit;
        }
        else
        {

        return TrippleJPMainScript.chipSelected;
        }
    }
    public void GUIUpdate()
    {
        // The stake badge shows only when the cell holds a nonzero amount.
        ButtonImageTransform.gameObject.SetActive(TrippleJPMainScript.doubleBet[currentButton] == 0 ? false : true);
        if (!Globals.isMobile)
        {
            m_doubleButtonScript[currentButton].m_win.gameObject.SetActive(false);
        }
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TrippleJPMainScript.doubleBet[currentButton].ToString();

        // Mobile and desktop use differently named overlays, each mirroring the remove toggle.
        if (TrippleJPMainScript.mainScript && Globals.isMobile) { ButtonImageTransform.Find("Overlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn); }
        else if (!Globals.isMobile && TrippleJPMainScript.mainScript) { ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn); }
       
        if(Globals.isMobile)
        {
            // On mobile the shared double-bet image is shown if any cell holds a stake and hidden
            // when none do.
            for (int i = 0; i < TrippleJPMainScript.doubleBet.Length; i++)
            {
                if(TrippleJPMainScript.doubleBet[i] != 0)
                {
                    TrippleJPMainScript.mainScript.m_doubleBetimg.gameObject.SetActive(true);
                }
            }
            var query = from bbet in TrippleJPMainScript.doubleBet
                        select bbet;

            int count = query.Count(v => v != 0);
            if (count == 0)
            {
                TrippleJPMainScript.mainScript.m_doubleBetimg.gameObject.SetActive(false);
            }
        }
        
       
        // The PLAY text sums all double stakes, so stakes of 10 and 25 show PLAY:35. It is skipped
        // while togleClick is set, and M_val is zeroed afterwards so each refresh starts from 0.
        if(TrippleJPMainScript.mainScript.m_doublePlayText != null && !TrippleJPOnToggleClickScript.togleClick)
        {
            if(Globals.isMobile)
            {
                for (int i = 0; i < TrippleJPMainScript.doubleBet.Length; i++)
                {
                    if (TrippleJPMainScript.doubleBet[i] != 0)
                    {
                        M_val = M_val + TrippleJPMainScript.doubleBet[i];
                    }
                    TrippleJPMainScript.mainScript.m_doublePlayText.text = "PLAY:" +M_val.ToString();
                }

                M_val = 0;
            }
           
        }
    }

    public void ClearBet()
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        // Nothing is cleared while auto-spin is looping.
        if (AutoSpinControler.thisObj.loop) return;
        // Undo records the negative of the cleared amount. betCount goes down only if this cell
        // held a stake.
        TrippleJPMainScript.AddToTripleUndo(new string[1] { this.tag }, new int[1] { currentButton }, new int[1] { -TrippleJPMainScript.doubleBet[currentButton] });
        if (TrippleJPMainScript.doubleBet[currentButton] != 0)
            Globals.betCount--;
        TrippleJPMainScript.TotalBet-=TrippleJPMainScript.doubleBet[currentButton];
        TrippleJPMainScript.doubleBet[currentButton] = 0;
        // Once the total stake is back to zero, the double-up button is hidden and the last-bet
        // button is brought back.
        if (TrippleJPMainScript.mainScript.m_doubleUpButton.interactable && TrippleJPMainScript.TotalBet == 0)
        {
            TrippleJPMainScript.mainScript.m_doubleUpButton.interactable = false;
            TrippleJPMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            TrippleJPMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            TrippleJPMainScript.mainScript.m_lastBetButton.interactable = true;
        }
        GUIUpdate();
    }
    public void GetInput(InputField myInput)
    {
        if (myInput.text != string.Empty)
        {
            // The amount is taken only if Return or keypad Enter was pressed this frame, so
            // leaving the field any other way discards the text.
            TrippleJPMainScript.boolSubmitVal = (Input.GetKeyDown(KeyCode.Return)|| Input.GetKeyDown(KeyCode.KeypadEnter)) ;
            // Non-numeric text makes int.Parse throw a FormatException.
            int inputVal = int.Parse(myInput.text);
            // The typed amount must be positive and fit within Balance minus Globals.TotalBet. No
            // minimum limit is applied here.
            if (inputVal > 0 && TrippleJPMainScript.Balance - Globals.TotalBet >= inputVal && TrippleJPMainScript.boolSubmitVal)
            {
                // With a maximum of 100, an empty cell and input 80 opens a new bet and raises
                // betCount. A stake of 60 plus input 50 makes 110, so the field is cleared and
                // hidden with a message.
                if (TrippleJPMainScript.doubleBet[currentButton] == 0 && inputVal <= Globals.m_trippleDoubleMaxLimit)
                {
                        Globals.betCount++;
                 }
                else if (TrippleJPMainScript.doubleBet[currentButton] + inputVal > Globals.m_trippleDoubleMaxLimit)
                {
                        myInput.text = string.Empty;
                        myInput.gameObject.SetActive(false);
                        MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_trippleDoubleMaxLimit);
                        return ;
                }
                TrippleJPMainScript.boolSubmitVal = false;
                TrippleJPMainScript.TotalBet += inputVal;
                TrippleJPMainScript.doubleBet[currentButton] += inputVal;
                TrippleJPMainScript.AddToTripleUndo(new string[1] { this.tag }, new int[1] { currentButton }, new int[1] { inputVal });
                    GUIUpdate();
            }
            // Clears the text whether or not the amount was accepted, ready for the next entry.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// Indexed by the cell number parsed from each object's name, so it holds up to 100 cells.
    /// </summary>
    public static TrippleJPDoubleBetButtonsScript[] m_doubleButtonScript = new TrippleJPDoubleBetButtonsScript[100];
    /// <summary>
    /// Scratch sum for the PLAY text; it is zero between GUIUpdate calls.
    /// </summary>
    int  M_val;
}
