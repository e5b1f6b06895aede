/*
 * Handles one cell of a 100-cell double-bet grid, whose stakes live in TripleMainScript.doubleBet,
 * indexed by the cell's numeric GameObject name. A left press adds the selected chip, raised to
 * the minimum when needed. A right press opens a typed-amount input field, and remove mode or the
 * clear button empties the cell. Each successful change updates doubleBet, TotalBet and
 * Globals.betCount, and pushes an undo record through AddToTripleUndo. GUIUpdate then redraws the
 * cell. The row, column and lucky-pick scripts also call GUIUpdate after changing many cells at
 * once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DoubleBetButtonsScript : MonoBehaviour, IPointerDownHandler, IDeselectHandler
{

    #region PUBLIC_VAR
    /// <summary>
    /// Cell index, parsed from the GameObject name in Start. int.Parse throws on a non-numeric
    /// name, and the index must be 0–99 to fit the registry.
    /// </summary>
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    public Button clearButton;
    public InputField inputField;

    /// <summary>
    /// Registry of cells by index, filled in Start. A slot stays null until its cell has started.
    /// </summary>
    public static DoubleBetButtonsScript[] m_doubleButtonScript = new DoubleBetButtonsScript[100];
    #endregion

    #region PRIVATE_VAR
    /// <summary>
    /// Scratch total for the mobile PLAY label. GUIUpdate sets it back to zero after each use.
    /// </summary>
    private int M_val;
    private string STR = string.Empty;
    #endregion

    #region UNITYSCRIPT
    void Start()
    {
        // Only desktop looks up the clear button and input field by child path. On mobile they
        // keep the values set on the component.
        if (!Globals.isMobile)
        {
            clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
            inputField = transform.Find("InputFieldDouble").GetComponent<InputField>();
            clearButton.onClick.AddListener(() =>
            {
                // Clearing is refused while betting is closed.
                if (!Globals.boolInteractable)
                {
                    MessageBox.Show("No More Bets Allowed");
                    return;
                }
                ClearBet();
            });
            // onEndEdit fires both on Enter and when focus is lost. GetInput tells these apart by
            // checking the key state.
            inputField.onEndEdit.AddListener((a) => { GetInput(inputField); });
        }
        m_win = transform.Find("Win");
        ButtonImageTransform = transform.Find("ButtonImage");
        currentButton = int.Parse(gameObject.name);
        m_doubleButtonScript[currentButton] = this;
    }

    #endregion


    #region PUBLIC_FUNCTION

    public void OnPointerDown(PointerEventData eventData)
    {
        // Reset first so the GUIUpdate call at the end refreshes the mobile PLAY total.
        OnToggleClickScript.togleClick = false;
      
        // While betting is closed or an auto-spin loop runs, no bet changes at all, clearing
        // included.
        if (!Globals.boolInteractable||AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }
        // In remove mode, a press with any button clears the cell instead of betting.
        if (TripleMainScript.mainScript.m_removeToggle.isOn)
        {
            ClearBet();
            return;
        }
        // The missing-chip check applies only to the left button, so a right press still opens the
        // input field.
        if (TripleMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Example: chip 5, minimum 10, empty cell. 0 + 5 < 10, so betAmount is 10. If the cell
            // already holds 10, then 10 + 5 passes and 5 is added.
            int betAmount = CheckBetLimit();
            // Free balance is Balance minus the bets already placed this round.
            if ((TripleMainScript.Balance - Globals.TotalBet) >= betAmount)
            {
                // Going over the maximum shows a message and changes nothing. GUIUpdate still runs
                // below.
                if (TripleMainScript.doubleBet[currentButton] + TripleMainScript.chipSelected > Globals.m_trippleDoubleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_trippleDoubleMaxLimit;
                    MessageBox.Show(Globals.Server_Error);
                }
                else
                {
                    // Only a cell going from empty to staked counts toward betCount. Repeated
                    // presses on one cell therefore use one slot of betCountLimit.
                    if (TripleMainScript.doubleBet[currentButton] == 0)
                    {
                        if (Globals.betCount == Globals.betCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show(Globals.Server_Error);
                            return;
                        }
                        else
                        {
                            Globals.betCount++;
                        }
                    }
                    GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);
                    TripleMainScript.doubleBet[currentButton] += betAmount;
                    TripleMainScript.TotalBet += betAmount;
                    // Undo gets a one-cell record: this object's tag, the cell index and the
                    // positive amount added.
                    TripleMainScript.AddToTripleUndo(new[] { tag }, new[] { currentButton }, new[] { betAmount });
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show(Globals.Server_Error);
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if ((TripleMainScript.doubleBet[currentButton] == 0) && Globals.betCount == Globals.betCountLimit)
            {
                Globals.Server_Error = "Bet Limit reached";
                MessageBox.Show("Bet Limit reached");
                return;
            }
            // Only one typed-amount field is open at a time. The last opened field is hidden
            // before this one is shown and selected.
            if (TripleMainScript.previousGameObject != null && TripleMainScript.previousGameObject != gameObject)
            {
                TripleMainScript.previousGameObject.SetActive(false);
            }
            inputField.gameObject.SetActive(true);

            Globals.currentInputField = inputField.GetComponent<InputField>();

            TripleMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);
            TripleMainScript.previousGameObject = inputField.gameObject;
        }
        GUIUpdate();
    }

    /// <summary>
    /// Returns the stake to add: the minimum itself when the cell plus the chip would stay under
    /// it, otherwise the chip. The message is shown whenever the minimum is used.
    /// </summary>
    private int CheckBetLimit()
    {
        if (TripleMainScript.doubleBet[currentButton] + TripleMainScript.chipSelected < Globals.m_trippleDoubleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
            return (int)Globals.m_trippleDoubleMinLimit;
        }
        else
        {
            return TripleMainScript.chipSelected;
        }
    }
    /// <summary>
    /// Only warns; a total under the minimum is kept.
    /// </summary>
    public void OnDeselect(BaseEventData data)
    {
        // An empty cell is skipped, so leaving an unstaked cell never warns.
        if(TripleMainScript.doubleBet[currentButton] != 0)
        {
            if (TripleMainScript.doubleBet[currentButton] < Globals.m_trippleDoubleMinLimit)
            {
                MessageBox.Show("Lower Limit is " + Globals.m_trippleDoubleMinLimit);
            }
        }
    }

    #endregion


    #region CLEAR_BET
    /// <summary>
    /// Redraws this cell from doubleBet: the stake image (shown only for a non-zero stake), its
    /// label and the remove-mode overlay. On mobile it also redraws the grid summary image and the
    /// PLAY total.
    /// </summary>
    public void GUIUpdate()
    {
        (ButtonImageTransform).gameObject.SetActive(TripleMainScript.doubleBet[currentButton] != 0);

        // Desktop hides the cell's win marker on every redraw, reaching it through the registry.
        if (!Globals.isMobile)
            (m_doubleButtonScript[currentButton].m_win).gameObject.SetActive(false);

        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TripleMainScript.doubleBet[currentButton].ToString();

        // Mobile and desktop use differently named overlay children. Each is shown while remove
        // mode is on.
        if (TripleMainScript.mainScript && Globals.isMobile)
        {
            ButtonImageTransform.Find("Overlay").gameObject.SetActive(TripleMainScript.mainScript.m_removeToggle.isOn);
        }
        else if (!Globals.isMobile && TripleMainScript.mainScript)
        {
            ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(TripleMainScript.mainScript.m_removeToggle.isOn);

        }

        if (Globals.isMobile)
        {
            // The summary image follows the whole grid, not just this cell: it is shown if any
            // cell is staked and hidden when none is.
            for (int i = 0; i < TripleMainScript.doubleBet.Length; i++)
            {
                if (TripleMainScript.doubleBet[i] != 0)
                {
                    TripleMainScript.mainScript.m_doubleBetimg.gameObject.SetActive(true);
                }
            }
            var doBetValue = from s in TripleMainScript.doubleBet.Select(s => s)
                             where s != 0
                             select s;
            int DataCount = doBetValue.Count();
            if (DataCount == 0)
            {
                TripleMainScript.mainScript.m_doubleBetimg.gameObject.SetActive(false);
            }
        }
        // Sums every stake into M_val. For example, cells holding 10 and 20 give PLAY:30. The
        // block is skipped while togleClick is true, which is why callers reset that flag before
        // redrawing.
        if (TripleMainScript.mainScript.m_doublePlayText != null && OnToggleClickScript.togleClick == false&&Globals.isMobile)
        {
            for (int i = 0; i < TripleMainScript.doubleBet.Length; i++)
            {
                if (TripleMainScript.doubleBet[i] != 0)
                {
                    M_val += TripleMainScript.doubleBet[i];
                }
                TripleMainScript.mainScript.m_doublePlayText.text = "PLAY:" + M_val.ToString();
            }
            // Reset so the next call does not add onto this total.
            M_val = 0;
        }
    }

    /// <summary>
    /// The negative entry lets undo restore the cleared stake. betCount drops only when the cell
    /// held a stake.
    /// </summary>
    public void ClearBet()
    {
        OnToggleClickScript.togleClick = false;
        // During an auto-spin loop nothing is cleared or recorded.
        if (AutoSpinControler.thisObj.loop)
        {
            return;
        }
        // The record must be pushed before the cell is zeroed, because it reads the current stake.
        // An empty cell yields a zero entry.
        TripleMainScript.AddToTripleUndo(new[] { tag }, new[] { currentButton }, new[] { -TripleMainScript.doubleBet[currentButton] });
        if (TripleMainScript.doubleBet[currentButton] != 0)
            Globals.betCount--;
        TripleMainScript.TotalBet -= TripleMainScript.doubleBet[currentButton];
        TripleMainScript.doubleBet[currentButton] = 0;
        // When the last stake on the table is gone, the double-up button is swapped for the
        // last-bet button.
        if (TripleMainScript.mainScript.m_doubleUpButton.interactable && TripleMainScript.TotalBet == 0)
        {
            TripleMainScript.mainScript.m_doubleUpButton.interactable = false;
            TripleMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            TripleMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            TripleMainScript.mainScript.m_lastBetButton.interactable = true;
        }
        GUIUpdate();
    }
    #endregion


    /// <summary>
    /// Applies a typed amount when editing ends, but only if Return or keypad Enter was pressed
    /// this frame. Ending the edit by clicking away discards the text. The field is hidden at the
    /// end either way.
    /// </summary>
    public void GetInput(InputField myInput)
    {
        if (myInput.text != string.Empty)
        {
            TripleMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);

            // int.Parse throws on text that is not a whole number.
            int num = int.Parse(myInput.text);
            if (num > 0 && (TripleMainScript.Balance - Globals.TotalBet) >= num && TripleMainScript.boolSubmitVal)
            {
                // With a maximum of 100: an empty cell with 150 typed fails this test, and 0 + 150
                // > 100 then rejects it. A cell of 40 with 70 typed gives 110 and is rejected too.
                // An accepted amount into an empty cell takes a new betCount slot.
                if (TripleMainScript.doubleBet[currentButton] == 0 && num <= Globals.m_trippleDoubleMaxLimit)
                {
                    Globals.betCount++;
                }
                else if (TripleMainScript.doubleBet[currentButton] + num > Globals.m_trippleDoubleMaxLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_trippleDoubleMaxLimit);
                    return;
                }
                // Cleared so a later end-edit without Enter is not accepted.
                TripleMainScript.boolSubmitVal = false;
                TripleMainScript.TotalBet += num;
                TripleMainScript.doubleBet[currentButton] += num;
                TripleMainScript.AddToTripleUndo(new[] { tag }, new[] { currentButton }, new[] { num });
                GUIUpdate();
            }
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);
    }
}
