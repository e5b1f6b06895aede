/*
 * Places, clears and labels bets on the triple-number grid, storing stakes in
 * TripleMainScript.trippleBet at the index given by the button's name plus the static paneSelected
 * offset. Each button registers in TripleMainScript.m_trippleBUtScript under its name and
 * recomputes currentButton and its zero-padded label on every GUIUpdate. Changing paneSelected and
 * redrawing therefore points the same objects at another block of numbers. A left press adds the
 * chip, raised to the minimum when needed; a right press opens a typed-amount field handled by
 * GetInput; the remove toggle turns presses into ClearBet. Stake changes also move TotalBet and
 * Globals.betCount and are logged with AddToTripleUndo.
 */
using Kimaya.Math;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrippleBetButtonScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Cell index into trippleBet, equal to the name plus paneSelected, e.g. name "5" with
    /// paneSelected 200 gives 205.
    /// </summary>
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    public Button clearButton;
    public InputField inputField;
    /// <summary>
    /// One offset shared by every triple button, the horizontal column buttons included.
    /// </summary>
    public static int paneSelected = 0;
    private int M_val;

    // Use this for initialization
    void Start()
    {
        // Every Start sets the shared offset back to 0, so the grid begins on the first block of
        // numbers.
        paneSelected = 0;
        if (!Globals.isMobile)
        {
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
        inputField.onEndEdit.AddListener((string a) =>
        {
            GetInput(inputField);
        });
        }
        ButtonImageTransform = transform.Find("ButtonImage");
        // Recomputed in GUIUpdate as well, so a later paneSelected change takes effect on the next
        // redraw.
        currentButton = int.Parse(gameObject.name) + paneSelected;

        m_win = transform.Find("Win");

        // Drawing at Start makes the three-digit label and any existing stake visible before the
        // first click.
        GUIUpdate();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnToggleClickScript.togleClick = false;
        // checks if there is a line open to bet on, if not it won't allow a place bet and returns an alert
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // Here the chip check comes before the remove toggle, so with no chip selected a left
        // press is rejected even in remove mode.
        if (TripleMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            MessageBox.Show(Globals.Server_Error = "Please select a chip");
            return;
        }

        if (TripleMainScript.mainScript.m_removeToggle.isOn)
        {
            ClearBet();
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left)
        {

            int amount = CheckBetLimit();

            if ((TripleMainScript.Balance - Globals.TotalBet) >= amount)
            {
                // The maximum is tested with the chip value, not the possibly raised amount from
                // CheckBetLimit.
                if (TripleMainScript.trippleBet[currentButton] + TripleMainScript.chipSelected > Globals.m_trippleMaxLimit)
                {
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_trippleMaxLimit);
                }
                else
                {
                    // A first stake on an empty cell takes a bet slot and is refused once betCount
                    // equals betCountLimit.
                    if (TripleMainScript.trippleBet[currentButton] == 0)
                    {
                        if (Globals.betCount == Globals.betCountLimit)
                        {
                            MessageBox.Show(Globals.Server_Error = "Bet Limit reached");
                            return;
                        }
                        Globals.betCount++;
                    }

                    GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);


                    TripleMainScript.trippleBet[currentButton] += amount;
                    TripleMainScript.TotalBet += amount;
                    // Logs a single entry with this cell's index and the positive amount added.
                    TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { amount });
                }

            }
            else
            {
                MessageBox.Show(Globals.Server_Error = "Low Points");
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {

            if (TripleMainScript.trippleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
            {
                Globals.Server_Error = "Bet Limit reached";
                MessageBox.Show("Bet Limit reached");
                return;
            }

            if (TripleMainScript.previousGameObject != null && TripleMainScript.previousGameObject != gameObject)
            {
                TripleMainScript.previousGameObject.SetActive(false);
            }

            // This runs on mobile as well, so inputField must be set there even though Start does
            // not look it up.
            inputField.gameObject.SetActive(true);

            Globals.currentInputField = inputField;

            TripleMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);

            // Remembers the open field so the next right press on any triple or single button can
            // hide it.
            TripleMainScript.previousGameObject = inputField.gameObject;
        }

        GUIUpdate();
    }
    /// <summary>
    /// Same rule as the single buttons, using the triple minimum: stake 0, chip 5, minimum 10
    /// returns 10.
    /// </summary>
    private int CheckBetLimit()
    {

        if ((TripleMainScript.trippleBet[currentButton] + TripleMainScript.chipSelected) < Globals.m_trippleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_trippleMinLimit);
            return (int)Globals.m_trippleMinLimit;
        }
        return TripleMainScript.chipSelected;
    }


    public void GUIUpdate()
    {
        currentButton = int.Parse(gameObject.name) + paneSelected;


        // The registry is keyed by the button name, not by currentButton, so each on-screen button
        // keeps one slot whatever pane is selected.
        TripleMainScript.m_trippleBUtScript[int.Parse(gameObject.name)] = this;

        string childText = Globals.isMobile ? "TrippleButtonText" : "Text";
        var text = transform.Find(childText).GetComponent<Text>();
        // Pads to three digits: 7 becomes "007", 42 becomes "042", 305 stays "305".
        var textName = currentButton < 10 ? "00" + currentButton.ToString() :
            (currentButton >= 10 && currentButton < 100) ? "0" + currentButton.ToString() : currentButton.ToString();
        transform.Find("ButtonImage/ButtonLabel").GetComponent<Text>().text = textName;
        text.text = textName;
        // The stake image is shown only while this cell holds a nonzero stake.
        ButtonImageTransform.gameObject.SetActive(TripleMainScript.trippleBet[currentButton] == 0 ? false : true);

        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TripleMainScript.trippleBet[currentButton].ToString();

        // Each link is null-checked before the win marker is hidden, as m_win is looked up only in
        // Start.
        if (TripleMainScript.m_trippleBUtScript[int.Parse(gameObject.name)] != null)
        {
            if (TripleMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win != null)
            {
                if (TripleMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win.gameObject != null)
                {
                    TripleMainScript.m_trippleBUtScript[int.Parse(gameObject.name)].m_win.gameObject.SetActive(false);
                }
            }
        }

        if (Globals.isMobile)
        {
            if (TripleMainScript.mainScript)
                ButtonImageTransform.Find("Overlay").gameObject.SetActive(TripleMainScript.mainScript.m_removeToggle.isOn);
        }
        else
        {
            if (TripleMainScript.mainScript)
                ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(TripleMainScript.mainScript.m_removeToggle.isOn);
        }


        // On mobile the triple summary image is on while any triple stake is nonzero and off once
        // all are zero.
        if (Globals.isMobile)
        {
            for (int i = 0; i < TripleMainScript.trippleBet.Length; i++)
            {
                if (TripleMainScript.trippleBet[i] != 0)
                {
                    TripleMainScript.mainScript.m_tripleBetimg.gameObject.SetActive(true);
                }

            }

            IEnumerable<int> query = from s in TripleMainScript.trippleBet
                                     select s;
            int count = query.Count(v => v != 0);

            if (count == 0)
            {
                TripleMainScript.mainScript.m_tripleBetimg.gameObject.SetActive(false);
            }


        }
        // PLAY total over all triple stakes, e.g. 10 on 007 and 30 on 123 give "PLAY:40"; skipped
        // while togleClick is true.
        if (TripleMainScript.mainScript.m_tripplePlayText != null && OnToggleClickScript.togleClick != true && Globals.isMobile)
        {
            for (int i = 0; i < TripleMainScript.trippleBet.Length; i++)
            {
                if (TripleMainScript.trippleBet[i] != 0)
                {

                    M_val += TripleMainScript.trippleBet[i];
                }
                TripleMainScript.mainScript.m_tripplePlayText.text = "PLAY:" + M_val.ToString();
            }
            M_val = 0;

        }



    }
    /// <summary>
    /// Logs the negative stake before zeroing so undo can restore it; visibility is then set by
    /// GUIUpdate from the zero stake.
    /// </summary>
    public void ClearBet()
    {
        OnToggleClickScript.togleClick = false;

        if (AutoSpinControler.thisObj.loop)
        {
            return;

        }
        TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { -TripleMainScript.trippleBet[currentButton] });
        if (TripleMainScript.trippleBet[currentButton] != 0)
        {
            Globals.betCount--;
        }
        TripleMainScript.TotalBet -= TripleMainScript.trippleBet[currentButton];
        TripleMainScript.trippleBet[currentButton] = 0;

        // Once the total bet reaches zero, the double-up button gives way to the last-bet button.
        if (TripleMainScript.mainScript.m_doubleUpButton.interactable && TripleMainScript.TotalBet == 0)
        {
            TripleMainScript.mainScript.m_doubleUpButton.interactable = false;
            TripleMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            TripleMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            TripleMainScript.mainScript.m_lastBetButton.interactable = true;
        }
        GUIUpdate();
    }
    public void GetInput(InputField myInput)
    {
        if (myInput.text != string.Empty)
        {
            // Only a Return or keypad Enter press during onEndEdit commits the amount; losing
            // focus discards it.
            TripleMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);
            int amount = int.Parse(myInput.text);
            if (amount > 0 && (TripleMainScript.Balance - Globals.TotalBet) >= amount && TripleMainScript.boolSubmitVal)
            {
                // Going over the triple maximum clears and hides the field with nothing added.
                if (TripleMainScript.trippleBet[currentButton] + amount > Globals.m_trippleMaxLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.m_trippleMaxLimit);
                    return;
                }
                // No betCountLimit check here; it was made when the right press opened the field.
                if (TripleMainScript.trippleBet[currentButton] == 0)
                {
                    Globals.betCount++;
                }
                TripleMainScript.boolSubmitVal = false;
                TripleMainScript.TotalBet += amount;
                TripleMainScript.trippleBet[currentButton] += amount;
                TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { amount });

                GUIUpdate();
            }
            // The field is emptied and then hidden on every path that does not return early.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);

    }

}
