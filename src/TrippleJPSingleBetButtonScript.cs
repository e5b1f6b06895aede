/*
 * Handles one single-bet cell of TrippleJPMainScript.singleBet. A left click adds the chip to this
 * cell's stake, another button opens a typed-amount input field off mobile, and the remove toggle
 * or clear button wipes the stake. Each change updates TotalBet and Globals.betCount together and
 * is logged through AddToTripleUndo with the object's tag. Start has to run before GUIUpdate,
 * because it finds the child transforms and registers the instance in the static array that
 * GUIUpdate reads. GetInput is wired to the field's end-edit event.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrippleJPSingleBetButtonScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Indexed by currentButton, so the names must be 0 to 9; each instance registers itself in
    /// Start.
    /// </summary>
    public static TrippleJPSingleBetButtonScript[] m_singleBUtScript = new TrippleJPSingleBetButtonScript[10];
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    public Button clearButton;
    public InputField inputField;
    public Image m_singleTimerimg;
    /// <summary>
    /// Running sum for the mobile PLAY label; it is set back to 0 after each use.
    /// </summary>
    private int M_val;
    private string STR = string.Empty;

    // Use this for initialization
    private void Start()
    {
        // Off mobile, the clear button and input field are looked up by path and wired; on mobile
        // neither lookup nor listeners happen here.
        if (!Globals.isMobile)
        {
            clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
            inputField = transform.Find("InputFieldSingle").GetComponent<InputField>();

            // The clear button checks only boolInteractable; ClearBet itself returns during an
            // auto-spin loop.
            clearButton.onClick.AddListener(() =>
            {
                if (!Globals.boolInteractable)
                {
                    MessageBox.Show("No More Bets Allowed");
                    return;
                }
                ClearBet();
            });
            inputField.onEndEdit.AddListener((a) => { GetInput(inputField); });
        }
        m_win = transform.Find("Win");
        ButtonImageTransform = transform.Find("ButtonImage");
        currentButton = int.Parse(gameObject.name);

        m_singleBUtScript[currentButton] = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Reset before the guards, so even a refused click clears togleClick.
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // With the remove toggle on, any button clears the cell, before the chip check.
        if (TrippleJPMainScript.mainScript.m_removeToggle.isOn)
        {
            ClearBet();
            return;
        }

        if (TrippleJPMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Example: minimum 10, stake 0, chip 5: 0+5 < 10, so 10 is placed.
            var chip = CheckBetLimit();
            // Only this stake is compared with the balance; earlier bets are not subtracted.
            if (TrippleJPMainScript.Balance >= chip)
            {
                // The maximum is tested with the selected chip, not with the stake CheckBetLimit
                // may have raised.
                if (TrippleJPMainScript.singleBet[currentButton] + TrippleJPMainScript.chipSelected > Globals.m_trippleSingleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_trippleSingleMaxLimit;
                    MessageBox.Show(Globals.Server_Error);
                }
                else
                {
                    // Only a cell going from empty to filled counts, so a full count still lets
                    // existing stakes grow.
                    if (TrippleJPMainScript.singleBet[currentButton] == 0)
                    {
                        if (Globals.betCount == Globals.betCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show(Globals.Server_Error);
                            return;
                        }
                        Globals.betCount++;
                    }
                    GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);
                    TrippleJPMainScript.singleBet[currentButton] += chip;
                    TrippleJPMainScript.TotalBet += chip;
                    TrippleJPMainScript.AddToTripleUndo(new[] {tag}, new[] {currentButton}, new[] {chip});
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show(Globals.Server_Error);
            }
        }
        else
        {
            // Non-left click: an empty cell cannot take a typed bet when the count is full, so the
            // field is not opened.
            if (TrippleJPMainScript.singleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
            {
                Globals.Server_Error = "Bet Limit reached";
                MessageBox.Show(Globals.Server_Error);
                return;
            }
            // Hides the field opened by an earlier cell, so one field shows at a time.
            if (TrippleJPMainScript.previousGameObject != null)
                TrippleJPMainScript.previousGameObject.SetActive(false);

            if (!Globals.isMobile)
            {
                inputField.gameObject.SetActive(true);
                Globals.currentInputField = inputField;
                TrippleJPMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);
                TrippleJPMainScript.previousGameObject = inputField.gameObject;
            }
        }
        // Runs after placing, after a balance or maximum refusal and after opening the field; the
        // early returns skip it.
        GUIUpdate();
    }

    private int CheckBetLimit()
    {
        if (TrippleJPMainScript.singleBet[currentButton] + TrippleJPMainScript.chipSelected < Globals.m_trippleSingleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_trippleSingleMinLimit);
            return (int) Globals.m_trippleSingleMinLimit;
        }
        return TrippleJPMainScript.chipSelected;
    }

    public void GUIUpdate()
    {
        // The bet image shows only while this cell holds a stake.
        ButtonImageTransform.gameObject.SetActive(TrippleJPMainScript.singleBet[currentButton] != 0);
        // Off mobile, each refresh hides this cell's win marker through the static array.
        if (!Globals.isMobile)
            m_singleBUtScript[currentButton].m_win.gameObject.SetActive(false);
        
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TrippleJPMainScript.singleBet[currentButton].ToString();
        if (Globals.isMobile && TrippleJPMainScript.mainScript)
            ButtonImageTransform.Find("Overlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn);
        else if (!Globals.isMobile && TrippleJPMainScript.mainScript)
            ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn);

        // On mobile the shared single-bet image turns on when this cell holds a stake and off when
        // every singleBet entry is zero; otherwise it keeps its state.
        if (Globals.isMobile)
        {
            for (var i = 0; i < TrippleJPMainScript.singleBet.Length; i++)
            {
                if (TrippleJPMainScript.singleBet[currentButton] != 0)
                {
                    TrippleJPMainScript.mainScript.m_singleBetimg.gameObject.SetActive(true);
                }
            }
            var singles = from s in TrippleJPMainScript.singleBet select s;
            var count = singles.Count(v => v != 0);
            if (count == 0)
            {
                TrippleJPMainScript.mainScript.m_singleBetimg.gameObject.SetActive(false);
            }
        }

        // The label is rewritten inside the loop and ends with the full sum, e.g. stakes 10 and 20
        // give PLAY:30; while togleClick is set the label is left alone.
        if (TrippleJPMainScript.mainScript.m_singleplayText != null && !TrippleJPOnToggleClickScript.togleClick && Globals.isMobile)
        {
            for (var j = 0; j < TrippleJPMainScript.singleBet.Length; j++)
            {
                if (TrippleJPMainScript.singleBet[j] != 0)
                {
                    M_val = M_val + TrippleJPMainScript.singleBet[j];
                }
                TrippleJPMainScript.mainScript.m_singleplayText.text = "PLAY:" + M_val.ToString();
            }
            // Reset so the next refresh sums from zero.
            M_val = 0;
        }
    }
	
    public void ClearBet()
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (AutoSpinControler.thisObj.loop) return;

        // The undo entry must be made before zeroing, since it needs the old stake as a negative;
        // it is added even when the stake is already 0.
        TrippleJPMainScript.AddToTripleUndo(new[] {tag}, new[] {currentButton}, new[] {-TrippleJPMainScript.singleBet[currentButton]});
        if (TrippleJPMainScript.singleBet[currentButton] != 0)
            Globals.betCount--;
        TrippleJPMainScript.TotalBet -= TrippleJPMainScript.singleBet[currentButton];
        TrippleJPMainScript.singleBet[currentButton] = 0;
        // Child 1 is hidden here; GUIUpdate below then sets ButtonImage from the zeroed stake.
        transform.GetChild(1).gameObject.SetActive(false);
        // When clearing leaves no bets at all, the double-up button is swapped for the last-bet
        // button.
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
            // True only when Enter or keypad Enter went down this frame, so leaving the field any
            // other way discards the text.
            TrippleJPMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);
            // The text must be a whole number for int.Parse to succeed.
            int input = int.Parse(myInput.text);
            // Unlike a chip click, this balance test subtracts Globals.TotalBet, e.g. balance 100
            // and total bet 80 allow at most 20.
            if (input > 0 && (TrippleJPMainScript.Balance - Globals.TotalBet >= input) && TrippleJPMainScript.boolSubmitVal)
            {
                // The maximum and minimum stake are checked first; a new digit then adds to the
                // bet count.
                if (TrippleJPMainScript.singleBet[currentButton] + input > Globals.m_trippleSingleMaxLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_trippleSingleMaxLimit);
                    return;
                }
                // Example: minimum 10, stake 0: an input of 5 is refused, while with a stake of 8
                // the same 5 is accepted.
                if (TrippleJPMainScript.singleBet[currentButton] + input < Globals.m_trippleSingleMinLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show("Lower Limit is " + Globals.m_trippleSingleMinLimit);
                    return;
                }
                if (TrippleJPMainScript.singleBet[currentButton] == 0)
                    Globals.betCount++;
                // Cleared once the amount is accepted.
                TrippleJPMainScript.boolSubmitVal = false;
                TrippleJPMainScript.TotalBet += input;
                TrippleJPMainScript.singleBet[currentButton] += input;
                TrippleJPMainScript.AddToTripleUndo(new[] {tag}, new[] {currentButton}, new[] {input});
                GUIUpdate();
            }
            // Accepted or not, the text is emptied and, below, the field hidden.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);
    }
}
