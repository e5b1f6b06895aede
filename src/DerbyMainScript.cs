/*
 * Runs the main betting screen of a three-position derby game in Unity. Start wires the UI
 * listeners and reads draw state from Globals. It then picks countdown mode (draw type containing
 * "F") or play-button mode ("O") and fills the strip of past results. Three rows of ten toggles
 * build mainBet, an ordered list of picks, and a running playOption sum; SetPlayOptionName turns
 * the sum into a bet name, and AddToCart hands both to DerbyTableScript through SetCart. Update
 * polls the remaining time, locks input in the last seconds, handles keyboard shortcuts and loads
 * the "Level" scene when Globals flags a new draw. Much of the state is static and shared with
 * other scripts through mainScript and Globals.
 */
using Kimaya;
using Kimaya.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DerbyMainScript : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Picks in position order: first, second, third. Toggle indices 0 to 8 are stored as 1 to 9
    /// and index 9 as 0. First-row picks are inserted at the front, third-row picks are appended,
    /// and second-row picks go in between.
    /// </summary>
    public static List<int> mainBet = new List<int>();
    /// <summary>
    /// False while a window is open or after the final-seconds lock. In that state Update listens
    /// only for Escape instead of the shortcuts.
    /// </summary>
    public static bool eventFlag = true;
    /// <summary>
    /// Set by ExitToLobby and reset in Start, which checks it before starting the countdown
    /// coroutine.
    /// </summary>
    public static bool Exit = false;
    /// <summary>
    /// One entry per cart row. DerbyTableScript.UpdateRow and DerbyRowScript.cartlistindex refer to
    /// rows by their index in this list.
    /// </summary>
    public static List<DerbyMyCart> cartList = new List<DerbyMyCart>();
    public static List<DerbyRowScript> rows = new List<DerbyRowScript>();
    /// <summary>
    /// Most actions in this class act only while this is MainScheme.
    /// </summary>
    public static BettingScheme CurrentScheme { get; set; }
    public static bool showTooltip;
    public float lastTime;
    public GameObject m_resultElement;
    public GameObject m_objectResultPanel;
    public GameObject schemeWindow;
    public GameObject advanceGameWindow;
    public GameObject firstUI, playModeGroup;
    public GameObject m_topButtons;
    /// <summary>
    /// Cleared in Start and Play. OnClickDoubleUp doubles the cart only while it is false.
    /// </summary>
    public static bool m_lastBet = false;
    public GameObject objPlay;
    public GameObject objCountdownTimer;
    public GameObject objServerTime;
    public GameObject NextButton, BoxButton;
    public AudioSource noMoreThan10Bets;
    public AudioSource pleaseEnterTheQuantity;
    public AudioSource placeYourBets;
    public AudioSource recycle;
    public AudioSource mouseClick;
    public GameObject objHistory;
    public GameObject objElement, m_objElmentRc;
    public Text balanceText;
    public Text quantityText;
    public Text amountText;
    public Text m_win;
    public Button m_lastBetButton;
    public Button m_doubleUp;
    public Image Overlay;
    public Image[] winners;
    public Text txtplayerid;

    List<GameObject> ListResult = new List<GameObject>();
    /// <summary>
    /// playOption is a sum of weights: 1 for a first-row pick, 3 for second and 5 for third.
    /// timeNow, timeBefore and timeAfter hold draw times that LoadHistory compares.
    /// </summary>
    private int playOption, timeNow, timeBefore, timeAfter;
    private float DrawTime;
    private double TotalBet = 0;
    private double TotalWin = 0;
    /// <summary>
    /// True until the final-seconds lock runs. Closing a window restores eventFlag from this value,
    /// so shortcuts stay off after the lock.
    /// </summary>
    bool UInteracable = true;
    /// <summary>
    /// Set from Globals.DerbyMrp in Start. The amount label shows quantity times this value.
    /// </summary>
    public static int betToAmountMuliplier = 0;
    /// <summary>
    /// True after a last bet has been loaded into the cart. While true, the double-up button is
    /// shown in place of the last-bet button.
    /// </summary>
    bool m_lastBetClick = false;
    /// <summary>
    /// Set in Start. TotalQuantity and SetCart reach instance fields through it, so they need Start
    /// to have run first.
    /// </summary>
    public static DerbyMainScript mainScript;
    public GameObject messageBox;
    public GUISkin myGUI;

    //Quantity event
    public InputField quantityInputField;
    public static EventSystem eventSystem;
    #endregion Variables

    #region First UI

    public ToggleGroup firstToggleGroup;
    public ToggleGroup secondToggleGroup;
    public ToggleGroup thirdToggleGroup;
    public Toggle[] firstToggles;
    public Toggle[] secondToggles;
    public Toggle[] thirdToggles;
    
    public static string tooltipText, playOptionName;    

    /// <summary>
    /// ToSave Last Bet.
    /// Remember to Clear this to new list when leaving to lobby
    /// </summary>
    public List<DerbyMyCart> m_saveCartList;
    #endregion First UI

    #region NextGameBetting

    //Refrences
    public Text[] SchemeValueTexts;

    /// <summary>
    /// Loaded in Start. Index 0 is used for a digit 9 (mapped to -1); index d + 1 is used for any
    /// other digit d.
    /// </summary>
    public static Sprite[] jerseyImages;

    #endregion NextGameBetting

    /// <summary>
    /// Script for Main scene
    /// </summary>
    void Start()
    {
        //Assign the current instance so that other scripts can call it to access it
        mainScript = this;
        //Game is started from beginning
        if (Globals.listHistory.Count == 0)
        {
            Globals.grandbet = 0;
            Globals.grandwin = 0;
        }

        //Disable overlay raycast
        Overlay.raycastTarget = false;

        //Assign the text that shows the total bet amount
        Globals.totalBettext = quantityText;
        Globals.balanceText = balanceText;
        //Assign the play button
        Globals.playButton = objPlay.GetComponent<Button>();
        Globals.TotalBet = 0;
        Globals.ecount = 0;
        Globals.boolInteractable = true;
        Globals.UserMoney = Globals.UserMoney;
        Exit = false;

        //Enable or Disable the last spin bet button
        m_lastBetButton.interactable = m_lastBet = false;

        //Start my EventSystem
        eventSystem = EventSystem.current;

        //Load all JerseyImages
        jerseyImages = Resources.LoadAll<Sprite>("Derby/Jerseys");

        //Watching for last bet and double up button clicks
        m_lastBetButton.onClick.AddListener(() => { OnClickLastBet(); });
        m_doubleUp.onClick.AddListener(() => { OnClickDoubleUp(); });

        // Assumes each toggle array holds at least ten toggles. i is copied to x so each lambda
        // captures its own index; a C# for loop shares one variable, so capturing i would give
        // every listener the value 10.
        for (int i = 0; i < 10; i++)
        {
            int x = i;

            //FirstUI.
            firstToggles[i].onValueChanged.AddListener((bool b) => { FirstTogglesValueChanged(x); });
            secondToggles[i].onValueChanged.AddListener((bool b) => { SecondTogglesValueChanged(x); });
            thirdToggles[i].onValueChanged.AddListener((bool b) => { ThirdTogglesValueChanged(x); });
        }

        CurrentScheme = BettingScheme.MainScheme;

        //Get the current draw endtime
        Globals.GetLastDrawForTime();

        //Get the  current draw time
        DrawTime = Globals.GetDrawTime();

        //Get the result of the last draw
        Globals.GetLastDraw();

        //Get the draw type
        drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        //Check if it is the advance game type
        if (drtype.Contains("F"))
        {
            //Start the countdown
            if (!Exit)
            {
                // The countdown coroutine comes from a DerbyCountDownScript on the same
                // GameObject.
                StartCoroutine(GetComponent<DerbyCountDownScript>().Countdown());
            }

            //Set it count down
            objCountdownTimer.SetActive(true);

            //Hide the play button for user type 0
            if (Globals.UserType == 0)
            {
                objPlay.SetActive(false);
            }
            //Show the play button for user type 1
            if (Globals.UserType == 1)
            {
                objPlay.SetActive(true);
            }
        }
        //Check if it is the normal game
        else if (drtype.Contains("O"))
        {
            //Enable Play button
            objPlay.SetActive(true);

            //Disable the countdown
            objCountdownTimer.SetActive(false);
        }

        //Disable Buttons if this application is for Mobiles
        NextButton.SetActive(!Globals.isMobile);
        BoxButton.SetActive(!Globals.isMobile);

        //Add the latest draw result to the top of the previous results
        AddResult();

        //Get the scheme prices
        betToAmountMuliplier = (int)Globals.DerbyMrp;

        // Runs once per entry in DerbyPay, so SchemeValueTexts must have at least that many
        // entries.
        for (int i = 0; i < Globals.DerbyPay.Length; i++)
        {
            SchemeValueTexts[i].text = Globals.DerbyPay[i].ToString();
        }

        //Refresh the total win to 0
        TotalWin = 0;
        //Get the totalwin text component
        Globals.totalWinText = m_win;
        //Set the text to 0
        m_win.text = TotalWin.ToString();
        //Set the id of the player
        txtplayerid.text = "PLAYERID :" + Globals.machine.ToString();
    }

    /// <summary>
    /// Doubles every cart quantity when the doubled cost fits the balance. Cost is total quantity
    /// times 10. For example, quantities 3 and 2 give totalnow 50, and the doubling goes ahead only
    /// if 100 &lt;= UserMoney. It acts only in the main scheme and while m_lastBet is false.
    /// </summary>
    private void OnClickDoubleUp()
    {
        //Double the current bet quantity and add to cart
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            if (!m_lastBet)
            {
                //If else, use current cart list and double up
                var totalnow = cartList.Sum(item => item.myQuantity) * 10;

                //Check if you have enough balance
                if (totalnow * 2 <= Globals.UserMoney)
                {
                    //Double the current quanity and add it more to the cart
                    for (int i = 0; i < cartList.Count; i++)
                    {
                        // DerbyMyCart is a value type (Play declares one without new), so item is
                        // a copy and must be written back at index i before the row is refreshed.
                        DerbyMyCart item = cartList[i];
                        item.myQuantity += item.myQuantity;
                        cartList[i] = item;
                        DerbyTableScript.UpdateRow(i);
                        mainBet.Clear();
                    }
                }
                else
                {
                    Globals.Server_Error = "Low Balance";
                    MessageBox.Show(Globals.Server_Error);
                }
            }
        }
    }

    /// <summary>
    /// The getter reads Globals.TotalBet as an int. The setter writes Globals.TotalBet and
    /// totalQuantity, then updates both labels. For example, value 4 with multiplier 10 shows 4 and
    /// 40.
    /// </summary>
    public static int TotalQuantity
    {
        get
        {
            return (int)Globals.TotalBet;
        }
        set
        {
            //Set the total quantity.
            Globals.TotalBet = totalQuantity = value;
            //Set the uicaption.
            mainScript.quantityText.text = totalQuantity.ToString();
            mainScript.amountText.text = (totalQuantity * betToAmountMuliplier).ToString();
        }
    }

    public static int totalQuantity;

    /// <summary>
    /// Adds the result.
    /// </summary>
    public void AddResult()
    {
        //If there is any previous result.
        if (Globals.DrawResultList.Count > 0)
        {
            //Get the latest value.
            Globals.valDerbyAnimtationRun = int.Parse(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno));

            //Check if the user bet more than one, if yes enable lastbet button to view.
            if (Globals.m_derbyLastBet)
            {
                m_lastBetButton.interactable = true;
            }

            //Initalize to three wheel.
            int start = Globals.valDerbyAnimtationRun / 100 % 10 == 9 ? -1 : ((Globals.valDerbyAnimtationRun / 100) % 10);
            int middle = Globals.valDerbyAnimtationRun / 10 % 10 == 9 ? -1 : ((Globals.valDerbyAnimtationRun / 10) % 10);
            int end = Globals.valDerbyAnimtationRun % 10 == 9 ? -1 : (Globals.valDerbyAnimtationRun % 10);

            //Set jerseys. 
            winners[0].sprite = jerseyImages[start + 1];
            winners[1].sprite = jerseyImages[middle + 1];
            winners[2].sprite = jerseyImages[end + 1];

            string res = string.Empty;
            //Add new result to list.
            for (int i = 0; i < Globals.DrawResultList.Count; i++)
            {
                GameObject resultElement = Instantiate(m_resultElement);
                resultElement.transform.SetParent(m_objectResultPanel.transform, false);
                resultElement.transform.SetSiblingIndex(2);

                // With a single result, the last entry and entry 0 are the same item.
                res = Globals.DrawResultList.Count == 1 ? Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno) : Encoding.ASCII.GetString(Globals.DrawResultList[i].slno);
                // Characters 1 to 3 are kept, so slno must be at least four characters long. For
                // example, "1472" becomes "472" and then 472.
                res = res.Substring(1, 3);
                int result = Convert.ToInt32(res);
                //Get the three wheel results.
                int[] arr = ShowResults(result);
                resultElement.transform.GetChild(0).GetComponent<Image>().sprite = jerseyImages[arr[0] + 1];
                resultElement.transform.GetChild(1).GetComponent<Image>().sprite = jerseyImages[arr[1] + 1];
                resultElement.transform.GetChild(2).GetComponent<Image>().sprite = jerseyImages[arr[2] + 1];

                ListResult.Add(resultElement);
            }            
        }
    }

    private void Update()
    {
        //Print server and displays time.
        objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString();

        //Change flow based on the time.
        if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Seconds < 5 && Globals.timeRemaining.Minutes == 0 && UInteracable)
        {
            print(Globals.timeRemaining.Seconds);
            UInteracable = false;
            Overlay.raycastTarget = true;
            eventFlag = false;

            //If the EventSystem has any buttons, clear them.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                if (EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>() != null)
                {
                    EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
                }
            }

            //Get buttons to interactive false.
            Button[] menuButtons = m_topButtons.GetComponentsInChildren<Button>();
            for (int i = 0; i < menuButtons.Length; i++)
            {
                menuButtons[i].interactable = false;
            }

            //Reset the first window toggles.
            ResetFirstUIToggles();

            //Get the First UI Toggle.
            foreach (var item in firstToggles)
            {
                item.interactable = false;
            }

            //Get the Second UI Toggle.
            foreach (var item in secondToggles)
            {
                item.interactable = false;
            }

            //Get the Third UI Toggle.
            foreach (var item in thirdToggles)
            {
                item.interactable = false;
            }
        }

        //If any event flag (any window open, represent false), because while window open Esc represent window close.
        if (eventFlag)
        {
            //If pressed and hold AltGr
            if (Input.GetKey(KeyCode.AltGr))
            {
                //Open BoxGame
                if (Input.GetKeyDown(KeyCode.B))
                {
                    BoxButtonClick();
                }
                //Open NextGame
                else if (Input.GetKeyDown(KeyCode.N))
                {
                    NextButtonClick();
                }
                //Enter Quantity
                else if (Input.GetKeyDown(KeyCode.A))
                {
                    AddToCart();
                }
                //Last Play.
                else if (Input.GetKeyDown(KeyCode.P))
                {
                    LPButtonClick();
                }
            }
            //F6 opens the advance game window, F5 clears all.
            else
            {
                if (Input.GetKeyDown(KeyCode.F6))
                {
                    // Closing the scheme window first keeps only one window open.
                    SchemeWindowClose();
                    AdvanceGameButtonClick();
                }
                else if (Input.GetKeyDown(KeyCode.F5)){
                  ClearAll();
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            SchemeWindowClose();
            AdvanceGameWindowClose();
        }

        //Start animation if any new results
        if (Globals.startDerbyAnimation)
        {
            // The flag is cleared first so the scene load happens once. The timer value is used
            // for "F" types and the spin value for "O" types; any other type keeps the previous
            // value.
            Globals.startDerbyAnimation = false;
            //if it is F advance game type.
            if (drtype.Contains("F"))
            {
                Globals.valDerbyAnimtationRun = Globals.valDerbyTimer;
            }
            //if it is O type.
            else if (drtype.Contains("O"))
            {
                Globals.valDerbyAnimtationRun = Globals.valDerbySpin;
            }

            //Show the results in three wheel.
            ShowResults(Globals.valDerbyAnimtationRun);

            //Get the times for next player result notification.
            Globals.DerbyDrawDate = Globals.GetServerTime().Date.ToString();
            Globals.DerbyDrawTime = Globals.GetServerTime().ToLongTimeString();

            //Enable Derby player broadcasting results.
            Globals.RestartBroadcastReseiver(true);
            UInteracable = false;

            //Move to level scene.
            SceneManager.LoadScene("Level");
        }
    }

    //Defaulat UI functions

    /// <summary>
    /// Shows the results and the three wheel winners.
    /// </summary>
    /// <param name="i">The int value.</param>
    /// <returns></returns>
    private int[] ShowResults(int i)
    {
        int[] ss = new int[3];
        ss[0] = i / 100 % 10 == 9 ? -1 : ((i / 100) % 10);
        ss[1] = i / 10 % 10 == 9 ? -1 : ((i / 10) % 10);
        ss[2] = i % 10 == 9 ? -1 : (i % 10);

        return ss;
    }

    /// <summary>
    /// Maps the playOption sum to a bet name. Possible sums: first only 1, second 3, third 5, first
    /// and second 4, first and third 6, second and third 8, all three 9. Any other sum, including 0
    /// when nothing is picked, shows the prompt and leaves playOptionName as it was.
    /// </summary>
    public void SetPlayOptionName()
    {
        switch (playOption)
        {
            case 1:
                playOptionName = "First Position";
                break;
            case 3:
                playOptionName = "Second Position";
                break;
            case 4:
                playOptionName = "Front Pair";
                break;
            case 5:
                playOptionName = "Third Position";
                break;
            case 6:
                playOptionName = "Split Pair";
                break;
            case 8:
                playOptionName = "Back Pair";
                break;
            case 9:
                playOptionName = "Sequence";
                break;
            default:
                MessageBox.Show("Place your Bets Please!");
                break;
        }
    }

    #region FirstUI
    /// <summary>
    /// What to do if the firstToggles value changed.
    /// </summary>
    /// <param name="toggleIndex">Index of the toggle.</param>
    private void FirstTogglesValueChanged(int toggleIndex)
    {
        // Index 0 maps to 1 and index 9 maps to 0, matching the other rows. Turning on puts the
        // pick at the front of mainBet and disables the same index in the second and third rows,
        // so one runner cannot hold two positions.
        if (firstToggles[toggleIndex].isOn)
        {
            mainBet.Insert(0, toggleIndex == 9 ? 0 : toggleIndex + 1);
            bool status = false;
            secondToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = false;
            playOption += 1;
        }
        else
        {
            // List.Remove drops only the first matching value. The same index is then re-enabled
            // in the other rows.
            mainBet.Remove(toggleIndex == 9 ? 0 : toggleIndex + 1);
            bool status = true;
            secondToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = true;
            playOption -= 1;
        }
    }

    /// <summary>
    /// What to do if the secondToggles value changed.
    /// </summary>
    /// <param name="toggleIndex">Index of the toggle.</param>
    private void SecondTogglesValueChanged(int toggleIndex)
    {
        if (secondToggles[toggleIndex].isOn)
        {
            // With fewer than two entries and no third pick the second pick is appended. Otherwise
            // it goes before the last entry, the third pick, keeping the order first, second,
            // third.
            if (mainBet.Count < 2 && !thirdToggleGroup.ActiveToggles().Any())
            {
                mainBet.Add(toggleIndex == 9 ? 0 : toggleIndex + 1);
            }
            else
            {
                mainBet.Insert(mainBet.Count - 1, toggleIndex == 9 ? 0 : toggleIndex + 1);
            }
            bool status = false;
            firstToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = false;
            // Weight 3 for a second-row pick. With first-row weight 1, first plus second sums to 4
            // ("Front Pair").
            playOption += 3;
        }
        else
        {
            mainBet.Remove(toggleIndex == 9 ? 0 : toggleIndex + 1);
            bool status = true;
            // Re-enables the same index in the first and third rows.
            firstToggles[toggleIndex].interactable = status;
            thirdToggles[toggleIndex].interactable = status;
            playOption -= 3;
        }
    }

    /// <summary>
    /// What to do if the thirdToggles value changed.
    /// </summary>
    /// <param name="toggleIndex">Index of the toggle.</param>
    private void ThirdTogglesValueChanged(int toggleIndex)
    {
        if (thirdToggles[toggleIndex].isOn)
        {
            // Third-row picks always go to the end of mainBet and add weight 5 to playOption.
            mainBet.Add(toggleIndex == 9 ? 0 : toggleIndex + 1);
            bool status = false;
            secondToggles[toggleIndex].interactable = status;
            firstToggles[toggleIndex].interactable = status;
            playOption += 5;
        }
        else
        {
            mainBet.Remove(toggleIndex == 9 ? 0 : toggleIndex + 1);
            bool status = true;
            secondToggles[toggleIndex].interactable = status;
            firstToggles[toggleIndex].interactable = status;
            playOption -= 5;
        }
    }
    #endregion FirstUI

    #region Windows
    public void SchemeButtonClick()
    {
        // Opening a window sets eventFlag to false, so Update handles only Escape.
        eventFlag = false;
        mouseClick.Play();
        schemeWindow.SetActive(true);
    }

    public void SchemeWindowClose()
    {
        schemeWindow.SetActive(false);
        // eventFlag is restored from UInteracable, so closing a window after the final-seconds
        // lock keeps shortcuts off.
        eventFlag = UInteracable;
    }

    public void AdvanceGameButtonClick()
    {
        eventFlag = false;
        mouseClick.Play();
        advanceGameWindow.SetActive(true);
    }

    public void AdvanceGameWindowClose()
    {
        advanceGameWindow.SetActive(false);
        eventFlag = UInteracable;
    }

    /// <summary>
    /// Clears the current picks and cart, swaps the first UI for the play-mode group and hands
    /// control to DerbyPlayModeScript. It acts only in the main scheme.
    /// </summary>
    public void NextButtonClick()
    {
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            mouseClick.Play();
            ClearMainScheme();
            firstUI.SetActive(false);
            playModeGroup.SetActive(true);
            DerbyPlayModeScript.playModeScript.NextButtonOnclick();
        }
    }

    public void BoxButtonClick()
    {
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            mouseClick.Play();
            ClearMainScheme();
            firstUI.SetActive(false);
            playModeGroup.SetActive(true);
            DerbyPlayModeScript.playModeScript.BoxButtonOnclick();
        }
    }

    #endregion Windows

    #region LastPurchase
    /// <summary>
    /// Start this if LP Button Clicked
    /// </summary>
    public void LPButtonClick()
    {
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            mouseClick.Play();
            ResetFirstUIToggles();
            int[] index = new int[3] { 0, 1, 2 };

            int[] res = KRandom.GenerateRandom(3, 0, 12).ToArray();
            KRandom.Shuffle(index);
            if (res[index[0]] < 9)
            {
                firstToggles[res[index[0]]].isOn = true;
            }
            if (res[index[1]] < 9)
            {
                secondToggles[res[index[1]]].isOn = true;
            }
            if (res[index[2]] < 9)
            {
                thirdToggles[res[index[2]]].isOn = true;
            }
        }
    }
    #endregion LastPurchase

    #region NextGameClearButton
    /// <summary>
    /// Clear Last play.
    /// </summary>
    public void ClearMainScheme()
    {
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            if (m_lastBetClick)
            {
                m_lastBetClick = false;
                m_doubleUp.gameObject.SetActive(false);
                m_lastBetButton.gameObject.SetActive(true);
            }

            ResetFirstUIToggles();
            DerbyTableScript.ClearCart();
        }
    }

    public void ClearAll()
    {
        ClearMainScheme();
        // ClearMainScheme resets the buttons only in the main scheme; this block also covers the
        // other schemes.
        if (m_lastBetClick)
        {
            m_lastBetClick = false;
            m_doubleUp.gameObject.SetActive(false);
            m_lastBetButton.gameObject.SetActive(true);
        }
        // Clears the next and box schemes and sets DerbyPlayModeScript.clearInputFlag.
        DerbyPlayModeScript.playModeScript.ClearNextScheme();
        DerbyPlayModeScript.playModeScript.ClearBoxScheme();
        DerbyPlayModeScript.clearInputFlag = true;
        
    }

    /// <summary>
    /// Reset the toggles
    /// </summary>
    public void ResetFirstUIToggles()
    {
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            // ActiveToggles lists only toggles that are on and registered with the group. Each
            // isOn = false fires the value-changed listener, which removes the pick from mainBet
            // and subtracts its weight from playOption.
            foreach (Toggle item in firstToggleGroup.ActiveToggles())
            {
                item.isOn = false;
            }
            foreach (Toggle item in secondToggleGroup.ActiveToggles())
            {
                item.isOn = false;
            }
            foreach (Toggle item in thirdToggleGroup.ActiveToggles())
            {
                item.isOn = false;
            }
        }
    }
    #endregion NextGameClearButton

    #region AddButton

    /// <summary>
    /// Sets the cart.
    /// </summary>
    /// <param name="myCart">My cart.</param>
    /// <returns></returns>
    public static bool SetCart(out DerbyMyCart myCart)
    {
        DerbyMyCart myCartItem = new DerbyMyCart();
        //For Normal Game
        if (mainBet != null && mainBet.Count > 0)
        {
            myCartItem.myplayOption = playOptionName;
            myCartItem.myBets = mainBet.ToArray();
            myCartItem.myQuantity = int.Parse(mainScript.quantityInputField.text);
            myCart = myCartItem;
        }
        else
        {
            myCart = myCartItem;
            return false;
        }

        return true;
    }

    public void AddToCart()
    {
        // An empty quantity shows a prompt. Otherwise the option is named first, because AddRow
        // reads playOptionName through SetCart.
        if (quantityInputField.text != string.Empty)
        {
            SetPlayOptionName();
            if (DerbyTableScript.AddRow())
            {
                // Picks are cleared only when the row was added, so a rejected row keeps them for
                // correcting.
                ResetFirstUIToggles();
            }
        }
        else
        {
            MessageBox.Show("Please enter the quantity!");
        }
    }

    public void Print()
    {
        foreach (var item in cartList)
        {
            // Picks are joined with commas and the commas then removed, giving digits run
            // together. Example: "Front Pair,47,5".
            Debug.Log(item.myplayOption + "," + string.Join(",", Array.ConvertAll(item.myBets, x => x.ToString())).Replace(",", string.Empty) + "," + item.myQuantity);
        }
    }

    #endregion AddButton

    #region LastBet

    /// <summary>
    /// Reloads the bets saved by Play. Cost is saved quantity times 10 and must fit the balance. On
    /// success the cart and table are cleared, each saved item is copied into cartList, and a row
    /// is built for each.
    /// </summary>
    public void OnClickLastBet()
    {
        //Create the last scheme.
        if (CurrentScheme == BettingScheme.MainScheme)
        {
            //Check if there is any part bet.
            if (Globals.m_savedLsit.Count == 0)
            {
                MessageBox.Show("No last bet available");
                return;
            }

            //Get the current cart list.
            var totalnow = Globals.m_savedLsit.Sum(item => item.myQuantity) * 10;

            //Check whether current balance has enough for last bet.
            if (totalnow <= Globals.UserMoney)
            {
                m_lastBetClick = true;
                m_lastBetButton.gameObject.SetActive(false);
                m_doubleUp.gameObject.SetActive(true);

                DerbyTableScript.ClearCart();
                cartList.Clear();

                //Check the save cart list and load it to cart list.
                foreach (var item in Globals.m_savedLsit)
                {
                    DerbyMyCart cart = new DerbyMyCart();
                    // myBets is an array, so the cart item and the saved item share the same
                    // array.
                    cart.myBets = item.myBets;
                    cart.myplayOption = item.myplayOption;
                    cart.myQuantity = item.myQuantity;

                    cartList.Add(cart);
                }

                //Set tables to display last bet.
                for (int i = 0; i < cartList.Count; i++)
                {
                    // Each row is built from the table's row prefab under
                    // DerbyTableScript.content. Its cartlistindex links it back to the cartList
                    // entry that UpdateRow shows.
                    GameObject Row = Instantiate(DerbyTableScript.tableScript.tableRow);
                    Row.transform.SetParent(DerbyTableScript.content, false);

                    rows.Add(Row.GetComponent<DerbyRowScript>());

                    Row.GetComponent<DerbyRowScript>().bets = cartList[i].myBets;
                    Row.GetComponent<DerbyRowScript>().cartlistindex = i;
                    DerbyTableScript.UpdateRow(i);
                    mainBet = new List<int>();
                }
            }
            else
            {
                Globals.Server_Error = "Low Balance";
                MessageBox.Show(Globals.Server_Error);
            }
        }
    }
    #endregion LastBet

    public void ExitToLobby()
    {
        // Clears the cart, saved bets, draw times, results and history, and sets the game number
        // to -1 before loading the lobby scene named by m_gameName[m_gameIndex].
        Exit = true;
        ClearAll();
        Globals.m_savedLsit.Clear();
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.TotalBet = Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        {
            var text = string.Empty;
            SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        }
        
        // LoadScene takes effect only from the next frame, so this call still runs in the current
        // scene.
        Globals.RestartBroadcastReseiver(false);
    }

    /// <summary>
    /// Play button on click
    /// </summary>
    public void Play()
    {
        bool result = Client.clientObj.Submit_Data(null);
        m_lastBet = false;

        Globals.m_savedLsit = new List<DerbyMyCart>();
        foreach (var item in cartList)
        {
            DerbyMyCart cart;
            cart.myBets = item.myBets;
            cart.myplayOption = item.myplayOption;
            cart.myQuantity = item.myQuantity;

            Globals.m_savedLsit.Add(cart);
        }
    }

    /// <summary>
    /// Fills the history panel with one row for each index from startHistoryindex up to, but not
    /// including, endHistoryindex. The row template is objElement when Globals.isrolling is 0 and
    /// m_objElmentRc otherwise. Each row is moved to sibling 0, so later entries appear on top.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        TotalBet = 0;
        TotalWin = 0;

        string res;
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            res = string.Empty;
            GameObject obj = null;
            if (Globals.isrolling == 0)
            {
                obj = Instantiate(objElement);
            }
            else
            {
                obj = Instantiate(m_objElmentRc);
            }
            obj.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
            obj.transform.SetSiblingIndex(0);
            obj.SetActive(true);
            // The opening balance appears only on the first entry of a draw: entry 0, or one whose
            // play_draw differs from the previous entry. Draw times are compared as integers with
            // colons removed, so "10:30" becomes 1030.
            if (i == 0)
            {
                obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else if (i <= Globals.listHistory.Count - 1)
            {
                res = Globals.listHistory[i].play_draw;
                res = res.Replace(":", string.Empty); timeNow = Convert.ToInt32(res);
                res = Globals.listHistory[i - 1].play_draw;
                res = res.Replace(":", string.Empty); timeBefore = Convert.ToInt32(res);

                if (timeNow == timeBefore)
                {
                    obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                {
                    obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
                }
            }
            else
            {
                obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
            }

            // The closing balance appears only on the last entry of a draw: the final list entry,
            // or one whose next entry has a different play_draw.
            if (i == Globals.listHistory.Count - 1)
            {
                obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else if (i >= 0)
            {
                res = Globals.listHistory[i].play_draw;
                res = res.Replace(":", string.Empty); timeNow = Convert.ToInt32(res);
                res = Globals.listHistory[i + 1].play_draw;
                res = res.Replace(":", string.Empty); timeAfter = Convert.ToInt32(res);

                if (timeNow == timeAfter)
                {
                    obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                {
                    obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
                }
            }
            else
            {
                obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
            }

            obj.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;

            obj.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
            obj.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
            // total_bet is parsed as a float and added to the running TotalBet.
            double bettotal = float.Parse(Globals.listHistory[i].total_bet);
            TotalBet += bettotal;
            obj.transform.Find("TotalBet").GetComponentInChildren<Text>().text = bettotal.ToString();
            obj.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            obj.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
            if (obj.transform.Find("Rolling") != null)
            {
                obj.transform.Find("Rolling").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
            }

            // A total_win that does not convert to an int is left out of TotalWin; its row still
            // shows the text.
            try
            {
                TotalWin += Convert.ToInt32(Globals.listHistory[i].total_win);
            }
            catch (Exception)
            {

            }
            // The TotalBet and TotalWin cells both hold the transaction id in their
            // DerbyHistoryDetailScript.
            obj.transform.Find("TotalBet").GetComponent<DerbyHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            obj.transform.Find("TotalWin").GetComponent<DerbyHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id); ;

            if (Globals.listHistory[i].trantype == 128)
            {
                // A result still waiting ("-1", "-2") gets an empty cell. Otherwise characters 1 to
                // 3 are converted, and character 0 is skipped.
                if (!Globals.listHistory[i].result.StartsWith("-"))
                {
                    char[] chars = Globals.listHistory[i].result.ToCharArray();

                    // Each of the three characters goes through Globals.DerbyConvertToZ, and the
                    // results are joined in order.
                    res = Globals.DerbyConvertToZ(chars[1]) + Globals.DerbyConvertToZ(Convert.ToChar(chars[2])) + Globals.DerbyConvertToZ(Convert.ToChar(chars[3]));
                    obj.transform.Find("Result").GetComponentInChildren<Text>().text = res;
                }
                else
                {
                    obj.transform.Find("Result").GetComponentInChildren<Text>().text = string.Empty;
                }
            }
        }
        // The footer cells are found by name in the scene. They show Globals.grandbet times
        // DerbyMrp and Globals.grandwin.
        GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.DerbyMrp).ToString();
        GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
    }

    /// <summary>
    /// Set once in Start. Update reads it to decide whether the timer value or the spin value
    /// drives the result.
    /// </summary>
    public static string drtype = string.Empty;
}
