/*
 * Runs one cell of the triple-number betting grid. A left click adds the selected chip to this
 * cell's entry in the shared TrippleJPMainScript.trippleBet array, raised to the minimum stake
 * when it would fall short. A right click opens a field for typing a stake, and in remove mode a
 * click clears the cell. The cell's array index is its GameObject name parsed as an integer plus
 * the static paneSelected offset, so one button stands for a different number on each pane. Every
 * change updates TotalBet, Globals.betCount and the undo history, then GUIUpdate redraws the
 * label, stake and overlays.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; 
using System.Linq;

public class TrippleJPBetButtonScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Index into trippleBet, recomputed in GUIUpdate; e.g. a button named "37" with paneSelected
    /// 200 gives 237.
    /// </summary>
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    /// <summary>
    /// Pane offset shared by every grid button and set in steps of 100 by
    /// TrippleJPPaneSelectedScript; each Start resets it to 0.
    /// </summary>
    public static int paneSelected = 0;
    /// <summary>
    /// Scratch sum for the mobile PLAY text, set back to 0 after each refresh.
    /// </summary>
    int M_val;
    public Button clearButton;
    public InputField inputField;


    void Start()
    {
        
        paneSelected = 0;
        if (!Globals.isMobile)
        {
            // These lookups by child path run only on non-mobile builds; on mobile the fields keep
            // whatever the inspector assigned.
            clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
            inputField = transform.Find("InputFieldTriple").GetComponent<InputField>();

            clearButton.onClick.AddListener(() =>
            {
                if (!Globals.boolInteractable)
                {
                    MessageBox.Show("No More Bets Allowed");
                    return;
                }
                ClearBet();
            });
            // onEndEdit also fires when focus leaves the field, so GetInput itself decides whether
            // this was a submit.
            inputField.onEndEdit.AddListener((a) => GetInput(inputField));
        }
            ButtonImageTransform = transform.Find("ButtonImage");
            // Start looks up ButtonImageTransform before calling GUIUpdate, which dereferences it.
            currentButton = int.Parse(gameObject.name) + paneSelected;
            m_win = transform.Find("Win");
            GUIUpdate();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Clearing this flag lets GUIUpdate rewrite the PLAY total for this click.
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // Only a left click needs a chip, so a right click can open the typed-stake field with no
        // chip selected.
        if (TrippleJPMainScript.chipSelected == 0 && (eventData.button == PointerEventData.InputButton.Left))
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show("Please select a chip");
            return;
        }

        // Remove mode clears the cell whichever mouse button was pressed.
        if (TrippleJPMainScript.mainScript.m_removeToggle.isOn)
        {
            ClearBet();
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            int bet = CheckBetLimit();

            // Balance is compared with this single stake only, not with Balance minus the stakes
            // already placed.
            if (TrippleJPMainScript.Balance >= bet)
            {
                // The upper-limit test adds chipSelected; e.g. stake 95, chip 10 and max 100 give
                // 105, so the click is refused.
                if (TrippleJPMainScript.trippleBet[currentButton] + TrippleJPMainScript.chipSelected > Globals.m_trippleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_trippleMaxLimit;
                    MessageBox.Show("You Reached to " + Globals.m_trippleMaxLimit);
                }
                else
                {
                    // betCount counts cells holding a stake, so only a cell's first stake
                    // increments it and meets the betCountLimit check.
                    if (TrippleJPMainScript.trippleBet[currentButton] == 0)
                    {
                        if (Globals.betCount == Globals.betCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached";
                            MessageBox.Show("Bet Limit reached");
                            return;
                        }
                        Globals.betCount++;
                    }

                    GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.m_clip);

                    TrippleJPMainScript.trippleBet[currentButton] += bet;
                    TrippleJPMainScript.TotalBet += bet;

                    // Undo entries are parallel arrays of tag, cell index and signed amount.
                    TrippleJPMainScript.AddToTripleUndo(new string[] { tag },
                        new int[] { currentButton },
                        new int[] { bet });
                }
            }
            else
            {
                Globals.Server_Error = "Low Points";
                MessageBox.Show("Low Points");
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            // A typed stake on an empty cell would occupy a new cell, so it is refused when the
            // count is already at the limit.
            if (TrippleJPMainScript.trippleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
            {
                Globals.Server_Error = "Bet Limit reached";
                MessageBox.Show("Bet Limit reached");
                return;
            }

            // Hides the previously opened input field so only one is open at a time.
            if (TrippleJPMainScript.previousGameObject != null && TrippleJPMainScript.previousGameObject != gameObject)
            {
                TrippleJPMainScript.previousGameObject.SetActive(false);
            }
            inputField.gameObject.SetActive(true);
            Globals.currentInputField = inputField;
            TrippleJPMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);
            TrippleJPMainScript.previousGameObject = inputField.gameObject;
        }

        // Runs after every branch that does not return early, including the limit and low-points
        // messages.
        GUIUpdate();
    }

    /// <summary>
    /// Returns the minimum limit when the current stake plus the chip falls short of it, otherwise
    /// the chip. For example, with min 10 and chip 5, a stake of 0 gives 10 (with a message), while
    /// a stake of 5 gives 5.
    /// </summary>
    int CheckBetLimit()
    {
        if (TrippleJPMainScript.trippleBet[currentButton] + TrippleJPMainScript.chipSelected < Globals.m_trippleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
            return (int)Globals.m_trippleMinLimit;
        }

        return TrippleJPMainScript.chipSelected;
    }
    public void GUIUpdate()
    {
        currentButton = int.Parse(gameObject.name) + paneSelected;
        // The slot is keyed by the bare name, without the pane offset, so it always holds the
        // physical button.
        TrippleJPMainScript.m_trippleBUtScript[int.Parse(gameObject.name)] = this;
        string allocation = Globals.isMobile ? "TrippleButtonText" : "Text";
        Text buttonNumberText = transform.Find(allocation).GetComponent<Text>();
        // Zero-pads to three digits: 7 becomes "007", 42 becomes "042", 237 stays "237".
        string number = currentButton < 10 ? "00" + currentButton.ToString() : currentButton >= 10 && currentButton < 100 ? "0" + currentButton.ToString() : currentButton.ToString();
        transform.Find("ButtonImage/ButtonLabel").GetComponent<Text>().text = number;
        buttonNumberText.text = number;
        ButtonImageTransform.gameObject.SetActive(TrippleJPMainScript.trippleBet[currentButton] == 0 ? false : true);
        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TrippleJPMainScript.trippleBet[currentButton].ToString();
        // Every refresh hides this button's win marker.
        if((TrippleJPMainScript.m_trippleBUtScript[int.Parse(gameObject.name)] != null) && (TrippleJPMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win != null) && ( TrippleJPMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win.gameObject!=null))
        {
            TrippleJPMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win.gameObject.SetActive(false);

        }
        if (Globals.isMobile && TrippleJPMainScript.mainScript)
        {
            // The overlay mirrors the remove toggle so cells show they will be cleared on click.
            ButtonImageTransform.Find("Overlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn);

        }
        else if (!Globals.isMobile && TrippleJPMainScript.mainScript)
        {
            ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(TrippleJPMainScript.mainScript.m_removeToggle.isOn);
        }

        if (Globals.isMobile)
        {
            // On mobile the triple-bet image is shown if any cell holds a stake and hidden when
            // the count of non-zero cells is 0.
            for (int i = 0; i < TrippleJPMainScript.trippleBet.Length; i++)
            {
                if (TrippleJPMainScript.trippleBet[i] != 0)
                {
                    TrippleJPMainScript.mainScript.m_tripleBetimg.gameObject.SetActive(true);
                }
            }
            IEnumerable<int> haha1 = TrippleJPMainScript.trippleBet.Select(s => s);
            int count = haha1.Count(v => v != 0);
            if (count == 0)
            {
                TrippleJPMainScript.mainScript.m_tripleBetimg.gameObject.SetActive(false);
            }
        }
        // Skipped when togleClick is true, leaving the PLAY text as the toggle script set it.
        if (TrippleJPMainScript.mainScript.m_tripplePlayText != null && !TrippleJPOnToggleClickScript.togleClick)
        { 
            if(Globals.isMobile )
            {
               
                    for (int i = 0; i < TrippleJPMainScript.trippleBet.Length; i++)
                    {
                        if (TrippleJPMainScript.trippleBet[i] != 0)
                        {
                            M_val = M_val + TrippleJPMainScript.trippleBet[i];
                        }
                        // The text is rewritten on every pass; after the last pass it holds the
                        // sum of all stakes.
                        TrippleJPMainScript.mainScript.m_tripplePlayText.text = "PLAY:" + M_val.ToString();
                    }
                    M_val = 0;
                
            }
        }
    }
    /// <summary>
    /// Does nothing during an auto-spin loop.
    /// </summary>
    public void ClearBet()
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (AutoSpinControler.thisObj.loop)
        {
            return;
        }

        // The undo entry holds the negated stake and is recorded before the cell is zeroed; an
        // empty cell adds an entry of 0.
        TrippleJPMainScript.AddToTripleUndo(new string[] { tag },
            new int[] { currentButton },
             new int[] { -TrippleJPMainScript.trippleBet[currentButton] });

        if (TrippleJPMainScript.trippleBet[currentButton] != 0)
        {
            // Decrements only when the cell held a stake, matching the increment on a cell's first
            // stake.
            Globals.betCount--;
        }
        TrippleJPMainScript.TotalBet -= TrippleJPMainScript.trippleBet[currentButton];
        TrippleJPMainScript.trippleBet[currentButton] = 0;

        // When the total reaches 0 while double-up is active, the double-up button is swapped for
        // the last-bet button.
        if (TrippleJPMainScript.mainScript.m_doubleUpButton.interactable && TrippleJPMainScript.TotalBet == 0)
        {
            TrippleJPMainScript.mainScript.m_doubleUpButton.interactable = false;
            TrippleJPMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            TrippleJPMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            TrippleJPMainScript.mainScript.m_lastBetButton.interactable = true;
        }

        GUIUpdate();
    }

    /// <summary>
    /// Handles a typed stake when the field's edit ends, and hides the field afterwards.
    /// </summary>
    public void GetInput(InputField myInput)
    {
        if(myInput.text != string.Empty)
        {
            // True only if Return or keypad Enter went down in this frame, so leaving the field by
            // clicking elsewhere places no bet.
            TrippleJPMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);

            // int.Parse throws on text that is not an integer or does not fit in an int.
            int bet = int.Parse(myInput.text);
            // The stake must be positive and no more than Balance minus Globals.TotalBet.
            if (bet > 0 && (TrippleJPMainScript.Balance - Globals.TotalBet) >= bet && TrippleJPMainScript.boolSubmitVal)
            {
                // The limit checks run before the count changes, so every typed stake is checked
                // against m_trippleMaxLimit and m_trippleMinLimit.
                if (TrippleJPMainScript.trippleBet[currentButton] + bet > Globals.m_trippleMaxLimit)
                {
                myInput.text = string.Empty;
                myInput.gameObject.SetActive(false);
                Globals.Server_Error = "You Reached to " + Globals.m_trippleMaxLimit;
                    MessageBox.Show("You Reached to " + Globals.m_trippleMaxLimit);
                return;
                }
                if (TrippleJPMainScript.trippleBet[currentButton] + bet < Globals.m_trippleMinLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
                    return;
                }
                if (TrippleJPMainScript.trippleBet[currentButton] == 0)
                {
                    Globals.betCount++;
                }
                // Resets the shared submit flag only after a stake is accepted.
                TrippleJPMainScript.boolSubmitVal = false;

                TrippleJPMainScript.TotalBet += bet;
                TrippleJPMainScript.trippleBet[currentButton] += bet;


                TrippleJPMainScript.AddToTripleUndo(new string[] { tag },
                    new int[] { currentButton }, new int[] { bet });

                GUIUpdate();
            }
            // The field is cleared and hidden on every remaining path; the limit failures above do
            // this themselves before returning.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);
    }

}
