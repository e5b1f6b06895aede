/*
 * Places, clears and redraws a player's stake on one single-number button. The stakes live in
 * TripleMainScript.singleBet, and each change also updates TripleMainScript.TotalBet and
 * Globals.betCount. Start wires the desktop clear button and typed-amount field, takes the button
 * index from the GameObject name and registers the instance in the static m_singleBUtScript table.
 * A left press adds the selected chip, raised to the minimum when needed, and a right press opens
 * the input field, whose GetInput handler adds a typed amount. Each stake change is logged through
 * AddToTripleUndo and followed by GUIUpdate, which redraws the stake, the delete overlay and, on
 * mobile, the summary image and PLAY total.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SingleBetButtonScript : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Index into TripleMainScript.singleBet and m_singleBUtScript, parsed from the GameObject name
    /// in Start, so each button must be named by a plain integer that fits both arrays.
    /// </summary>
    public int currentButton;
    public Transform ButtonImageTransform;
    public Transform m_win;
    public Button clearButton;
    public InputField inputField;
    public Image m_singleTimerimg;
    /// <summary>
    /// Registry of instances keyed by currentButton and filled in Start; GUIUpdate reaches m_win
    /// through it. It has ten slots, so a button named above 9 throws in Start.
    /// </summary>
    public static SingleBetButtonScript[] m_singleBUtScript = new SingleBetButtonScript[10];
    private string STR = string.Empty;
    /// <summary>
    /// Scratch sum for the PLAY label in GUIUpdate, set back to 0 after each use.
    /// </summary>
    private int M_val;

    // Use this for initialization
    void Start()
    {

        // The clear button and input field are looked up by child path only on desktop; on mobile
        // they keep their inspector values and get no listeners.
        if (!Globals.isMobile)
        {
            clearButton = transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
            inputField = transform.Find("InputFieldSingle").GetComponent<InputField>();
            clearButton.onClick.AddListener(() =>
            {
                if (!Globals.boolInteractable)
                {
                    MessageBox.Show("No More Bets Allowed");
                    return;
                }
                ClearBet();
            });
            // onEndEdit fires both on submit and on losing focus; GetInput decides from the key
            // state whether the typed amount is placed.
            inputField.onEndEdit.AddListener((string a) =>
            {
                GetInput(inputField);
            });
        }
        // Transform
        m_win = transform.Find("Win");
        ButtonImageTransform = transform.Find("ButtonImage");

        // int.Parse throws if the name is not an integer; a button named "7" stakes singleBet[7].
        currentButton = int.Parse(gameObject.name);
        m_singleBUtScript[currentButton] = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Clearing togleClick lets the PLAY label refresh at the end of GUIUpdate.
        OnToggleClickScript.togleClick = false;

        // checks if there is a line open to bet on, if not it won't allow a place bet and returns an alert
        if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
        {
            MessageBox.Show("No More Bets Allowed");
            return;
        }

        // In remove mode any press, left or right, clears this button instead of betting.
        if (TripleMainScript.mainScript.m_removeToggle.isOn)
        {
            ClearBet();
            return;
        }

        // Only a left press needs a chip; a right press opens the typed-amount field instead.
        if (TripleMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.Server_Error = "Please select a chip";
            MessageBox.Show(Globals.Server_Error);
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Left)
        {

            // The amount can be larger than the chip: with a minimum of 10, a stake of 0 and a
            // chip of 5, CheckBetLimit returns 10.
            int amount = CheckBetLimit();

            if ((TripleMainScript.Balance - Globals.TotalBet) >= amount)
            {
                // The maximum is tested with the chip value, e.g. maximum 100, stake 95, chip 10
                // gives 105 > 100, so nothing is added.
                if (TripleMainScript.singleBet[currentButton] + TripleMainScript.chipSelected > Globals.m_trippleSingleMaxLimit)
                {
                    Globals.Server_Error = "You Reached to " + Globals.m_trippleSingleMaxLimit; ;
                    MessageBox.Show(Globals.Server_Error);
                }
                else
                {
                    // Only the first stake on an empty button takes one of betCountLimit's slots;
                    // adding to an existing stake does not.
                    if (TripleMainScript.singleBet[currentButton] == 0)
                    {
                        if (Globals.betCount == Globals.betCountLimit)
                        {
                            Globals.Server_Error = "Bet Limit reached"; 
                            MessageBox.Show(Globals.Server_Error);
                            return;
                        }
                        Globals.betCount++;
                    }

                    GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.m_clip);

                    TripleMainScript.singleBet[currentButton] += amount;
                    TripleMainScript.TotalBet += amount;
                    // Logs the tag, button index and positive amount so undo can subtract exactly
                    // what was added.
                    TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { amount });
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
            // Opening the field for an empty button needs a free bet slot, since GetInput itself
            // does not check betCountLimit.
            if (TripleMainScript.singleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
            {
                Globals.Server_Error = "Bet Limit reached"; ;
                MessageBox.Show(Globals.Server_Error);
                return;
            }

            // Only one typed-amount field is open at a time, so the previously opened one is
            // hidden first.
            if (TripleMainScript.previousGameObject != null)
            {
                TripleMainScript.previousGameObject.SetActive(false);
            }
            if (!Globals.isMobile)
            {
                inputField.gameObject.SetActive(true);
                Globals.currentInputField = inputField;
                TripleMainScript.eventSystem.SetSelectedGameObject(inputField.gameObject);
                TripleMainScript.previousGameObject = inputField.gameObject;
            }
        }

        // Reached on every path that does not return early, including the max-limit and "Low
        // Points" rejections.
        GUIUpdate();
    }
    /// <summary>
    /// Returns the chip value unless stake plus chip stays below the minimum; then it returns the
    /// minimum itself, not the shortfall. Example: stake 4, chip 2, minimum 10 gives 6 &lt; 10, so
    /// 10 is returned and the stake becomes 14.
    /// </summary>
    private int CheckBetLimit()
    {

        if ((TripleMainScript.singleBet[currentButton] + TripleMainScript.chipSelected) < Globals.m_trippleSingleMinLimit)
        {
            MessageBox.Show("Lower Limit is " + Globals.m_trippleSingleMinLimit);
            return (int)Globals.m_trippleSingleMinLimit;
        }
        return TripleMainScript.chipSelected;
    }

    public void GUIUpdate()
    {
        // The stake image is shown only while this button holds a nonzero stake.
        ButtonImageTransform.gameObject.SetActive(TripleMainScript.singleBet[currentButton] == 0 ? false : true);

        if (!Globals.isMobile)
        {
            // Any desktop redraw hides the win marker of this button's registered instance.
            m_singleBUtScript[currentButton].m_win.gameObject.SetActive(false);
        }

        ButtonImageTransform.Find("BetValue").GetComponent<Text>().text = TripleMainScript.singleBet[currentButton].ToString();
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

        // The loop tests this button's stake on each pass, so the summary image turns on when this
        // button is staked; the Count afterwards turns it off once every single stake is zero.
        if (Globals.isMobile)
        {
            for (int i = 0; i < TripleMainScript.singleBet.Length; i++)
            {
                if (TripleMainScript.singleBet[currentButton] != 0)
                {
                    TripleMainScript.mainScript.m_singleBetimg.gameObject.SetActive(true);
                }

            }

            IEnumerable<int> query = from s in TripleMainScript.singleBet
                                     select s;
            int count = query.Count(v => v != 0);
            if (count == 0)
            {
                TripleMainScript.mainScript.m_singleBetimg.gameObject.SetActive(false);
            }
        }

        // The PLAY label is the sum of all nonzero single stakes, e.g. stakes 5 and 20 give
        // "PLAY:25". It is skipped while togleClick is true.
        if (TripleMainScript.mainScript.m_singleplayText != null && OnToggleClickScript.togleClick != true && Globals.isMobile)
        {
            for (int i = 0; i < TripleMainScript.singleBet.Length; i++)
            {
                if (TripleMainScript.singleBet[i] != 0)
                {

                    M_val += TripleMainScript.singleBet[i];
                }
                TripleMainScript.mainScript.m_singleplayText.text = "PLAY:" + M_val.ToString();
            }
            M_val = 0;

        }




    }

    /// <summary>
    /// Logs the negative of the current stake before zeroing it so undo can restore it; an empty
    /// button logs a zero entry. Only the auto-spin check is made here, since the callers test
    /// boolInteractable.
    /// </summary>
    public void ClearBet()
    {
        OnToggleClickScript.togleClick = false;

        if (AutoSpinControler.thisObj.loop)
        {
            return;
        }
        TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { -TripleMainScript.singleBet[currentButton] });
        if (TripleMainScript.singleBet[currentButton] != 0)
        {
            // A bet slot is freed only when there was a stake to remove.
            Globals.betCount--;
        }
        TripleMainScript.TotalBet -= TripleMainScript.singleBet[currentButton];
        TripleMainScript.singleBet[currentButton] = 0;
        transform.GetChild(1).gameObject.SetActive(false);

        // Once the total bet falls to zero, the double-up button is swapped for the last-bet
        // button.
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
            // The key state is read at the moment onEndEdit fires, so leaving the field by
            // clicking elsewhere leaves this false and the text is discarded.
            TripleMainScript.boolSubmitVal = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);

            // int.Parse throws on non-numeric text or values outside the int range.
            int amount = int.Parse(myInput.text);
            // Zero or negative amounts, or amounts above the free balance, are dropped without a
            // message.
            if (amount > 0 && (TripleMainScript.Balance - Globals.TotalBet) >= amount && TripleMainScript.boolSubmitVal)
            {
                // Going over the maximum hides the field and adds nothing.
                if (TripleMainScript.singleBet[currentButton] + amount > Globals.m_trippleSingleMaxLimit)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    Globals.Server_Error = "You Reached to " + Globals.m_trippleSingleMaxLimit;
                    MessageBox.Show(Globals.Server_Error);
                    return;
                }
                if (TripleMainScript.singleBet[currentButton] == 0)
                {
                    Globals.betCount++;
                }
                TripleMainScript.boolSubmitVal = false;
                TripleMainScript.TotalBet += amount;
                TripleMainScript.singleBet[currentButton] += amount;
                TripleMainScript.AddToTripleUndo(new string[] { gameObject.tag }, new int[] { currentButton }, new int[] { amount });

                GUIUpdate();
            }
            // The field is emptied and then hidden whether or not the amount was placed.
            myInput.text = string.Empty;
        }
        myInput.gameObject.SetActive(false);

    }

}
