/*
 * Runs one screen of a three-digit number game in Unity. Bet amounts live in static arrays indexed
 * by number: 10 single slots, 100 double slots and 1000 triple slots. The player can place, undo,
 * double, clear and repeat the previous round's bets, and Play submits them. Start reads the
 * game's dr_type from Globals. When it contains "F", a Countdown coroutine locks betting at five
 * seconds left and calls Play automatically; with "O", the Play button stays for manual
 * submission. After a result, ShoWin marks the winning buttons, StartBlink runs ColorCount for
 * three seconds, Move slides the chips, and OffWin hides the markers and calls ClearBets for the
 * next round. The static fields, mainScript and the TotalBet property are shared with the single,
 * double and triple bet button scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Expects one instance per scene. Start stores it in mainScript, and the static TotalBet setter
/// uses that reference to switch this screen's buttons.
/// </summary>
public class TripleMainScript : MonoBehaviour {
    #region Global Variables
    public bool ShowTripleWin { get; private set; }

    /// <summary>
    /// ShowTripleResult reads entries 0, 1 and 2 to colour the hundreds, tens and units digits of
    /// each result row, so the array needs at least three colours.
    /// </summary>
    public Color[] resultColors;
    public string messageTriple;
    public int m_bets;
    public GameObject objServerTime;
    public GameObject m_screenBlock;
    public GameObject InfoWindowPrefab, exitMsgPrefab, eventSystemGameObject;
    public GameObject objHistoryToggle, objPayoutToggle, objRulesToggle;
    public GameObject arrow, messageBox;
    public GameObject objPrefabElement, objPlay, objCountdownTimer, m_upObj, m_downObj;
    public GameObject objElement, tempHistory, m_objElementRc, m_objElementMob, m_objElementRcMob;
    
    /// <summary>
    /// Index i is the button for single number i. RemoveBet, OnClickLastBet and SingleBetReset
    /// index it with the same i as singleBet, so its length must not exceed singleBet's 10 slots.
    /// </summary>
    public GameObject[] singleBetButtons;

    public static bool GUIUpadteFlag = true;
    public static bool removeFlag = false;

    /// <summary>
    /// Play sets this once a submitted round had at least one bet and copies that round into the l*
    /// arrays. OnClickLastBet refuses to restore bets while it is false.
    /// </summary>
    public static bool isLastBetPresent;
    /// <summary>
    /// Sum of every amount copied into lsingleBet, ldoubleBet and ltrippleBet by the last Play.
    /// OnClickLastBet compares it with Globals.UserMoney before restoring anything.
    /// </summary>
    public static int totalLastBet;

    public static bool boolTripleUIInteractable = true;

    public static bool boolAnimover = true;
    public static bool boolSubmitVal = false;
    public static bool boolShowTripleResultList = true;

    /// <summary>
    /// ClearBets zeroes these three tier totals. The grand total lives in Globals.TotalBet through
    /// the TotalBet property.
    /// </summary>
    public static int totalSingleBet = 0;
    public static int totalDoubleBet = 0;
    public static int totalTripleBet = 0;

    public static int totalSingleBetWin = 0;
    public static int totalDoubleBetWin = 0;
    public static int totalTripleBetWin = 0;

    /// <summary>
    /// Start sets this to 2 after all other setup.
    /// </summary>
    public static int chipSelected = 0;

    /// <summary>
    /// Countdown overwrites this every frame with the remaining whole seconds, minutes * 60 +
    /// seconds.
    /// </summary>
    public static int counter = 1000;
    /// <summary>
    /// Single bets are indexed by the last digit of the winning number, double bets by its last two
    /// digits and triple bets by its last three. For example, a result of 472 pays singleBet[2],
    /// doubleBet[72] and trippleBet[472].
    /// </summary>
    public static int[] singleBet = new int[10];
    public static int[] doubleBet = new int[100];
    public static int[] trippleBet = new int[1000];
    /// <summary>
    /// Snapshot of the bet arrays taken by Play when the round had bets. OnClickLastBet copies it
    /// back, and DoubleBet only doubles slots that are nonzero here as well.
    /// </summary>
    public static int[] lsingleBet = new int[10];
    public static int[] ldoubleBet = new int[100];
    public static int[] ltrippleBet = new int[1000];
    /// <summary>
    /// Holds the game's dr_type bytes, decoded as UTF-8 in Start. A value containing "F" selects
    /// the countdown flow and Globals.valTripleTimer. A value containing "O" selects the manual
    /// Play flow and Globals.valTripleSpin.
    /// </summary>
    public static string drtype = string.Empty;

    public Toggle m_removeToggle;
    public static string message = string.Empty; //Error or warning messages
    public static GameObject previousGameObject;
    /// <summary>
    /// Start fills these by tag and sorts them by their numeric GameObject names, so array index i
    /// holds the button named i. Triple buttons number only 100 and are reused across panes through
    /// TrippleBetButtonScript.paneSelected.
    /// </summary>
    public static GameObject[] doubleBetButtons, trippleBetButtons;

    public WheelRotationScript wheelRotationScript;

    #endregion  

    #region Unity Fields
    [SerializeField]
    public Text balanceText, totalPlayText, totalWinText, countDownText, txttranid;
    [SerializeField]
    public Toggle[] m_toglesDesktop, m_toglesMobile, triplePaneToggles;
    public Button m_doubleUpButton, m_lastBetButton, undoButton, info, history, clearButton, autoButton;

    /// <summary>
    /// m_blink is the on/off phase of the win marker flashing in ColorCount. OffWin resets it to
    /// false.
    /// </summary>
    private bool m_blink, Exit;
    private bool templastbet;
    /// <summary>
    /// Frame counters that ColorCount uses to switch m_blink about every dozen frames. OffWin
    /// zeroes both.
    /// </summary>
    private int m_timerOff, m_timeron;
    /// <summary>
    /// Full winning value copied from Globals by ShowTripleResult or ShoWin. The reset methods take
    /// winno % 10 and winno % 100 to find the buttons whose markers must be hidden.
    /// </summary>
    private int winno; //Selected winning Number
    /// <summary>
    /// timeNow, timeBefore and timeAfter hold colon-free draw times compared by the history
    /// loaders. countUner15 and countUner5 count the beeps in the two countdown clip coroutines.
    /// </summary>
    private int timeNow, timeBefore, timeAfter,
        countUner15, countUner5;
    private float DrawTime;
    private GameObject infoWindow;
    private GameObject objListParent;
    private string textspace;
    private bool m_remove;
    private bool m_removeActive;
    public GameObject[] m_winresetPos = new GameObject[3];
    public AudioClip m_clip, clipUnder15, clipNoMoreBets, clipUnder5, win;
    public Text txtplayerid;
    public Button m_exitButton, m_autoButton;

    /// <summary>
    /// One-shot latches for the 15-second and 5-second warnings in Countdown. Each is re-armed by
    /// the other stage so the warnings fire once per round.
    /// </summary>
    private bool boolclipUnder15 = true, boolclipUnder5 = true;

    /// <summary>
    /// Has 100 slots, indexed by triple number % 100, and Start allocates it empty. OffWin walks
    /// all 100 slots, and Undone, ShoWin and ColorCount index them, so every slot must hold a
    /// script before those run.
    /// </summary>
    public static TrippleBetButtonScript[] m_trippleBUtScript;

    private int Flag = 0;
    private int winNumber;
    /// <summary>
    /// Hundreds, tens and units digits of the result row that ShowTripleResult processed last. The
    /// wheel receives them when lastres is true.
    /// </summary>
    private int[] winners;

    public Image m_singleBetPlayImg, m_singleBetimg, m_singleWinImg,
        m_doublebetPlayImg, m_doubleBetimg, m_doubleWinImg,
        m_tripleBetPlayImg, m_tripleBetimg, m_tripleWinImg,
        m_singleWinPlayImg, m_doubleWinPlayIMg, m_tripleWinPlayIMG;

    public Text m_singleLimitText, m_doubleLimitText, m_trippleLimitText;
    [HideInInspector]
    public Text singleText, doubleText, trippleText, 
            singlePlayText, doublePlayText, tripplePlayText,
            singleWinText, doubleWinText, trippleWinText;

    public Text m_singleplayText, m_doublePlayText, m_tripplePlayText, m_singleWintext, m_doubleWIntext, m_trippleWinText;

    /// <summary>
    /// Static handle to the live instance, assigned in Start. The static TotalBet setter
    /// dereferences it when the auto-spin controller exists and is idle.
    /// </summary>
    public static TripleMainScript mainScript;
    public static EventSystem eventSystem;
    #endregion

    /// <summary>
    /// Read-only view of Globals.UserMoney. DoubleBet and OnClickLastBet read Globals.UserMoney
    /// directly instead.
    /// </summary>
    public static double Balance { get { return Globals.UserMoney; } }


    public void SetFlag(int input) { Flag = input; }

    public int GetFlag() { return Flag; }

    public int GetWinningNo() { return winNumber; }

    // Use this for initialization
    void Start() {
        // Zeroes the client's transaction id before any bet of this screen can be submitted.
        Client.clientObj.trans_id = 0;
        VirtualKeybourdScript.current = EventSystem.current;
        // The chained assignment disables Clear, Play and Undo together. The TotalBet setter turns
        // them back on once a bet makes the total positive.
        clearButton.interactable = objPlay.GetComponent<Button>().interactable = undoButton.interactable = false;
        // Only the array is created here; its 100 entries start as null.
        m_trippleBUtScript = new TrippleBetButtonScript[100];
        // Prefixes the label "PlayerID: " to Globals.machine, so the player sees which machine id
        // this screen is running under.
        txtplayerid.text = "PlayerID: " + Globals.machine.ToString();

        mainScript = this;
        Globals.grandbet = 0.0d;
        Globals.grandwin = 0.0d;
         
        // Hands the total-bet and balance labels to Globals, so code working through Globals can
        // update this screen's text.
        Globals.totalBettext = totalPlayText;
        Globals.balanceText = balanceText;
        Globals.UserMoney = Globals.UserMoney;
        // Decodes the current game entry's dr_type bytes as UTF-8. Every later "F"/"O" branch in
        // this class reads the result.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        // Zeroing through the property also applies the zero-total button states when the
        // auto-spin controller is idle.
        TotalBet = 0;
        Globals.ecount = 0;

        // With limit labels present, the limits are only displayed. Without them, all three tiers
        // are forced to a minimum of 1 and a maximum of 5000, the values that Play and DoubleBet
        // then enforce.
        if(m_singleLimitText != null)
        {
            m_singleLimitText.text = "Min : " + Globals.m_trippleSingleMinLimit + "\t Max : " + Globals.m_trippleSingleMaxLimit;
            m_doubleLimitText.text = "Min : " + Globals.m_trippleDoubleMinLimit + "\t Max : " + Globals.m_trippleDoubleMaxLimit;
            m_trippleLimitText.text = "Min : " + Globals.m_trippleMinLimit + "\t Max : " + Globals.m_trippleMaxLimit;
        }
        else
        {
            float defaultMin = 1;
            float defaultMax = 5000;

            Globals.m_trippleMinLimit = Globals.m_trippleDoubleMinLimit = Globals.m_trippleSingleMinLimit = defaultMin;
            Globals.m_trippleMaxLimit = Globals.m_trippleDoubleMaxLimit = Globals.m_trippleSingleMaxLimit = defaultMax;
        }

        totalWinText.text = Globals.ConvertToDisplayMoney(0);

        Exit = false;
        isLastBetPresent = templastbet = false;

        eventSystem = EventSystem.current;

        // Both lookups rely on every tagged button having a name that int.Parse accepts, because
        // the sort compares names as integers.
        doubleBetButtons = FindGameObjectsWithTagAdv("DoubleBetButton");
        trippleBetButtons = FindGameObjectsWithTagAdv("TrippleBetButton");

        m_lastBetButton.interactable = false;
        // Lambdas are used so each button calls the method on this instance. Info and History
        // share InfoWindowShow, which tells them apart by the Button passed.
        m_lastBetButton.onClick.AddListener(() => { OnClickLastBet(); });
        undoButton.onClick.AddListener(() => { Undone(); });
        info.onClick.AddListener(() => { InfoWindowShow(info); });
        history.onClick.AddListener(() => { InfoWindowShow(history); });

        boolShowTripleResultList = true;
        // Requests the last draw data before the result list is built, so that ShowTripleResult
        // below has Globals.DrawResultList to work from.
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();

        // ShowTripleResult counts this object's children and inserts new rows at sibling index 1.
        // Its first child therefore stays as a fixed top element.
        objListParent = GameObject.Find("ResultList");

        // Under "F", players whose Globals.UserType is 0 get no Play button, because Countdown
        // submits any bets itself at five seconds left. The result list and the timer are shown
        // immediately.
        if (drtype.Contains("F")) {
            if (Globals.UserType == 0)
                objPlay.SetActive(false);

            StartCoroutine(Countdown());
            ShowTripleResult(true);
            objCountdownTimer.SetActive(true);
        }
        else if (drtype.Contains("O"))
        {
            objPlay.SetActive(true);
            objCountdownTimer.SetActive(false);
            UIInteractable = true;
            m_lastBetButton.interactable = isLastBetPresent;
        }
        autoButton.gameObject.SetActive(true);
        m_removeToggle.interactable = false;
        chipSelected = 2;
    }

    /// <summary>
    /// Bet amounts are never changed here. With a zero total, the remove toggle is switched off and
    /// the method returns; otherwise every single, double and triple button is asked to redraw
    /// through GUIUpdate.
    /// </summary>
    public void RemoveBet() {   // Remove BET button property manager function
        int i, j, k;
        if (TotalBet == 0) {
            if (m_removeToggle.isOn) {
                m_removeToggle.isOn = false;
            }
            return;
        } else {
            for (i = 0; i < singleBetButtons.Length; i++)
            {
                singleBetButtons[i].GetComponent<SingleBetButtonScript>().GUIUpdate();
            }
            for (j = 0; j < doubleBetButtons.Length; j++)
            {
                doubleBetButtons[j].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
            }
            for (k = 0; k < trippleBetButtons.Length; k++)
            {
                trippleBetButtons[k].GetComponent<TrippleBetButtonScript>().GUIUpdate();
            }
        }
    }
    
    /// <summary>
    /// The value is stored in the static flag so other scripts see it. On desktop only, the
    /// m_screenBlock overlay is shown whenever interaction is off.
    /// </summary>
    public bool UIInteractable {
        get { return boolTripleUIInteractable; }
        set {
            boolTripleUIInteractable = value;
            if(!Globals.isMobile)
                m_screenBlock.gameObject.SetActive(!boolTripleUIInteractable);
        }
           
    }

    // Update is called once per frame
    void Update() {
        // The server time is rendered every frame with one extra space added before its first
        // space, so "a b" becomes "a  b". The string must contain a space, or Insert receives
        // index -1 and throws.
        textspace = Globals.GetServerTime().ToString();
        objServerTime.GetComponent<Text>().text = textspace.Insert(textspace.IndexOf(' '), " "); 
    }

    /// <summary>
    /// Function manages Undo button properties
    /// </summary>
    void Undone() {
        // Undo is ignored while Globals.boolInteractable is false; Countdown sets it false from
        // five seconds before the draw.
        if (!Globals.boolInteractable) {
            return;
        }

        if (Globals.tripleUndoStack.Count <= 0)
            return;

        // Each record may cover several bets, such as a whole Last Bet or Double Up action, and
        // they are all reverted together.
        Globals.TripleUndo tempUndo = Globals.tripleUndoStack.Pop();

        // Once the stack is empty, the controls return to their no-bets layout, and the last-bet
        // button reappears only if a previous round exists.
        if (Globals.tripleUndoStack.Count <= 0) {
            undoButton.interactable = false;
            m_removeToggle.interactable = false;
            m_removeToggle.isOn = false;

            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);

            m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = isLastBetAvailable();
        }

        // Each recorded amount is subtracted from its slot. Reset methods record negative amounts,
        // so undoing a clear puts the bets back: clearing 50 on single 3 pushes -50, and undo
        // computes singleBet[3] -= -50, giving 50, while TotalBet rises by 50.
        for (int j = 0; j < tempUndo.prevButtonIndices.Length; j++) {
            switch (tempUndo.prevButtonTag[j])
            {
                // The betCount steps keep one count per nonzero slot. A slot that goes from 0 to
                // nonzero gains 1 and keeps it. A slot that goes from nonzero to 0 loses 1. A slot
                // that stays nonzero ends unchanged.
                case "SingleBetButton":
                    if (singleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount++;
                    singleBet[tempUndo.prevButtonIndices[j]] -= tempUndo.prevBets[j];
                    TotalBet -= tempUndo.prevBets[j];
                    SingleBetButtonScript.m_singleBUtScript[tempUndo.prevButtonIndices[j]].GUIUpdate();
                    if (singleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount--;
                    break;
                case "DoubleBetButton":
                    if (doubleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount++;
                    doubleBet[tempUndo.prevButtonIndices[j]] -= tempUndo.prevBets[j];
                    TotalBet -= tempUndo.prevBets[j];
                    DoubleBetButtonsScript.m_doubleButtonScript[tempUndo.prevButtonIndices[j]].GUIUpdate();
                    if (doubleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount--;
                    break;
                case "TrippleBetButton":
                    if (trippleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount++;
                    trippleBet[tempUndo.prevButtonIndices[j]] -= tempUndo.prevBets[j];
                    TotalBet -= tempUndo.prevBets[j];
                    
                    // Only 100 triple button scripts exist, so the bet index is reduced modulo
                    // 100: bet 457 redraws slot 57, and the button applies the current pane
                    // itself.
                    m_trippleBUtScript[tempUndo.prevButtonIndices[j] % 100].GUIUpdate();
                    if (trippleBet[tempUndo.prevButtonIndices[j]] == 0)
                        Globals.betCount--;
                    break;
            }
        }

    }

    /// <summary>
    /// The three arrays are parallel, with one tag, one index and one signed amount per position.
    /// Undone subtracts each amount from the tagged array. The reset methods push a record even
    /// when they cleared nothing, and popping such an empty record changes no bet.
    /// </summary>
    public static void AddToTripleUndo(string[] prevButtonTags, int[] currentButton, int[] bet) {
        Globals.TripleUndo tripleUndo = new Globals.TripleUndo();
        tripleUndo.prevButtonTag = prevButtonTags;
        tripleUndo.prevButtonIndices = currentButton;
        tripleUndo.prevBets = bet;
        Globals.tripleUndoStack.Push(tripleUndo);
    }

    /// <summary>
    /// Method that shows triple result in form of list at the top right corner
    /// </summary>
    /// <param name="lastres"> True when method is called from Game Screen and game result page</param>
    public void ShowTripleResult(bool lastres) {

        // flag becomes true when the list already has rows. Then only the newest maxShow results
        // are taken from the end of DrawResultList rather than from its start.
        bool flag = false;
        if (Globals.DrawResultList.Count > 0) {

            boolShowTripleResultList = false;
            winners = new int[3];
            // Child 0 of the list is fixed, so childCount - 1 is the number of result rows already
            // shown. With 5 results and 4 children, maxShow is 2, and the loop adds
            // DrawResultList[3] and DrawResultList[4].
            int maxShow = Globals.DrawResultList.Count - (objListParent.transform.childCount - 1);

            // When the rows outnumber the results by one, the difference of -1 is turned into a
            // single row.
            if (maxShow == -1)
                maxShow = 1;

            // With only the fixed child present, every result is added in list order. Each new row
            // goes to sibling index 1, so the last result in the list ends up at the top.
            if (objListParent.transform.childCount == 1) {
                maxShow = Globals.DrawResultList.Count;
            } else {
                flag = true;
            }

            for (int i = 0; i < maxShow; i++) {

                GameObject ini = Instantiate(objPrefabElement);
                ini.transform.SetParent(objListParent.transform, false);
                ini.transform.SetSiblingIndex(1);
                // The draw number is read from the ASCII bytes of slno and must be a decimal
                // integer, or Convert.ToInt32 throws and stops the loop.
                string Winnervalue = System.Text.Encoding.ASCII.GetString(flag ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (maxShow - 1) + i].slno : Globals.DrawResultList[i].slno);
                print("3res" + Winnervalue);
                // The value is split into hundreds, tens and units digits, so 472 gives 4, 7 and
                // 2.
                SeparateNumbers(out winners[0], out winners[1], out winners[2], Convert.ToInt32(Winnervalue));

                // On desktop, each row has three groups: the three-digit result, its last two
                // digits and its last digit, matching the triple, double and single bet tiers.
                // Each digit takes the colour of its position.
                if (!Globals.isMobile) {
                    ini.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[0].ToString();
                    ini.transform.GetChild(0).GetChild(0).GetChild(1).GetComponentInChildren<Text>().text = winners[1].ToString();
                    ini.transform.GetChild(0).GetChild(0).GetChild(2).GetComponentInChildren<Text>().text = winners[2].ToString();
                    ini.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[0];
                    ini.transform.GetChild(0).GetChild(0).GetChild(1).GetComponentInChildren<Text>().color = resultColors[1];
                    ini.transform.GetChild(0).GetChild(0).GetChild(2).GetComponentInChildren<Text>().color = resultColors[2];

                    ini.transform.GetChild(1).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[1].ToString();
                    ini.transform.GetChild(1).GetChild(0).GetChild(1).GetComponentInChildren<Text>().text = winners[2].ToString();
                    ini.transform.GetChild(1).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[1];
                    ini.transform.GetChild(1).GetChild(0).GetChild(1).GetComponentInChildren<Text>().color = resultColors[2];

                    ini.transform.GetChild(2).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[2].ToString();
                    ini.transform.GetChild(2).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[2];

                   
                } else {
                    
                    // On mobile, the digits are concatenated, so a result of 5 shows as "005",
                    // "05" and "5".
                    ini.transform.GetChild(0).GetComponentInChildren<Text>().text = 
                            winners[0].ToString() + 
                            winners[1].ToString() + 
                            winners[2].ToString();
                    ini.transform.GetChild(1).GetComponentInChildren<Text>().text =
                            winners[1].ToString() +
                            winners[2].ToString();
                    ini.transform.GetChild(2).GetComponentInChildren<Text>().text =
                            winners[2].ToString();

                    // On mobile only, when a winning value is stored, the win amount for each tier
                    // with a bet on the winning number is written out. This code runs once per row
                    // added.
                    if (Globals.valTripleSpin != 0 || Globals.valTripleTimer != 0) {
                        winno = -1;
                        if (drtype.Contains("F"))
                            winno = Globals.valTripleTimer;
                        else if (drtype.Contains("O"))
                            winno = Globals.valTripleSpin;

                        int num2, num1, res;
                        // res, num2 and num1 are the last three, two and one digits: 1472 gives
                        // 472, 72 and 2.
                        res = winno % 1000;
                        num2 = winno % 100;
                        num1 = winno % 10;
                       

                        // This branch only runs on mobile, so winIndex is always 1 here.
                        int winIndex = !Globals.isMobile ? 3 : 1;

                        if (singleBet[num1] > 0) {
                            SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = singleBet[num1].ToString();
                            // The amount is parsed back from the label just written and multiplied
                            // by the pay value truncated to an int. A bet of 10 with a pay of 9.5
                            // shows WIN:90.
                            int singleWin = int.Parse(SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            singleWin *= (int)Globals.TSinglePay;
                            m_singleWintext.text = "WIN:" + singleWin.ToString();
                            m_singleWinImg.gameObject.SetActive(true);
                        }
                        if (doubleBet[num2] > 0) {
                            DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = doubleBet[num2].ToString();
                            int doubleWin = int.Parse(DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            doubleWin *= (int)Globals.TDoublePay;
                            m_doubleWIntext.text = "WIN:" + doubleWin.ToString();
                            m_doubleWinImg.gameObject.SetActive(true);
                        }
                        if (trippleBet[res] > 0) {
                            // The triple button slot is res % 100, matching the 100 reusable
                            // triple buttons.
                            m_trippleBUtScript[res % 100].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = trippleBet[res].ToString();
                            int tripleWin = int.Parse(m_trippleBUtScript[res % 100].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            tripleWin *= (int)Globals.TTriplePay;
                            m_trippleWinText.text = "WIN:" + tripleWin.ToString();
                            m_tripleWinImg.gameObject.SetActive(true);
                        }
                    }
                }
            }
            // The wheel receives the digits of the last row processed in the loop above, and this
            // only happens when DrawResultList is not empty.
            if (lastres)
                wheelRotationScript.SetWheelNumbers(winners);
        }
    }

    /// <summary>
    /// Runs until stopped from outside. StartBlink starts it by name so that
    /// StopCoroutine("ColorCount") can end it three seconds later. It first marks the winning
    /// buttons, then flashes their markers.
    /// </summary>
    IEnumerator ColorCount() {
        if (winno == -1)
            yield return null;


        int num3, num2, num1, WinIndex;

        // num3 selects the triple button slot (last two digits), num2 the double button and num1
        // the single button. Winno 472 gives 72, 72 and 2.
        num3 = winno % 100;
        num2 = winno % 100;
        num1 = winno % 10;

        // On desktop the win child is index 3, on mobile index 2.
        WinIndex = !Globals.isMobile ? 3 : 2;

        // The winning single and double buttons show their bet amount, image and label only when a
        // bet was placed on them; otherwise the text is blank and the graphics are disabled.
        SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = (singleBet[num1] > 0) ? singleBet[num1].ToString() : string.Empty;
        DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = (doubleBet[num2] > 0) ? doubleBet[num2].ToString() : string.Empty;

        SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).GetComponent<Image>().enabled = singleBet[num1] > 0;
        DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).GetComponent<Image>().enabled = doubleBet[num2] > 0;

        SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = singleBet[num1] > 0;
        DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = doubleBet[num2] > 0;

        Toggle[] WinToggle = !Globals.isMobile ? m_toglesDesktop : m_toglesMobile;
        // Pane toggle based on result
        TrippleBetButtonScript.paneSelected = (winno % 1000) / 100 * 100;
        WinToggle[(winno % 1000) / 100].isOn = true;

        // Color Triple button group
        for (int i = 0; i < trippleBetButtons.Length; i++) {
            trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
        }

        m_trippleBUtScript[num3].ButtonImageTransform.gameObject.SetActive(false);
        // The label is zero-padded to three digits, so 7 becomes "007" and 42 becomes "042".
        m_trippleBUtScript[num3].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().text =
            winno % 1000 < 10 ? "00" + (winno % 1000).ToString() :
        winno % 1000 >= 10 && winno % 1000 < 100 ? "0" + (winno % 1000).ToString() :
        (winno % 1000).ToString();

        m_trippleBUtScript[num3].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = trippleBet[winno % 1000] > 0;
        m_trippleBUtScript[num3].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = trippleBet[winno % 1000] > 0 ? trippleBet[winno % 1000].ToString(): string.Empty;
        m_trippleBUtScript[num3].transform.GetChild(WinIndex).GetComponent<Image>().enabled = trippleBet[winno % 1000] > 0;
        yield return null;

        // Each frame, after rendering, the three win markers are made visible, and their child 3
        // follows m_blink. The counters switch m_blink after it has held for about twelve frames.
        // Starting true, m_timerOff climbs to 11 and the next frame turns it false; then m_timeron
        // does the same.
        while (true) {
            yield return new WaitForEndOfFrame();
            SingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
            DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject.SetActive(true);
            m_trippleBUtScript[num3].m_win.gameObject.SetActive(true);

            SingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).gameObject.SetActive(m_blink);
            DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).gameObject.SetActive(m_blink);
            m_trippleBUtScript[num3].m_win.GetChild(3).gameObject.SetActive(m_blink);

           

            if (m_timeron > 10) {
                m_timeron = 0;
                m_blink = true;
            } else if (m_timerOff > 10) {
                m_timerOff = 0;
                m_blink = false;
            }

            if (m_blink)
                m_timerOff++;
            else
                m_timeron++;

        }
    }

    /// <summary>
    /// When Globals.ecount is nonzero, the chip animation is skipped and the round ends at once
    /// through OffWin.
    /// </summary>
    IEnumerator Move() {
        if (Globals.ecount != 0) {
            StartCoroutine(OffWin());
            yield break;
        }

        if (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
            yield return new WaitForSeconds(0);

        // Losing chips fly to m_upObj first. Win chips only start moving toward m_downObj once the
        // loose list has been cleared.
        while (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0) {
            yield return new WaitForEndOfFrame();

            float distance = 0, count = 0, fracJourney = 0;

            int i = 0;

            if (Globals.m_looseObj.Count > 0) {
                for (i = 0; i < Globals.m_looseObj.Count; i++) {
                    distance = Vector2.Distance(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position);

                    // The Lerp fraction is speed * deltaTime / distance, so each frame moves about
                    // 500 units per second. For example, a distance of 1000 and deltaTime 0.02
                    // give 0.01, a 10-unit step. Vector2.Lerp clamps fractions above 1.
                    fracJourney = 500f * Time.deltaTime / distance;

                    Globals.m_looseObj[i].LooseObj.transform.position = Vector2.Lerp(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position, fracJourney);
                    // A chip within 2 units of its target counts as arrived. When every chip in
                    // the list has arrived in the same pass, the list is cleared, which also ends
                    // the for loop because Count drops to 0.
                    if (Vector2.Distance(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position) <= 2) {
                        count++;
                    }

                    if (count == Globals.m_looseObj.Count) {
                        Globals.m_looseObj.Clear();
                        if (Globals.m_winObj.Count == 0) {
                            StartCoroutine(OffWin());
                        }
                    }
                }
            } else if (Globals.m_winObj.Count > 0) {
                for (i = 0; i < Globals.m_winObj.Count; i++) {
                    distance = Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position);
                    // Win chips use their own m_sped, which ShoWin sets to 1500 for single, 1200
                    // for double and 900 for triple.
                    fracJourney = Globals.m_winObj[i].m_sped * Time.deltaTime / distance;
                    Globals.m_winObj[i].WinObj.transform.position = Vector2.Lerp(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position, fracJourney);
                    if (Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position) <= 2) {
                        count++;
                    }

                    if (count == Globals.m_winObj.Count) {
                        Globals.m_winObj.Clear();


                        foreach (Globals.WinObjs temp in Globals.m_winObj) {
                            temp.WinObj.transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(true);
                        }
                        StartCoroutine(OffWin());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Local positions of the win markers' child 3, saved by ShoWin for single, double and triple.
    /// The reset methods move the markers back to these positions.
    /// </summary>
    [HideInInspector]
    public Vector3[] winPos = new Vector3[3];
    /// <summary>
    /// Only the last three digits are used: 1472 gives 4, 7 and 2.
    /// </summary>
    void SeparateNumbers(out int num1, out int num2, out int num3, int input) {
        num1 = (input / 100) % 10;
        num2 = (input / 10) % 10;
        num3 = (input) % 10;
    }

    /// <summary>
    /// The value is stored in Globals.TotalBet. The setter also switches Clear, Undo, Remove and
    /// Play, but only when the auto-spin controller exists and its spin is 0; otherwise only the
    /// value changes.
    /// </summary>
    public static float TotalBet {
        get{
            return Globals.TotalBet;
        }
        set {
            Globals.TotalBet = value;

            if(AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) {
                // At zero total, Undo stays enabled only if undo records remain, so a clear can
                // still be reverted. Play is disabled only under "O"; under "F", Countdown handles
                // submission.
                if (Globals.TotalBet <= 0) {
                    mainScript.clearButton.interactable = false;
                    if (Globals.tripleUndoStack.Count <= 0)
                        mainScript.undoButton.interactable = false;
                    else
                        mainScript.undoButton.interactable = true;

                    mainScript.m_removeToggle.interactable = false;
                    mainScript.m_removeToggle.isOn = false;
                    if (drtype[0] == 'O') {
                        mainScript.objPlay.GetComponent<Button>().interactable = false;
                    }
                } else {
                    mainScript.clearButton.interactable = true;
                    mainScript.undoButton.interactable = true;
                    mainScript.m_removeToggle.interactable = true;
                    // With a positive total, Play is re-enabled unless the auto-spin controller's
                    // flag is set.
                    if(!AutoSpinControler.thisObj.flag)
                        mainScript.objPlay.GetComponent<Button>().interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Last bet is being modified
    /// </summary>
    public void Play() {
        // The first validation pass checks every nonzero bet against its tier's limits. Any bet
        // outside them shows a message and returns before anything is locked or sent. With limits
        // of 1 to 5000, a single bet of 6000 stops with "Maximum BetLimit 5000".
        bool tempBool;
        print("Play()");
        for (int j = 0; j < singleBet.Length; j++) {
            if (singleBet[j] != 0) {
                if (singleBet[j] < Globals.m_trippleSingleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleSingleMinLimit);
                    return;
                } else if (singleBet[j] > Globals.m_trippleSingleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleSingleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        for (int j = 0; j < doubleBet.Length; j++) {
            if (doubleBet[j] != 0) {
                if (doubleBet[j] < Globals.m_trippleDoubleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleDoubleMinLimit);
                    return;
                } else if (doubleBet[j] > Globals.m_trippleDoubleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleDoubleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        for (int j = 0; j < trippleBet.Length; j++) {
            if (trippleBet[j] != 0) {
                if (trippleBet[j] < Globals.m_trippleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleMinLimit);
                    return;
                } else if (trippleBet[j] > Globals.m_trippleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        // The UI is locked, and templastbet is cleared here and then set again by the pass below,
        // so it ends true only if at least one slot is nonzero.
        tempBool = templastbet = false;
        UIInteractable = tempBool;
        undoButton.interactable = clearButton.interactable = tempBool;
        m_removeToggle.interactable = false;
        m_removeToggle.isOn = false;

        // Any open input field is hidden and forgotten before submission.
        if (Globals.currentInputField != null) {
            Globals.currentInputField.gameObject.SetActive(false);
            Globals.currentInputField = null;
        }


        for (int j = 0; j < singleBet.Length; j++) {
            if (singleBet[j] != 0) {
                if (singleBet[j] < Globals.m_trippleSingleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleSingleMinLimit);
                    return;
                } else if (singleBet[j] > Globals.m_trippleSingleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleSingleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        for (int j = 0; j < doubleBet.Length; j++) {
            if (doubleBet[j] != 0) {
                if (doubleBet[j] < Globals.m_trippleDoubleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleDoubleMinLimit);
                    return;
                } else if (doubleBet[j] > Globals.m_trippleDoubleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleDoubleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        for (int j = 0; j < trippleBet.Length; j++) {
            if (trippleBet[j] != 0) {
                if (trippleBet[j] < Globals.m_trippleMinLimit) {
                    MessageBox.Show("Minimum BetLimit " + Globals.m_trippleMinLimit);
                    return;
                } else if (trippleBet[j] > Globals.m_trippleMaxLimit) {
                    MessageBox.Show("Maximum BetLimit " + Globals.m_trippleMaxLimit);
                    return;
                } else {
                    templastbet = true;
                }
            }
        }

        // Client.clientObj.Submit_Data receives this GameObject. After that call, Last Bet, Play,
        // History, Info and Auto stay disabled until ClearBets enables them again.
        Client.clientObj.Submit_Data(this.gameObject);

        tempBool = m_lastBetButton.interactable = objPlay.GetComponent<Button>().interactable = false;
        history.interactable = info.interactable = false;
        m_lastBetButton.gameObject.SetActive(true);
        m_doubleUpButton.gameObject.SetActive(false);
        autoButton.interactable = false;

        if (m_removeToggle.isOn) {
            m_removeToggle.isOn = false;
        }

        // Only a round with bets overwrites the snapshot. Single 3 = 10 and double 45 = 20 give
        // totalLastBet 30.
        if (templastbet) {
            totalLastBet = 0;
            for (int i = 0; i < singleBet.Length; i++) {
                lsingleBet[i] = singleBet[i];
                totalLastBet += lsingleBet[i];
            }
            for (int i = 0; i < doubleBet.Length; i++) {
                ldoubleBet[i] = doubleBet[i];
                totalLastBet += ldoubleBet[i];
            }
            for (int i = 0; i < trippleBet.Length; i++) {
                ltrippleBet[i] = trippleBet[i];
                totalLastBet += ltrippleBet[i];
            }
            isLastBetPresent = templastbet;
        }
    }
    /// <summary>
    /// Ends a round: resets the blink state, refreshes the last draw, restarts the countdown for
    /// "F" games and restarts the broadcast receiver. After one second it hides every win marker
    /// and clears the bets.
    /// </summary>
    IEnumerator OffWin() {
        m_blink = false;
        m_timerOff = m_timeron = 0;
        Globals.GetLastDraw();
        print("offwin");
        if (drtype[0] == 'F') {
            StartCoroutine(Countdown());
        }

        Globals.RestartBroadcastReseiver(false);
        yield return new WaitForSeconds(1f);

        for (int j = 0; j < SingleBetButtonScript.m_singleBUtScript.Length; j++) {
            if (SingleBetButtonScript.m_singleBUtScript[j].m_win != null)
                SingleBetButtonScript.m_singleBUtScript[j].m_win.gameObject.SetActive(false);
        }

        for (int j = 0; j < DoubleBetButtonsScript.m_doubleButtonScript.Length; j++) {
            if (DoubleBetButtonsScript.m_doubleButtonScript[j].m_win != null)
                DoubleBetButtonsScript.m_doubleButtonScript[j].m_win.gameObject.SetActive(false);
        }

        // The triple button array has 100 fixed slots, so the loop is bounded by that count rather
        // than by trippleBetButtons.
        for (int j = 0; j < 100; j++) {
            if (m_trippleBUtScript[j].m_win != null)
                m_trippleBUtScript[j].m_win.gameObject.SetActive(false);
        }
        // ClearBets returns without doing anything while Globals.boolInteractable is false, so the
        // bets stay in that case.
        ClearBets();
    }

    /// <summary>
    /// Last bet button properties for Triple
    /// </summary>
    public void OnClickLastBet() {
        // Repeating the last bet is refused if input is blocked, if totalLastBet exceeds
        // Globals.UserMoney ("Low Points"), or if no previous round exists.
        OnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable) {
            return;
        }

        if (totalLastBet > Globals.UserMoney) {
            MessageBox.Show("Low Points");
            return;
        }

        List<int> indexList = new List<int>();
        List<int> betList = new List<int>();
        List<string> prevButtonTag = new List<string>();

        bool isInserted = false;

        if (!isLastBetPresent) {
            Globals.Server_Error = "No last bet is available.";
            MessageBox.Show(Globals.Server_Error);
            return;
        }

        // Current bets are cleared first, so the last bet replaces them instead of adding to them.
        // When the auto-spin controller is idle, ClearBets also empties the undo stack.
        ClearBets();

        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) {
            undoButton.interactable = true;
            m_removeToggle.interactable = true;
            m_doubleUpButton.gameObject.SetActive(true);
            m_lastBetButton.gameObject.SetActive(false);
        }
        for (int i = 0; i < lsingleBet.Length; i++) {
            if (lsingleBet[i] != 0) {    //if amount not 0
                singleBet[i] = lsingleBet[i];   // retrive last bet
                // Each restored slot adds its amount through the TotalBet setter and counts once
                // in betCount.
                TotalBet += lsingleBet[i];
                Globals.betCount++;
                singleBetButtons[i].GetComponent<SingleBetButtonScript>().GUIUpdate();
                indexList.Add(i);
                betList.Add(lsingleBet[i]);
                prevButtonTag.Add("SingleBetButton");
                isInserted = true;
            }
        }

        for (int i = 0; i < ldoubleBet.Length; i++) {
            if (ldoubleBet[i] != 0) {    //if amount not 0
                doubleBet[i] = ldoubleBet[i];// retrive last bet
                TotalBet += ldoubleBet[i];
                Globals.betCount++;
                doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
                indexList.Add(i);
                betList.Add(ldoubleBet[i]);
                prevButtonTag.Add("DoubleBetButton");
                isInserted = true;
            }
        }

        // Triple buttons are not redrawn per slot; the loop after the undo push redraws all of
        // them at once.
        for (int i = 0; i < ltrippleBet.Length; i++) {
            if (ltrippleBet[i] != 0) {    //if amount not 0
                trippleBet[i] = ltrippleBet[i];  // retrive last bet
                TotalBet += ltrippleBet[i];
                Globals.betCount++;
                indexList.Add(i);
                betList.Add(ltrippleBet[i]);
                prevButtonTag.Add("TrippleBetButton");
                isInserted = true;
            }
        }

        // All restored bets go into one undo record, so a single Undo removes the whole repeated
        // bet. This record is only pushed while the auto-spin controller is idle.
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0 && isInserted) {
            isInserted = false;
            m_doubleUpButton.gameObject.SetActive(true);
            m_doubleUpButton.interactable = true;
            m_lastBetButton.interactable = false;
            m_lastBetButton.gameObject.SetActive(false);
            AddToTripleUndo(prevButtonTag.ToArray(), indexList.ToArray(), betList.ToArray());
        }

        for (int i = 0; i < trippleBetButtons.Length; i++) {
            trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
        }
    }

    /// <summary>
    /// To check if last bet is available if not the get last draw would take care of the reset operation
    /// </summary>
    /// <returns></returns>
    public bool isLastBetAvailable()
    {
        // Reports whether Play has saved a previous round's bets that OnClickLastBet can restore.
        return isLastBetPresent;
    }

    /// <summary>
    /// It Clears the double and single bets as well
    /// </summary>
    public void ClearBets() {
        // ClearBets does nothing while Globals.boolInteractable is false.
        if (!Globals.boolInteractable) {
            return;
        }
        /* Reset:  To reset bets made in previous draw */
        /* This clear bet function can be used to clear current and past bets */
        SingleBetReset();
        DoubleBetReset();
        TripleBetReset();

        totalSingleBet = 0;
        totalDoubleBet = 0;
        totalTripleBet = 0;

        // After the resets, the tier totals, betCount, TotalBet and the win text are forced to
        // zero whatever the resets left.
        Globals.betCount = 0;

        TotalBet = 0;

        totalWinText.text = Globals.ConvertToDisplayMoney(0);
        Globals.TotalWin = 0;

        Globals.m_winObj.Clear();
        // While the auto-spin controller is idle, the controls return to the betting layout and
        // the undo stack is emptied, dropping the records just pushed by the resets.
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) {

            m_doubleUpButton.gameObject.SetActive(false);
            m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = isLastBetPresent;
            if (!AutoSpinControler.thisObj.flag) {
                history.interactable = info.interactable = true;
            }
            m_autoButton.interactable = true;
            Globals.tripleUndoStack.Clear();
            UIInteractable = true;
            WheelRotationScript.wheelRotationScript.m_exitButton.interactable = true;
            WheelRotationScript.wheelRotationScript.autoInputField.interactable = true;
            autoButton.interactable = true;
            m_removeToggle.interactable = false;
            m_removeToggle.isOn = false;
        }
        AutoSpinControler.thisObj.loop = false;
    }

    /// <summary>
    /// Resets single bets replaced clear button redundancy
    /// </summary>
    /// <param name="button"> NoUse </param>
    public void SingleBetReset(Button button = null) {
        OnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0)) {
            return;
        }

        List<int> indexList = new List<int>();
        List<int> betList = new List<int>();

        for (int i = 0; i < singleBetButtons.Length; i++) {
            if (singleBet[i] > 0) {
                indexList.Add(i);
                betList.Add(-singleBet[i]);

                TotalBet -= singleBet[i];
                singleBet[i] = 0;
                Globals.betCount--;
                singleBetButtons[i].GetComponent<SingleBetButtonScript>().GUIUpdate();
            }
        }

        // When the total reaches zero with Double Up showing, the Last Bet button takes its place
        // and is enabled.
        if (TotalBet == 0 && m_doubleUpButton.IsActive()) {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
            m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;
        }

        AddToTripleUndo(Enumerable.Repeat("SingleBetButton", indexList.Count).ToArray(), indexList.ToArray(), betList.ToArray());

        if (!Globals.isMobile) {
            // On desktop, the win marker of the button at winno % 10 is hidden and moved back to
            // the position saved in winPos[0].
            SingleBetButtonScript.m_singleBUtScript[winno % 10].m_win.gameObject.SetActive(false);
            SingleBetButtonScript.m_singleBUtScript[winno % 10].m_win.transform.localPosition = winPos[0];
        }
        if (!Globals.isMobile) {
            SingleBetButtonScript.m_singleBUtScript[winno % 10].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets Double Bets and replace button redundancy
    /// </summary>
    /// <param name="button"> no use </param>
    public void DoubleBetReset(Button button = null) {

        // Works like SingleBetReset for the 100 double slots, recording negative amounts for undo.
        OnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0)) {
            return;
        }

        List<int> indexList = new List<int>();
        List<int> betList = new List<int>();

        for (int i = 0; i < doubleBetButtons.Length; i++) {
            if ( doubleBet[i] > 0) {
                indexList.Add(i);
                betList.Add(-doubleBet[i]);

                TotalBet -= doubleBet[i];
                doubleBet[i] = 0;
                Globals.betCount--;
                doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
            }
        }

        if (TotalBet == 0 && m_doubleUpButton.IsActive()) {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
            m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;
        }

        AddToTripleUndo(Enumerable.Repeat("DoubleBetButton", indexList.Count).ToArray(), indexList.ToArray(), betList.ToArray());

        if (!Globals.isMobile) {
            // On desktop, the marker of the button at winno % 100 is hidden and moved back to
            // winPos[1].
            DoubleBetButtonsScript.m_doubleButtonScript[winno % 100].m_win.gameObject.SetActive(false);
            DoubleBetButtonsScript.m_doubleButtonScript[winno % 100].m_win.transform.localPosition = winPos[1];
            DoubleBetButtonsScript.m_doubleButtonScript[winno % 100].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets triplebets replaces buttons redundancy
    /// </summary>
    /// <param name="button">No use</param>
    public void TripleBetReset(Button button = null) {
        // All 1000 triple slots are scanned, not just the visible buttons. Amounts are recorded as
        // negatives for undo, and the buttons are redrawn together at the end.
        OnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0)) {
            return;
        }

        List<int> indexList = new List<int>();
        List<int> betList = new List<int>();

        for (int i = 0; i < trippleBet.Length; i++) {
            if (trippleBet[i] > 0) {
                indexList.Add(i);
                betList.Add(-trippleBet[i]);
                TotalBet -= trippleBet[i];
                Globals.betCount--;
                trippleBet[i] = 0;
            }
        }

        if (TotalBet == 0 && m_doubleUpButton.IsActive()) {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
            m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;
        }

        AddToTripleUndo(Enumerable.Repeat("TrippleBetButton", indexList.Count).ToArray(), indexList.ToArray(), betList.ToArray());

        if (!Globals.isMobile) {
            // The button for winno % 100 is checked for null along its chain before its marker is
            // hidden and moved back to winPos[2].
            TrippleBetButtonScript selectedButton = m_trippleBUtScript[winno % 100];
            if (selectedButton != null && selectedButton.m_win != null && selectedButton.m_win.gameObject != null) {
                selectedButton.m_win.gameObject.SetActive(false);
                selectedButton.m_win.transform.localPosition = winPos[2];
                selectedButton.transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < trippleBetButtons.Length; i++) {
            trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
        }
    }

    /// <summary>
    /// Handle the Double Up button properties in Triple Forum game
    /// </summary>
    public void DoubleBet() {
        OnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable) {
            return;
        }
        if (drtype[0] == 'F') {
            if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes < 0) {
                MessageBox.Show("No More Bets Please");
                return;
            }
        }

        List<int> indexList = new List<int>();
        List<int> betList = new List<int>();
        List<string> prevButtonTag = new List<string>();

        bool isInserted = false;

        if (UIInteractable) {
            int[] maxBet = new int[3];
            int maxBetValue = 0;

            maxBet[0] = singleBet.Max();
            maxBet[1] = doubleBet.Max();
            maxBet[2] = trippleBet.Max();

            maxBetValue = maxBet.Max();

            // The balance must cover twice the current total: a total of 100 needs at least 200.
            if (Globals.UserMoney >= TotalBet * 2) {
                // The check uses each tier's largest bet. With a single maximum of 5000, a single
                // bet of 3000 would become 6000 and blocks the whole action.
                if (maxBet[0] * 2 <= Globals.m_trippleSingleMaxLimit &&
                    maxBet[1] * 2 <= Globals.m_trippleDoubleMaxLimit &&
                    maxBet[2] * 2 <= Globals.m_trippleMaxLimit) {

                    for (int i = 0; i < singleBet.Length; i++) {
                        // Only slots nonzero now and in the last bet are doubled. For a bet of 10
                        // on both sides, TotalBet gains 10, the record holds +10 and the slot
                        // becomes 20.
                        if (singleBet[i] != 0 && lsingleBet[i] != 0) {
                            
                            TotalBet += singleBet[i];
                            indexList.Add(i);
                            betList.Add(singleBet[i]);
                            prevButtonTag.Add("SingleBetButton");
                            isInserted = true;
                            singleBet[i] += singleBet[i];
                            singleBetButtons[i].GetComponent<SingleBetButtonScript>().GUIUpdate();
                        }
                    }

                    for (int i = 0; i < doubleBet.Length; i++) {
                        if (doubleBet[i] != 0 && ldoubleBet[i] != 0) {
                            
                            TotalBet += doubleBet[i];
                            indexList.Add(i);
                            betList.Add(doubleBet[i]);
                            prevButtonTag.Add("DoubleBetButton");
                            isInserted = true;
                            doubleBet[i] += doubleBet[i];
                            doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();
                        }
                    }

                    for (int i = 0; i < trippleBet.Length; i++) {
                        if (trippleBet[i] != 0 && ltrippleBet[i] != 0) {
                            
                            TotalBet += trippleBet[i];
                            indexList.Add(i);
                            betList.Add(trippleBet[i]);
                            prevButtonTag.Add("TrippleBetButton");
                            isInserted = true;
                            trippleBet[i] += trippleBet[i];
                        }
                    }
                    
                    // All doubled slots go into one undo record, so one Undo halves them back.
                    if (isInserted) {
                        isInserted = false;
                        AddToTripleUndo(prevButtonTag.ToArray(), indexList.ToArray(), betList.ToArray());
                    }

                    for (int i = 0; i < trippleBetButtons.Length; i++) {
                        trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
                    }

                }
                else
                {
                    // The limit message names the tier holding the largest amount among the three
                    // tiers, and Array.IndexOf picks the first tier on a tie.
                    switch (Array.IndexOf(maxBet, maxBetValue))
                    {
                        case 0: Globals.Server_Error = "You Reached UpperLimt On SingleBet"; MessageBox.Show("You Reached UpperLimt On SingleBet"); break;
                        case 1: Globals.Server_Error = "You Reached UpperLimt On DoubleBet"; MessageBox.Show("You Reached UpperLimt On DoubleBet"); break;
                        case 2: Globals.Server_Error = "You Reached UpperLimt On TrippleBet"; MessageBox.Show("You Reached UpperLimt On TrippleBet"); break;
                    }

                    MessageBox.Show(Globals.Server_Error);
                }

            } else {
                Globals.Server_Error = "Low Balance";
                MessageBox.Show(Globals.Server_Error = "Low Points");
            }
        }
    }

    /// <summary>
    /// Opens history and banner info window
    /// </summary>
    /// <param name="btName"> History/Info Button</param>
    public void InfoWindowShow(Button btName) {
        if (UIInteractable) {
            GetComponent<Canvas>().enabled = false;
            InfoWindowPrefab.SetActive(true);

			GameObject objHistoryList = InfoWindowPrefab.transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").gameObject;
			GameObject objHistoryListMob = InfoWindowPrefab.transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").gameObject;

            if (!Globals.isMobile) {
                objHistoryList.SetActive(true);
                if (btName == history) {
                    History.m_history.OpenHistory();
                }
                objHistoryListMob.SetActive(false);
            } else {
                objHistoryListMob.SetActive(true);
                if (btName == history) {
                    History.m_history.OpenHistory();
                }
                objHistoryList.SetActive(false);
            }
            if (btName == info) {
                StartCoroutine(ToggleValueChanged(InfoWindowPrefab.GetComponent<InfoScript>().toggleGameRules));
            } else if (btName == history) {
                StartCoroutine(ToggleValueChanged(InfoWindowPrefab.GetComponent<InfoScript>().toggleHistory));
            }
        }
    }


    /// <summary>
    /// Waits until the end of the frame so the toggle is set after the just-activated window has
    /// run a frame.
    /// </summary>
    IEnumerator ToggleValueChanged(Toggle toggle) {
        yield return new WaitForEndOfFrame();
        toggle.isOn = true;
    }

    /// <summary>
    /// Shows this screen's canvas again, which InfoWindowShow had hidden.
    /// </summary>
    public void HistoryClose() {
        GetComponent<Canvas>().enabled = true;
    }

    public void InfoWindowClose() {
        if (infoWindow != null)
            Destroy(infoWindow);
    }

    /// <summary>
    /// Returns the tagged objects ordered by their integer names, so index i holds the object named
    /// i.
    /// </summary>
    GameObject[] FindGameObjectsWithTagAdv(string tag) {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(tag);
        Array.Sort(gameObjects, CompareGameObjectsNames);
        return gameObjects;
    }

    /// <summary>
    /// Names are compared as integers, so "7" sorts before "10". A name that is not an integer
    /// makes int.Parse throw during the sort.
    /// </summary>
    int CompareGameObjectsNames(GameObject x, GameObject y) {
        return int.Parse(x.name).CompareTo(int.Parse(y.name));
    }

    /// <summary>
    /// Returns the winning number
    /// </summary>
    /// <returns> Winning number(-1 if no result is arrived at the result screen) </returns>
    public static int GetWinningNumber() {  
        if (drtype.Contains("F"))
            return Globals.valTripleTimer;
        else if (drtype.Contains("O"))
            return Globals.valTripleSpin;
        Debug.Log("Triple Result is -1");
        return -1;
    }

    /// <summary>
    /// Sets the winning number in globals
    /// </summary>
    /// <param name="Winno">winning Number</param>
    public static void SetWinningNumber(int Winno) {
        if (drtype.Contains("F"))
            Globals.valTripleTimer = Winno;
        else if (drtype.Contains("O"))
            Globals.valTripleSpin = Winno;

    }

    /// <summary>
    /// shows the triple result
    /// </summary>
    public void ShoWin() {

        if(!Globals.isMobile)
            totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);

        // Marks the winning buttons that had bets, queues their chips for Move and saves their
        // marker positions for the reset methods. Desktop also starts the blink sequence.
        if (GetWinningNumber() != -1) {
            winno = -1;
            if (drtype.Contains("F"))
                winno = Globals.valTripleTimer;
            else if (drtype.Contains("O"))
                winno = Globals.valTripleSpin;

            int num2, num1, res;

            // The last three, two and one digits select the triple, double and single slots: 1472
            // gives 472, 72 and 2.
            res = winno % 1000;
            num2 = winno % 100;
            num1 = winno % 10;

            print("Winno==" + winno);
            int winindex = !Globals.isMobile ? 3 : 2;
            // The winning single button's normal image is hidden. Its win marker is shown only if
            // the last Play submitted bets. Its chip is queued at speed 1500, and the marker's
            // position is saved in winPos[0].
            if (singleBet[num1] > 0) {
                SingleBetButtonScript.m_singleBUtScript[num1].ButtonImageTransform.gameObject.SetActive(false);
                if (templastbet) {
                    SingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
                    SingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).gameObject.SetActive(true);
                }
                SingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winindex).Find("BetValue").GetComponent<Text>().text = singleBet[num1].ToString();

                Globals.WinObjs temp = new Globals.WinObjs();
                temp.m_sped = 1500;
                temp.WinObj = SingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject;
                Globals.m_winObj.Add(temp);

                winPos[0] = SingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).transform.localPosition;
            }

            // Same steps for the winning double button, with chip speed 1200 and the position kept
            // in winPos[1].
            if (doubleBet[num2] > 0) {
                DoubleBetButtonsScript.m_doubleButtonScript[num2].ButtonImageTransform.gameObject.SetActive(false);
                if (templastbet) {
                    DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject.SetActive(true);
                    DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).gameObject.SetActive(true);
                }
                DoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winindex).Find("BetValue").GetComponent<Text>().text = doubleBet[num2].ToString();

                Globals.WinObjs temp = new Globals.WinObjs();
                temp.m_sped = 1200;
                temp.WinObj = DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject;
                Globals.m_winObj.Add(temp);

                winPos[1] = DoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).transform.localPosition;
            }

            Toggle[] WinToggle = !Globals.isMobile ? m_toglesDesktop : m_toglesMobile;
            // The pane is chosen by hundreds: res 472 sets paneSelected 400 and turns on toggle 4,
            // so the redraw shows the pane containing the result.
            if (trippleBet[res] > 0) {
                if (res >= 0 && res <= 99) {
                    TrippleBetButtonScript.paneSelected = 0;
                    WinToggle[0].isOn = true;
                } else if (res >= 100 && res <= 199) {
                    TrippleBetButtonScript.paneSelected = 100;
                    WinToggle[1].isOn = true;
                } else if (res >= 200 && res <= 299) {
                    TrippleBetButtonScript.paneSelected = 200;
                    WinToggle[2].isOn = true;
                } else if (res >= 300 && res <= 399) {
                    TrippleBetButtonScript.paneSelected = 300;
                    WinToggle[3].isOn = true;
                } else if (res >= 400 && res <= 499) {
                    TrippleBetButtonScript.paneSelected = 400;
                    WinToggle[4].isOn = true;
                } else if (res >= 500 && res <= 599) {
                    TrippleBetButtonScript.paneSelected = 500;
                    WinToggle[5].isOn = true;
                } else if (res >= 600 && res <= 699) {
                    TrippleBetButtonScript.paneSelected = 600;
                    WinToggle[6].isOn = true;
                } else if (res >= 700 && res <= 799) {
                    TrippleBetButtonScript.paneSelected = 700;
                    WinToggle[7].isOn = true;
                } else if (res >= 800 && res <= 899) {
                    TrippleBetButtonScript.paneSelected = 800;
                    WinToggle[8].isOn = true;
                } else if (res >= 900 && res <= 999) {
                    TrippleBetButtonScript.paneSelected = 900;
                    WinToggle[9].isOn = true;
                }

                for (int i = 0; i < trippleBetButtons.Length; i++) {
                    trippleBetButtons[i].GetComponent<TrippleBetButtonScript>().GUIUpdate();
                }
                // The reused button's label is zero-padded, so 7 shows "007".
                m_trippleBUtScript[res % 100].transform.GetChild(winindex).Find("ButtonLabel").GetComponent<Text>().text = res < 10 ? "00" + res.ToString() :
                                                                                                                        res >= 10 && res < 100 ? "0" + res.ToString() :
                                                                                                                        res.ToString();

                m_trippleBUtScript[res % 100].ButtonImageTransform.gameObject.SetActive(false);
                // Unlike the single and double tiers, the triple chip is queued and its position
                // saved only when the last Play submitted bets. Its speed is 900.
                if (templastbet) {
                    m_trippleBUtScript[res % 100].m_win.gameObject.SetActive(true);
                    m_trippleBUtScript[res % 100].m_win.GetChild(3).gameObject.SetActive(true);

                    Globals.WinObjs temp = new Globals.WinObjs();
                    temp.WinObj = m_trippleBUtScript[res % 100].m_win.gameObject;
                    print(temp.WinObj.name);
                    temp.m_sped = 900;
                    Globals.m_winObj.Add(temp);


                    winPos[2] = m_trippleBUtScript[res % 100].m_win.GetChild(3).transform.localPosition;
                }
                m_trippleBUtScript[res % 100].transform.GetChild(winindex).Find("BetValue").GetComponent<Text>().text = trippleBet[res].ToString();
            }

            // The blink and chip sequence is started only on desktop.
            if (!Globals.isMobile) {
                m_blink = true;
                StartCoroutine(StartBlink());
            }
        }
    }

    IEnumerator StartBlink() {
        // Started by name so that StopCoroutine with the same name can end it after the
        // three-second flash.
        StartCoroutine("ColorCount");
        yield return new WaitForSeconds(3);
        StopCoroutine("ColorCount");

        // With no chips to move, the round ends directly. Move also calls OffWin when its
        // lists are empty.
        if (Globals.m_winObj.Count == 0 && Globals.m_looseObj.Count == 0) {
            StartCoroutine(OffWin());
            yield break;
        }
        StartCoroutine(Move());
    }

    /// <summary>
    /// Loads the results of the day into the given history object
    /// </summary>
    /// <param name="objHistory">history list object</param>
    public void TripleTimerHistory(GameObject objHistory) {

        double bets = 0, draw = 0;
        tempHistory = objHistory;
        string hr;
        GameObject ele = null;

        // When Globals.isrolling is 0, the standard header row is shown; otherwise the RC header
        // is shown. Each pair uses the desktop or mobile variant.
        if (Globals.isrolling == 0) {
            if (!Globals.isMobile) {
                tempHistory.transform.Find("HistoryElement").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(false);
            } else {
                tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(false);
            }
        } else {
            if (!Globals.isMobile) {
                tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElement").gameObject.SetActive(false);
            } else {
                tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(false);
            }
        }

        // Walks the list backwards and appends each row, so the last list entry becomes the first
        // row.
        for (int j = Globals.listHistory.Count - 1; j >= 0; j--) {
            hr = string.Empty;

            if (Globals.isrolling == 0) {
                if (!Globals.isMobile) {
                    ele = Instantiate(objElement);
                } else {
                    ele = Instantiate(m_objElementMob);
                }
            } else {
                if (!Globals.isMobile) {
                    ele = Instantiate(m_objElementRc);
                } else {
                    ele = Instantiate(m_objElementRcMob);
                }
            }

            ele.transform.SetParent(tempHistory.transform, false);


            // The opening balance is shown on the first entry, or when an entry's draw time
            // differs from the previous entry's. Entries sharing a draw show it only once.
            if (j == 0) {
                ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].open_bal;
            } else if (j <= Globals.listHistory.Count - 1) {
                hr = Globals.listHistory[j].play_draw;
                hr = hr.Replace(":", string.Empty);
                // Draw times have their colons removed and are parsed as integers, so "10:15"
                // becomes 1015. A non-numeric time throws.
                timeNow = Convert.ToInt32(hr);

                hr = Globals.listHistory[j - 1].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeBefore = Convert.ToInt32(hr);
                if (timeNow == timeBefore)
                    ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].open_bal;
            } else {
                ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
            }


            // The closing balance is shown on the last entry, or when the next entry's draw time
            // differs.
            if (j == Globals.listHistory.Count - 1) {
                ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].close_bal;
            } else if (j >= 0) {
                hr = Globals.listHistory[j].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeNow = Convert.ToInt32(hr);

                hr = Globals.listHistory[j + 1].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeAfter = Convert.ToInt32(hr);
                if (timeNow == timeAfter)
                    ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].close_bal;
            } else {
                ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
            }
            ele.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[j].play_draw;
            ele.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[j].trans_id;
            ele.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[j].date;
            ele.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[j].total_bet;
            bets += Convert.ToInt32(Globals.listHistory[j].total_bet);
            ele.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[j].total_win;
            ele.transform.Find("balanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[j].bal_cr_dr;
            if (ele.transform.Find("RollingCommision") != null) {
                ele.transform.Find("RollingCommision").GetComponentInChildren<Text>().text = Globals.listHistory[j].rolling_com;
            }

            // Entries of type 128 add their total win to draw. A total win that is not a number is
            // ignored.
            if (Globals.listHistory[j].trantype == 128)
                try {
                    draw += Convert.ToInt32(Globals.listHistory[j].total_win);
                } catch (Exception) { }
            // Both the bet and win cells carry the numeric transaction id, which must parse as an
            // integer.
            ele.transform.Find("TotalBet").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[j].trans_id);
            ele.transform.Find("TotalWin").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[j].trans_id);
            int res;
            // A result that cannot be parsed becomes -1 and leaves the cell blank.
            try {
                res = Convert.ToInt32(Globals.listHistory[j].result);
            }
            catch {
                res = -1;
            }
            
            if (res >= 0) {
                // Only the last three digits are shown, zero-padded: 1472 shows "472" and 5 shows
                // "005".
                res %= 1000;
                string result = string.Empty;
                if (res < 10) result = "00" + res;
                else if (res < 100) result = "0" + res;
                else result = res.ToString();

                ele.transform.Find("Result").GetComponentInChildren<Text>().text = result;

            } else {
                ele.transform.Find("Result").GetComponentInChildren<Text>().text = string.Empty;
            }
        }
        // The total labels are found by name. If they are missing, the exception is swallowed and
        // the rows stay as built.
        try {

            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
        catch (Exception) { }
    }

    /// <summary>
    /// For Triple History
    /// </summary>
    /// <param name="tempHistory"></param>
    /// <param name="startHistoryindex"></param>
    /// <param name="endHistoryindex"></param>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex) {

        double bets = 0, draw = 0;
        string hr;
        GameObject ele = null;

        for (int j = startHistoryindex; j < endHistoryindex; j++) {
            hr = string.Empty;

            if (Globals.isrolling == 0) {

                if (!Globals.isMobile) {
                    ele = Instantiate(objElement);
                    ele.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").transform, false);
                } else {
                    ele = Instantiate(m_objElementMob);
                    ele.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").transform, false);
                }
            } else {
                if (!Globals.isMobile) {
                    ele = Instantiate(m_objElementRc);
                    ele.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").transform, false);
                } else {
                    ele = Instantiate(m_objElementRcMob);
                    ele.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").transform, false);
                }
            }
            // Index 1 keeps child 0 of the list in place above all rows.
            ele.transform.SetSiblingIndex(1);
            ele.SetActive(true);

            if (j == 0) {
                ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].open_bal;
            } else if (j <= Globals.listHistory.Count - 1) {
                hr = Globals.listHistory[j].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeNow = Convert.ToInt32(hr);

                hr = Globals.listHistory[j - 1].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeBefore = Convert.ToInt32(hr);
                if (timeNow == timeBefore)
                    ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].open_bal;
            } else {
                ele.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
            }

            // The closing balance follows the same rule as in TripleTimerHistory; for indexes
            // below the last one, the next entry is read.
            if (j == Globals.listHistory.Count - 1) {
                ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].close_bal;
            } else if (j >= 0) {
                hr = Globals.listHistory[j].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeNow = Convert.ToInt32(hr);

                hr = Globals.listHistory[j + 1].play_draw;
                hr = hr.Replace(":", string.Empty);
                timeAfter = Convert.ToInt32(hr);
                if (timeNow == timeAfter)
                    ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[j].close_bal;
            } else {
                ele.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
            }

            ele.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[j].play_draw;
            ele.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[j].trans_id;
            ele.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[j].date;
            ele.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[j].total_bet;
            bets += Convert.ToInt32(Globals.listHistory[j].total_bet);
            ele.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[j].total_win;
            ele.transform.Find("balanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[j].bal_cr_dr;

            if (ele.transform.Find("RollingCommision") != null) {
                ele.transform.Find("RollingCommision").GetComponentInChildren<Text>().text = Globals.listHistory[j].rolling_com;
            }

            if (Globals.listHistory[j].trantype == 128)
                try {
                    draw += Convert.ToInt32(Globals.listHistory[j].total_win);
                } catch (Exception) { }
            ele.transform.Find("TotalBet").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[j].trans_id);
            ele.transform.Find("TotalWin").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[j].trans_id);
            int res;
            try {
                res = Convert.ToInt32(Globals.listHistory[j].result);
            }
            catch {
                res = -1;
            }
            if (res >= 0) {
                res %= 1000;
                string result = string.Empty;
                if (res < 10) result = "00" + res;
                else if (res < 100) result = "0" + res;
                else result = res.ToString();

                ele.transform.Find("Result").GetComponentInChildren<Text>().text = result;

            } else {
                ele.transform.Find("Result").GetComponentInChildren<Text>().text = string.Empty;
            }
        }
        try {

            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
        catch (Exception) { }
    }


    /// <summary>
    /// Clears the round and the static data before loading the scene named by Globals.m_gameIndex,
    /// then restarts the broadcast receiver.
    /// </summary>
    public void ExitToMenu() {
        
        Exit = true;
        ClearAllGlobals();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
    }

    /// <summary>
    /// Clears all the static Data
    /// </summary>
    public void ClearAllGlobals() {
        ClearBets();

        WheelRotationScript.winners = new int[3];

        TotalBet = 0;
        Globals.DrawTimeArray = null;

        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();

        Globals.valTripleSpin = Globals.valTripleTimer = 0;
        TotalBet = Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.betCount = 0;
        boolShowTripleResultList = false;

        UIInteractable = true;
    }

    /// <summary>
    /// Timer function; bets close at 5 seconds and the countdown ends at 0 seconds
    /// </summary>
    /// <returns></returns>
    public IEnumerator Countdown() {
        while (true) {
            countDownText.text = Globals.GetRemainingTime();
            counter = Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
            // Above five seconds, and while the 15-second latch is armed, the UI and history are
            // re-enabled every frame. This reopens betting after a locked round.
            if (Globals.timeRemaining.Minutes >=0 && Globals.timeRemaining.Seconds > 5) {
                if (boolclipUnder15) {
                    UIInteractable = true;
                    history.interactable = true;
                }
            }

            // Once per round, with between 6 and 15 seconds left in the last minute, the latch is
            // dropped and ten one-second beeps start.
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5) {
                if (boolclipUnder15) {
                    boolclipUnder15 = false;
                    StartCoroutine("PlayClipUnder15");
                }
            }

            // Once per round, with 1 to 5 seconds left: all input is locked, any open history
            // windows are closed and the closing sound plays. Any placed bets are submitted
            // through Play, the 15-second latch is re-armed for the next round, and the closing
            // beeps start.
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0) {
                if (boolclipUnder5) {
                    Globals.boolInteractable = false;
                    UIInteractable = false;
                    m_exitButton.interactable = false;
                    m_autoButton.interactable = false;
                    m_lastBetButton.interactable = false;
                    history.interactable = info.interactable = false;
                    if (InfoWindowPrefab.activeSelf) {
                        InfoWindowPrefab.SetActive(false);
                        HistoryClose();
                    }
                    if (GameObject.Find("HistoryDetail(Clone)") != null) {
                        Destroy(GameObject.Find("HistoryDetail(Clone)"));
                    }
                    if (GameObject.Find("HistoryDetailMob(Clone)") != null) {
                        Destroy(GameObject.Find("HistoryDetailMob(Clone)"));
                    }
                    PlayNoMoreBets();
                    if (Globals.TotalBet > 0)
                        Play();
                    boolclipUnder15 = true;
                    boolclipUnder5 = false;
                    StartCoroutine("PlayClipUnder5");
                }
            }

            // At exactly zero, the 5-second latch is re-armed and the coroutine ends.
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0) {
				boolclipUnder5 = true;
                StopCoroutine("Countdown");
                yield break;
            }

            // The timer turns red at 5 seconds or less and yellow at 15 or less, but only in the
            // last minute; otherwise it is green.
            countDownText.color = (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0) ? Color.red
                                     : (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0) ? Color.yellow
                                                                                                                   : Color.green;
            
            yield return new WaitForEndOfFrame();
        }
    }

    

    /// <summary>
    /// Plays the warning clip ten times, one second apart, then resets the counter for the next
    /// round.
    /// </summary>
    IEnumerator PlayClipUnder15() {
        while (countUner15 < 10) {
            GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            countUner15++;
            yield return new WaitForSeconds(1);
        }
        countUner15 = 0;
    }

    /// <summary>
    /// Plays the closing clip once, then the five-second clip five times at one-second intervals,
    /// and resets its counter.
    /// </summary>
    IEnumerator PlayClipUnder5() {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
        while (countUner5 < 5) {
            GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            countUner5++;
            
            yield return new WaitForSeconds(1);
        }
        countUner5 = 0;
    }

    /// <summary>
    /// Plays the closing clip once on this object's AudioSource.
    /// </summary>
    public void PlayNoMoreBets() {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }

}
