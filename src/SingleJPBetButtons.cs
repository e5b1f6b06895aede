/*
 * Handles one digit slot of the single-digit bet board. A left press adds the selected chip, a
 * right press takes one chip off or empties the slot, and the remove toggle turns either press
 * into a clear; on desktop a clear button and a typed amount submitted with Enter are also wired.
 * Each change writes the shared static state on SingleJPMainScript: singleBet at this slot,
 * TotalBet and the undo list through AddToTripleUndo. Globals.betCount rises when an empty slot
 * gets its first stake and falls when a slot is emptied, and new slots are refused at
 * betCountLimit. Start parses the slot number from the object name and registers the instance in
 * m_singleBUtScript.
 */
using Kimaya;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SingleJPBetButtons : MonoBehaviour, IPointerDownHandler, IPointerExitHandler
{

    /// <summary>
    /// Ten entries indexed by each slot's currentButton, so slot objects must be named 0 to 9; an
    /// integer name outside that range, or a non-integer name (int.Parse), makes Start throw.
    /// </summary>
    public static SingleJPBetButtons[] m_singleBUtScript = new SingleJPBetButtons[10];

    public int currentButton;
    public Transform ButtonImageTransform;

    public Transform m_win;

    public Button clearButton;

    public InputField inputField;

    public Image m_singleTimerimg;
    public Text ButtonValue;

    // Use this for initialization
    void Start()
    {
        // The clear button and input field are looked up by child path on desktop only; when a
        // path is missing, any inspector-assigned reference is kept.
        if (!Globals.isMobile)
        {
            if (transform.Find("ButtonImage/ClearButton") != null)
            {
                clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
            }
            if (transform.Find("InputFieldSingle") != null)
            {
                inputField = transform.Find("InputFieldSingle").GetComponent<InputField>();
            }

            if (clearButton != null)
            {
                clearButton.onClick.AddListener(() =>
                {
                    ClearBet();
                });
            }

            if (inputField != null)
            {
                // onEndEdit fires both on Enter and on losing focus; GetInput tells these apart by
                // checking the Enter keys.
                inputField.onEndEdit.AddListener(delegate { GetInput(inputField); });
            }
        }
        if (transform.Find("ButtonImage") != null)
        {
            ButtonImageTransform = transform.Find("ButtonImage");
        }
        currentButton = int.Parse(name);
        m_singleBUtScript[currentButton] = this;
    }

    public void OnPointerExit(PointerEventData eventdata)
    {
        GetComponent<Button>().OnDeselect(eventdata);
    }

    /// <summary>
    /// Stakes CheckBetLimit's amount after checking balance, the upper limit and, for an empty
    /// slot, the slot count, in that order. The upper check uses the selected chip: stake 90, chip
    /// 25, upper limit 100 gives 115 and is refused.
    /// </summary>
    public void CommonBetplace(string mytag)
    {
        int bet = CheckBetLimit();
        if (SingleJPMainScript.Balance >= bet)
        {
            if (SingleJPMainScript.singleBet[currentButton] + SingleJPMainScript.chipSelected > Globals.SingleUpperLimitValue)
            {
                Globals.Server_Error = "You Reached to " + Globals.SingleUpperLimitValue;
                MessageBox.Show(Globals.Server_Error);
            }
            else
            {
                // A first stake on an empty slot takes one betCount place; at exactly
                // betCountLimit the bet is refused before anything changes.
                if (SingleJPMainScript.singleBet[currentButton] == 0)
                {
                    if (Globals.betCount == Globals.betCountLimit)
                    {
                        Globals.Server_Error = "Bet Limit reached";
                        MessageBox.Show(Globals.Server_Error);
                        return;
                    }
                    Globals.betCount++;
                }


                GetComponent<AudioSource>().PlayOneShot(SingleJPMainScript.mainScript.m_clip);
                SingleJPMainScript.singleBet[currentButton] += bet;
                SingleJPMainScript.TotalBet += bet;

                // Only "Odd" and "Even" pass through; any other value, such as the empty string
                // from OnPointerDown, is replaced by this object's tag for the undo entry.
                mytag = (mytag == "Odd" || mytag == "Even") ? mytag : tag;
                SingleJPMainScript.AddToTripleUndo(new string[] { mytag }, new int[] { currentButton }, new int[] { bet });
            }
        }
        else
        {
            Globals.Server_Error = "No enough balance";
            MessageBox.Show(Globals.Server_Error);
        }
        // Also runs after the balance and upper-limit refusals, keeping the labels in step with
        // the stake.
        GuiUpdateSingleTimerTriple();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Betting is closed while Globals.boolInteractable is false or the auto-spin loop is
            // running.
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            {

                MessageBox.Show("No More Bets Allowed");
                return;
            }
            // For checking Remove toggle is on or not
            if (SingleJPMainScript.mainScript.m_removeToggle.isOn)
            {
                // Clearing comes before the chip check, so it works with no chip selected.
                ClearBet();
                return;
            }

            // Stops here when no chip has been chosen, so chipSelected is nonzero in what follows.
            if (SingleJPMainScript.chipSelected == 0 && (eventData.button == PointerEventData.InputButton.Left))
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show(Globals.Server_Error);
                return;
            }
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                CommonBetplace(string.Empty);
            }
            else
            {
                if (SingleJPMainScript.singleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
                {
                    Globals.Server_Error = "Bet Limit reached";
                    MessageBox.Show(Globals.Server_Error);
                    return;
                }
                if (SingleJPMainScript.previousGameObject != null)
                {
                    SingleJPMainScript.previousGameObject.SetActive(false);
                }
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            {
                MessageBox.Show("No More Bets Allowed");
                return;
            }
            // For checking Remove toggle is on or not
            if (SingleJPMainScript.mainScript.m_removeToggle.isOn)
            {
                ClearBet();
                return;
            }

            if (SingleJPMainScript.chipSelected == 0 && (eventData.button == PointerEventData.InputButton.Right))
            {
                Globals.Server_Error = "Please select a chip";
                MessageBox.Show(Globals.Server_Error);
                return;
            }

            // Right press: bet is the stake left after removing one chip. If that still meets the
            // lower limit, one chip is removed; otherwise the whole stake goes and the slot frees
            // its betCount place. E.g. lower limit 10, stake 30, chip 25: 5 is below 10, so all 30
            // are removed.
            int bet = SingleJPMainScript.singleBet[currentButton] - SingleJPMainScript.chipSelected;
            if (bet >= Globals.SingleLowerLimitValue)
            {
                GetComponent<AudioSource>().PlayOneShot(SingleJPMainScript.mainScript.m_clip);
                MinusBet(SingleJPMainScript.chipSelected);
            }
            else if (bet <= Globals.SingleLowerLimitValue)
            {
                // An empty slot has nothing to remove; returning here skips the label refresh.
                if (SingleJPMainScript.singleBet[currentButton] <= 0)
                {
                    return;
                }
                MinusBet(SingleJPMainScript.singleBet[currentButton]);
                Globals.betCount--;
            }

        }
        GuiUpdateSingleTimerTriple();

    }


    /// <summary>
    /// Returns the amount to stake: the selected chip, or the lower limit itself, after a message,
    /// when stake plus chip would stay under it. E.g. lower limit 10, empty slot, chip 5: 0 + 5
    /// &lt; 10, so 10 is staked.
    /// </summary>
    private int CheckBetLimit()
    {
        if (SingleJPMainScript.singleBet[currentButton] + SingleJPMainScript.chipSelected < Globals.SingleLowerLimitValue)
        {
            MessageBox.Show("Lower Limit is " + Globals.SingleLowerLimitValue);
            return (int)(Globals.SingleLowerLimitValue);
        }
        Debug.Log(SingleJPMainScript.singleBet[currentButton] + SingleJPMainScript.chipSelected);
        return SingleJPMainScript.chipSelected;
    }
    /// <summary>
    /// Removes bet only when the slot holds at least that much, recording the negative amount for
    /// undo; betCount is left to the callers.
    /// </summary>
    private void MinusBet(int bet)
    {
        if (SingleJPMainScript.singleBet[currentButton] >= bet)
        {
            SingleJPMainScript.AddToTripleUndo(new string[] { tag }, new int[] { currentButton }, new int[] { -bet });
            SingleJPMainScript.singleBet[currentButton] -= bet;
            SingleJPMainScript.TotalBet -= bet;
        }
    }
    /// <summary>
    /// Shows the chip image only for a nonzero stake, hides the desktop win marker, writes the
    /// stake into BetValue and shows the mobile Overlay or desktop DelOverlay child while the
    /// remove toggle is on.
    /// </summary>
    public void GUIUpdate()
    {

        ButtonImageTransform.gameObject.SetActive((SingleJPMainScript.singleBet[currentButton] == 0) ? false : true);
        if (!Globals.isMobile)
        {
            m_singleBUtScript[currentButton].m_win.gameObject.SetActive(false);
        }

        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = SingleJPMainScript.singleBet[currentButton].ToString();

        if (Globals.isMobile && SingleJPMainScript.mainScript)
        {
            ButtonImageTransform.Find("Overlay").gameObject.SetActive(SingleJPMainScript.mainScript.m_removeToggle.isOn);
        }
        else if (!Globals.isMobile && SingleJPMainScript.mainScript)
        {
            ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(SingleJPMainScript.mainScript.m_removeToggle.isOn);
        }
    }

    /// <summary>
    /// Writes the stake into the timer image's first child and into ButtonValue, both optional.
    /// Child 1 of this object ends up active only while the remove toggle is on and the slot holds
    /// a stake.
    /// </summary>
    public void GuiUpdateSingleTimerTriple()
    {

        if (m_singleTimerimg != null)
        {
            m_singleTimerimg.transform.GetChild(0).GetComponent<Text>().text = (SingleJPMainScript.singleBet[currentButton]).ToString();
        }

        if (ButtonValue != null)
        {
            ButtonValue.text = (SingleJPMainScript.singleBet[currentButton]).ToString();
        }
        if (SingleJPMainScript.mainScript.m_removeToggle.isOn && SingleJPMainScript.mainScript)
        {
            if (SingleJPMainScript.singleBet[currentButton] > 0)
            {
                transform.GetChild(1).gameObject.SetActive(SingleJPMainScript.mainScript.m_removeToggle.isOn);
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(SingleJPMainScript.mainScript.m_removeToggle.isOn);
        }
    }

    /// <summary>
    /// Empties the slot unless auto-spin is running. The undo entry is the negative of the full
    /// stake, which is zero for an empty slot.
    /// </summary>
    public void ClearBet()
    {
        if (AutoSpinControler.thisObj.loop)
        {
            return;
        }
        SingleJPMainScript.AddToTripleUndo(new string[] { tag }, new int[] { currentButton }, new int[] { -SingleJPMainScript.singleBet[currentButton] });
        // Only a slot that held a stake counts towards betCount.
        if (SingleJPMainScript.singleBet[currentButton] > 0)
        {
            Globals.betCount--;
        }


        SingleJPMainScript.TotalBet -= SingleJPMainScript.singleBet[currentButton];
        SingleJPMainScript.singleBet[currentButton] = 0;
        transform.GetChild(1).gameObject.SetActive(false);

        // When the clear brings the total to zero, the double-up button is hidden and the last-bet
        // button is shown and enabled.
        if (SingleJPMainScript.mainScript.m_doubleUpButton.interactable && SingleJPMainScript.TotalBet == 0)
        {
            SingleJPMainScript.mainScript.m_doubleUpButton.interactable = false;
            SingleJPMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            SingleJPMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            SingleJPMainScript.mainScript.m_lastBetButton.interactable = true;
        }
        GuiUpdateSingleTimerTriple();
    }

    /// <summary>
    /// Handles the end of editing. boolSubmitVal is true only when Return or keypad Enter went down
    /// this frame, so leaving the field by clicking elsewhere discards the text. Balance is checked
    /// against Globals.TotalBet, and the upper limit and slot count are checked as for a chip bet.
    /// </summary>
    public void GetInput(InputField myInput)
    {
        if (myInput.text != string.Empty)
        {


            SingleJPMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);
            // Non-numeric or overflowing text gives 0, which the check below refuses.
            int bet;
            int.TryParse(myInput.text, out bet);
            if (bet > 0 && (SingleJPMainScript.Balance - Globals.TotalBet >= bet) && SingleJPMainScript.boolSubmitVal)
            {

                if (SingleJPMainScript.singleBet[currentButton] + bet > Globals.SingleUpperLimitValue)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);

                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.SingleUpperLimitValue);
                    return;
                }
                if (SingleJPMainScript.singleBet[currentButton] == 0)
                {
                    if (Globals.betCount >= Globals.betCountLimit)
                    {
                        myInput.text = string.Empty;
                        myInput.gameObject.SetActive(false);

                        Globals.Server_Error = "Bet Limit reached";
                        MessageBox.Show(Globals.Server_Error);
                        return;
                    }
                    Globals.betCount++;
                }
                SingleJPMainScript.boolSubmitVal = false;

                SingleJPMainScript.TotalBet += bet;
                SingleJPMainScript.singleBet[currentButton] += bet;

                SingleJPMainScript.AddToTripleUndo(new string[] { tag }, new int[] { currentButton }, new int[] { bet });
                GuiUpdateSingleTimerTriple();

            }

            // Text is discarded whether or not it was accepted, and the field is then hidden.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);

    }

}
