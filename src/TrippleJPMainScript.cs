/*
 * Runs the betting screen of a three-digit draw game. Static arrays hold stakes on the last digit
 * (0–9), the last two digits (0–99) and all three digits (0–999), plus copies taken at the last
 * Play. Start reads the draw type from the current game entry: with "F", a Countdown coroutine
 * locks betting near zero and calls Play if stakes exist; with "O", the player presses Play. Play
 * copies the stakes and submits through Client.clientObj; ShoWin marks winning buttons, StartBlink
 * runs ColorCount and then Move, and OffWin resets through ClearBets. Stake changes here pass
 * through the TotalBet setter, which keeps the buttons in step, and are undone from
 * Globals.tripleUndoStack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Unity creates one instance per scene. Start publishes it as mainScript so static members such as
/// the TotalBet setter can reach its buttons, and Update refreshes the server clock every frame.
/// </summary>
public class TrippleJPMainScript : MonoBehaviour
{
    /// <summary>
    /// Category totals. Within this class they are only ever reset to zero, in ClearBets.
    /// </summary>
    public static int totalSingleBet;
    public static int totalDoubleBet;
    public static int totalTripleBet;
    public static int totalSingleBetWin;
    public static int totalDoubleBetWin;
    public static int totalTripleBetWin;
    /// <summary>
    /// Stake per last digit of the draw. ShoWin reads singleBet[winno % 10], so a result of 457
    /// pays on index 7.
    /// </summary>
    public static int[] singleBet = new int[10];
    /// <summary>
    /// Stake per last two digits, indexed by winno % 100, so a result of 457 looks at
    /// doubleBet[57].
    /// </summary>
    public static int[] doubleBet = new int[100];
    /// <summary>
    /// Stake per full three-digit number, indexed by winno % 1000. On screen these are drawn
    /// through only 100 button scripts, one pane of a hundred numbers at a time.
    /// </summary>
    public static int[] trippleBet = new int[1000];
    public Canvas historyCanvas;
    public Color[] resultColors;
    /// <summary>
    /// Start sets this to 2 on every scene load; nothing else in this class changes it.
    /// </summary>
    public static int chipSelected=0;
    public string messageTriple;
    public int m_bets;
    /// <summary>
    /// Remaining seconds of a timed draw. Countdown recomputes it every frame as hours*3600 +
    /// minutes*60 + seconds, so 1000 only holds until the first Countdown tick.
    /// </summary>
    public static int counter = 1000;
    /// <summary>
    /// Snapshot of the stakes, made by Play whenever at least one stake is non-zero. OnClickLastBet
    /// copies it back, and DoubleBet only doubles entries that are non-zero both here and in the
    /// live arrays.
    /// </summary>
    public static int[] lsingleBet = new int[10];
    public static int[] ldoubleBet = new int[100];
    public static int[] ltrippleBet = new int[1000];
    /// <summary>
    /// Update overwrites its Text component every frame with the server time.
    /// </summary>
    public GameObject objServerTime;
    /// <summary>
    /// Overlay that is shown on desktop whenever UIInteractable is false. On mobile the flag
    /// changes without it.
    /// </summary>
    public GameObject m_screenBlock;
    public GameObject InfoWindowPrefab;
    public GameObject exitMsgPrefab;
    public GameObject eventSystemGameObject;
    public GameObject objHistoryToggle;
    public GameObject objPayoutToggle;
    public GameObject objRulesToggle;
    public GameObject arrow;
    public GameObject messageBox;
    public GameObject objPrefabElement;
    public GameObject objPlay;
    public GameObject objCountdownTimer;
    public GameObject m_upObj;
    public GameObject m_downObj;
    public GameObject objElement;
    public GameObject tempHistory;
    public GameObject m_objElementRc;
    public GameObject m_objElementMob;
    public GameObject m_objElementRcMob;
    /// <summary>
    /// Ordered so that element i belongs to singleBet[i]. The reset and last-bet loops index both
    /// arrays with the same i.
    /// </summary>
    public GameObject[] singleBetButtons;
    public TrippleJPWheelRotationScript wheelRotationScript;
    public Text balanceText;
    public Text totalPlayText;
    public Text totalWinText;
    public Text countDownText;
    public Text txttranid;
    /// <summary>
    /// Ten pane toggles, one per hundreds digit. ShoWin and ColorCount switch on the toggle that
    /// matches the winning number, e.g. index 4 for 457.
    /// </summary>
    public Toggle[] m_toglesDesktop;
    public Toggle[] m_toglesMobile;
    public Toggle[] triplePaneToggles;
    public Button m_doubleUpButton;
    public Button m_lastBetButton;
    public Button undoButton;
    public Button info;
    public Button history;
    public Button clearButton;
    public Button autoButton;
    public Button m_exitButton;
    public AudioClip m_clip;
    public AudioClip clipUnder15;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;
    public AudioClip win, Winning;

    public Image m_singleBetPlayImg;
    public Image m_singleBetimg;
    public Image m_singleWinImg;
    public Image m_doublebetPlayImg;
    public Image m_doubleBetimg;
    public Image m_doubleWinImg;
    public Image m_tripleBetPlayImg;
    public Image m_tripleBetimg;
    public Image m_tripleWinImg;
    public Image m_singleWinPlayImg, m_doubleWinPlayIMg, m_tripleWinPlayIMG;


    [HideInInspector]
    public Text singleText;
    [HideInInspector]
    public Text doubleText;
    [HideInInspector]
    public Text trippleText;
    [HideInInspector]
    public Text singlePlayText;
    [HideInInspector]
    public Text doublePlayText;
    [HideInInspector]
    public Text tripplePlayText;
    [HideInInspector]
    public Text singleWinText;
    [HideInInspector]
    public Text doubleWinText;
    [HideInInspector]
    public Text trippleWinText;

    /// <summary>
    /// On mobile, ShowTripleResult writes the win texts here as stake times pay factor times
    /// (prize_no + 1).
    /// </summary>
    public Text m_singleplayText;
    public Text m_doublePlayText;
    public Text m_tripplePlayText;
    public Text m_singleWintext;
    public Text m_doubleWIntext;
    public Text m_trippleWinText;
    /// <summary>
    /// Filled once in Start from the Globals minimum and maximum limits of each category.
    /// </summary>
    public Text m_singleLimitText;
    public Text m_doubleLimitText;
    public Text m_trippleLimitText;


    /// <summary>
    /// Backing field of UIInteractable. Because it is static, it keeps its value across scene loads
    /// until something sets it.
    /// </summary>
    public static bool boolTripleUIInteractable = true;
    public static bool boolAnimover = true;
    public static bool boolSubmitVal = false;
    /// <summary>
    /// Play sets this to true when it snapshots a non-empty bet. OnClickLastBet refuses to reload
    /// while it is false.
    /// </summary>
    public static bool isLastBetPresent = false;
    /// <summary>
    /// Sum of the snapshot arrays, computed by Play. OnClickLastBet compares it with
    /// Globals.UserMoney before reloading.
    /// </summary>
    public static int totalLastBet;
    public static string message;
    public static bool boolShowTripleResultList = true;
    public ShowMessage messageBoxScript;
    public static bool GUIUpadteFlag = true;
    public static bool removeFlag = false;
    public static GameObject previousGameObject;
    /// <summary>
    /// Filled in Start by tag and sorted by numeric object name, so index i of the double array
    /// matches doubleBet[i]. The triple array holds the on-screen triple buttons, not one button
    /// per number.
    /// </summary>
    public static GameObject[] doubleBetButtons;
    public static GameObject[] trippleBetButtons;
    /// <summary>
    /// Text decoded from the current game's dr_type bytes. Methods test it for "F" (timed draw
    /// driven by Countdown) or "O" (draw started by Play); some use Contains and others look only
    /// at the first character.
    /// </summary>
    public static string drtype = string.Empty;
    /// <summary>
    /// Instance set in Start. The static TotalBet setter dereferences it when auto spin is idle, so
    /// it must be set before the first write to TotalBet.
    /// </summary>
    public static TrippleJPMainScript mainScript;
    public static EventSystem eventSystem;
    public Toggle m_removeToggle;

    /// <summary>
    /// m_blink is the on/off phase of the win highlight in ColorCount; ExitToMenu sets Exit.
    /// </summary>
    bool m_blink;bool Exit;
    /// <summary>
    /// templastbet records whether the last Play found any non-zero stake. ShoWin shows win
    /// overlays, and queues the triple coin, only when it is true.
    /// </summary>
    bool templastbet = false, m_remove = false, m_removeActive;
    /// <summary>
    /// Frame counters for the two blink phases in ColorCount; OffWin sets both to zero.
    /// </summary>
    int m_timerOff = 0, m_timeron = 0;
    float DrawTime;
    GameObject infoWindow;
    GameObject objListParent;
    string textspace;
    public Text txtplayerid;
    public Button m_autoButton;
    /// <summary>
    /// Start creates this with 100 empty slots. Triple stakes for number n are drawn through slot n
    /// % 100, and TrippleJPBetButtonScript.paneSelected picks the hundreds: 457 uses slot 57 on
    /// pane 400.
    /// </summary>
    public static TrippleJPBetButtonScript[] m_trippleBUtScript;
    public GameObject Winwindow;
    /// <summary>
    /// Only reached through SetFlag and GetFlag; nothing else in this class reads it.
    /// </summary>
    private int Flag;
    /// <summary>
    /// winNumber is what GetWinningNo returns. winno is filled from Globals.valTrippleJP by ShoWin
    /// and ShowTripleResult and starts at 0, so the reset methods address slot 0 until a result has
    /// been handled.
    /// </summary>
    int winNumber, // resulted number
        winno; //last winning number
    /// <summary>
    /// winPos holds the local positions of each winning overlay's child 3 (index 0 single, 1
    /// double, 2 triple). ShoWin records them and the three reset methods write them back.
    /// </summary>
    public GameObject[] m_winresetPos = new GameObject[3];
    [HideInInspector]
    public Vector3[] winPos = new Vector3[3];
    #region A. TripleResultAnimations
    public bool ShowTripleWin { get; private set; }

    /// <summary>
    /// Read-only view of Globals.UserMoney; changes to the balance are made on Globals directly.
    /// </summary>
    public static double Balance
    {
        get
        {
            return Globals.UserMoney;
        }
    }

    public void SetFlag(int input)
    {
        Flag = input;
    }
    public int GetFlag()
    {
        return Flag;
    }
    /// <summary>
    /// One-shot guards for the countdown sounds. Each is cleared when its clip starts and set again
    /// at the 5-second mark or at zero.
    /// </summary>
    bool boolclipUnder15 = true, boolclipUnder5 = true;
    /// <summary>
    /// Draw times from history entries with the colons removed, compared as integers: "12:30"
    /// becomes 1230.
    /// </summary>
    int timeNow, timeBefore, timeAfter;
    /// <summary>
    /// Digits of the last result row built by ShowTripleResult, hundreds first. They are later
    /// passed to the wheel.
    /// </summary>
    int[] winners;
    /// <summary>
    /// prize_no of the last processed result row, parsed as an integer and passed to the wheel as
    /// the jackpot number.
    /// </summary>
    int winJackpot;
    public int GetWinningNo()
    {
        return winNumber;
    }
    #endregion
    // Use this for initialization
    void Start ()
    {
        
        // Resets the client's transaction id before this scene submits anything.
        Client.clientObj.trans_id = 0;
        VirtualKeybourdScript.current = EventSystem.current;
        Button b = clearButton;
        // Clear, Undo and Play stay disabled until a stake exists. The TotalBet setter turns them
        // back on once the total becomes positive while auto spin is idle.
        undoButton.interactable = b.interactable = objPlay.GetComponent<Button>().interactable = false;

        m_trippleBUtScript = new TrippleJPBetButtonScript[100];
        txtplayerid.text = "PlayerID: " + Globals.machine.ToString();
        // Must come before the TotalBet = 0 below, because the setter reaches the buttons through
        // mainScript.
        mainScript = this;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        Globals.totalBettext = totalPlayText;
        Globals.balanceText = balanceText;
        Globals.UserMoney = Globals.UserMoney;
        // dr_type is stored as bytes. The decoded text decides between the timed and manual flow
        // below, and in several other methods.
        drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        TotalBet = 0;
        Globals.ecount = 0;
        // The \t separates the minimum and maximum inside a single Text.
        m_singleLimitText.text = "Min : " + Globals.m_trippleSingleMinLimit + "\t Max : " + Globals.m_trippleSingleMaxLimit;
        m_doubleLimitText.text = "Min : " + Globals.m_trippleDoubleMinLimit + "\t Max : " + Globals.m_trippleDoubleMaxLimit;
        m_trippleLimitText.text = "Min : " + Globals.m_trippleMinLimit + "\t Max : " + Globals.m_trippleMaxLimit;
        totalWinText.text = Globals.ConvertToDisplayMoney(0d);
        isLastBetPresent = Exit = templastbet = false;
        eventSystem = EventSystem.current;
        // Sorted by numeric name so that the array index equals the bet number. A button whose
        // name is not an integer makes the sort throw.
        doubleBetButtons = FindGameObjectsWithTagAdv("DoubleBetButton");
        trippleBetButtons = FindGameObjectsWithTagAdv("TrippleBetButton");
        m_lastBetButton.interactable = false;
        // The buttons are wired in code. Undone and OnClickLastBet check Globals.boolInteractable
        // themselves, so clicks during a locked phase change nothing.
        m_lastBetButton.onClick.AddListener(delegate
        {
            OnClickLastBet();
        });
        undoButton.onClick.AddListener(delegate
        {
            Undone();
        });
        info.onClick.AddListener(delegate
        {
            InfoWindowShow(info);
        });
        history.onClick.AddListener(delegate
        {
            InfoWindowShow(history);
        });
        boolShowTripleResultList = true;

        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        // ShowTripleResult treats this object's first child as a fixed header: a child count of 1
        // means there are no result rows yet.
        objListParent = GameObject.Find("ResultList");
        // Timed draw: a user of type 0 gets no Play button, the Countdown coroutine drives betting
        // and submission, and the result list is filled with lastres true so the wheel shows the
        // last result row.
        if (drtype.Contains("F"))
        {
            if (Globals.UserType == 0)
            {
                objPlay.SetActive(false);
            }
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
    /// Changes no stake itself. With nothing staked it only switches the remove toggle off;
    /// otherwise it asks every single, double and on-screen triple button to redraw through
    /// GUIUpdate.
    /// </summary>
    public void RemoveBet()
    {
        if (TrippleJPMainScript.TotalBet == 0)
        {
            if (m_removeToggle.isOn)
                m_removeToggle.isOn = false;
        }
        else
        {
            for (int i = 0; i < singleBetButtons.Length; i++)
            {
                singleBetButtons[i].GetComponent<TrippleJPSingleBetButtonScript>().GUIUpdate();
            }
            for (int i = 0; i < doubleBetButtons.Length; i++)
            {
                doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
            }
            for (int i = 0; i < trippleBetButtons.Length; i++)
            {
                trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
            }
        }
    }
    /// <summary>
    /// The setter mirrors the flag onto m_screenBlock on desktop, showing the blocker whenever
    /// interaction is off.
    /// </summary>
    public bool UIInteractable
    {
        get
        {
            return boolTripleUIInteractable;
        }
        set
        {
            boolTripleUIInteractable = value;
            if (!Globals.isMobile)
                m_screenBlock.gameObject.SetActive(!boolTripleUIInteractable);
        }
    }
    void Update()
    {
        // Day-month-year, then two spaces and the 24-hour time, refreshed every frame from
        // Globals.GetServerTime.
        objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");
    }
    /* Undone() - Function to restore previously placed bets of particular game*/
    void Undone()
    {
        // Ignored while betting is locked, for example during the last five seconds of a timed
        // draw.
        if (!Globals.boolInteractable) return;
        if (Globals.tripleUndoStack.Count > 0)
        {
            Globals.TripleUndo popedUndoObj = Globals.tripleUndoStack.Pop();
            // With the stack now empty, the board returns to its no-history look: remove and
            // double-up are off or hidden, and the last-bet button comes back, enabled only if a
            // snapshot exists.
            if (Globals.tripleUndoStack.Count <= 0)
            {
                undoButton.interactable = false;
                m_removeToggle.interactable = false;
                m_removeToggle.isOn = false;
                m_doubleUpButton.interactable = false;
                m_doubleUpButton.gameObject.SetActive(false);
                m_lastBetButton.gameObject.SetActive(true);
             
                    m_lastBetButton.interactable = isLastBetAvailable();
            }
            for (int i = 0; i < popedUndoObj.prevButtonIndices.Length; i++)
            {
                switch (popedUndoObj.prevButtonTag[i])
                {
                    case "SingleBetButton":        
                        // betCount goes up when the slot was empty before and down when it is
                        // empty afterwards, so it changes only when a slot crosses zero: 0→20 adds
                        // one, 20→0 removes one, 40→20 leaves it unchanged.
                        if (singleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount++;
                        }
                        singleBet[popedUndoObj.prevButtonIndices[i]] -= popedUndoObj.prevBets[i];
                        // Writing through the TotalBet setter keeps Clear, Undo and Play in step
                        // with the new total.
                        TotalBet -= popedUndoObj.prevBets[i];
                        TrippleJPSingleBetButtonScript.m_singleBUtScript[popedUndoObj.prevButtonIndices[i]].GUIUpdate();
                        if (singleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount--;
                        }
                        break;
                    case "DoubleBetButton":

                        if (doubleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount++;
                        }
                        doubleBet[popedUndoObj.prevButtonIndices[i]] -= popedUndoObj.prevBets[i];
                        TotalBet -= popedUndoObj.prevBets[i];
                        TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[popedUndoObj.prevButtonIndices[i]].GUIUpdate();
                        if (doubleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount--;
                        }
                        break;
                    case "TrippleBetButton":

                        if (trippleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount++;
                        }
                        trippleBet[popedUndoObj.prevButtonIndices[i]] -= popedUndoObj.prevBets[i];
                        TotalBet -= popedUndoObj.prevBets[i];
                        // Triple buttons are addressed by bet number % 100. The redraw shows the
                        // change only if that number is on the pane currently shown.
                        m_trippleBUtScript[popedUndoObj.prevButtonIndices[i] % 100].GUIUpdate();
                        if (trippleBet[popedUndoObj.prevButtonIndices[i]] == 0)
                        {
                            Globals.betCount--;
                        }
                        break;

                    default: break;
                }
            }
            
           
        }
        
    }
    /* AddToTripleUndo() - Function to Store the previously placed bet values,indices and butotn tag inside undo stack*
     * Input : string[] prevButtonTags, int[]  currentButton,int[]  bet
     * returns none*/
    public static void AddToTripleUndo(string[] prevButtonTags, int[] currentButton, int[] bet)
    {
        Globals.TripleUndo triple;
        triple = new Globals.TripleUndo();
        triple.prevButtonTag = prevButtonTags;
        triple.prevButtonIndices = currentButton;
        triple.prevBets = bet;
        Globals.tripleUndoStack.Push(triple);
    }

    /* ShowTripleResult() - Function to Show result in trippleresultlist toggle list for both ODD and EVEN
     * Input : bool lastres // true -> Scrolling Not required
     * returns none*/
    public void ShowTripleResult(bool lastres)
    {
        // remainingcount marks the incremental case, where the list already has rows and only the
        // newest draws are appended.
        bool remainingcount=false;
        if (Globals.DrawResultList.Count > 0)
        {
            boolShowTripleResultList = false;;
            winners=new int[3];
            // Number of draws missing from the list, since rows are the children after the header.
            // With 12 draws and 11 rows, childCount is 12 and val is 12 - 11 = 1. A value of -1 is
            // treated as 1; zero or any other negative value adds nothing.
            int val = (Globals.DrawResultList.Count-(objListParent.transform.childCount-1));
            if (val == -1) val = 1;
            // An empty list, holding only the header, takes every draw, read from index 0 upward.
            if (objListParent.transform.childCount == 1) val = Globals.DrawResultList.Count;
            else remainingcount = true;

            #region ComonCode
            bool last = false;
            if (remainingcount)
                last = true;
            // Each new row is inserted right after the header, so the row added last ends up on
            // top.
            for (int i = 0; i < val; i++)
            {
                GameObject objresult = Instantiate(objPrefabElement);
                objresult.transform.SetParent(objListParent.transform, false);
                objresult.transform.SetSiblingIndex(1);
                objresult.SetActive(true);
                objresult.transform.GetChild(3).gameObject.SetActive(false);
                // In the incremental case the index Count - 1 - (val - 1) + i equals Count - val +
                // i. It walks the last val draws in list order; with Count 12 and val 1 it reads
                // index 11.
                string slNo = Encoding.ASCII.GetString(last ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (val - 1) + i].slno : Globals.DrawResultList[i].slno);
                string sno =Encoding.ASCII.GetString(last ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - ((val) - 1) + i].prize_no : Globals.DrawResultList[i].prize_no);
                // prize_no is parsed as the multiplier index. The row shows it plus one, so 0
                // displays as "1x".
                winJackpot = int.Parse(sno);
                int jackpotind = int.Parse(sno);
                // slno is split into digits: 457 gives 4, 5 and 7.
                SeparateNumbers(out winners[0], out winners[1], out winners[2], Convert.ToInt32(slNo));
                if (!Globals.isMobile)
                {
                    // Desktop rows: child 0 shows all three digits, child 1 the last two and child
                    // 2 the last one, each digit coloured from resultColors by position. Child 3
                    // holds the multiplier, but it was hidden above.
                    objresult.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[0].ToString();
                    objresult.transform.GetChild(0).GetChild(0).GetChild(1).GetComponentInChildren<Text>().text = winners[1].ToString();
                    objresult.transform.GetChild(0).GetChild(0).GetChild(2).GetComponentInChildren<Text>().text = winners[2].ToString();
                    objresult.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[0];
                    objresult.transform.GetChild(0).GetChild(0).GetChild(1).GetComponentInChildren<Text>().color = resultColors[1];
                    objresult.transform.GetChild(0).GetChild(0).GetChild(2).GetComponentInChildren<Text>().color = resultColors[2];
                    objresult.transform.GetChild(1).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[1].ToString();
                    objresult.transform.GetChild(1).GetChild(0).GetChild(1).GetComponentInChildren<Text>().text = winners[2].ToString();
                    objresult.transform.GetChild(1).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[1];
                    objresult.transform.GetChild(1).GetChild(0).GetChild(1).GetComponentInChildren<Text>().color = resultColors[2];
                    objresult.transform.GetChild(2).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = winners[2].ToString();
                    objresult.transform.GetChild(2).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[2];
                    objresult.transform.GetChild(3).GetChild(0).GetChild(0).GetComponentInChildren<Text>().text = (jackpotind + 1)+"x";
                    objresult.transform.GetChild(3).GetChild(0).GetChild(0).GetComponentInChildren<Text>().color = resultColors[2];
                }
                else
                {
                    // Mobile rows show the same groups as joined strings, e.g. "457", "57" and
                    // "7", plus the multiplier.
                    objresult.transform.GetChild(0).GetComponentInChildren<Text>().text = winners[0].ToString() + winners[1].ToString() + winners[2].ToString();
                    objresult.transform.GetChild(1).GetComponentInChildren<Text>().text = winners[1].ToString() + winners[2].ToString();
                    objresult.transform.GetChild(2).GetComponentInChildren<Text>().text = winners[2].ToString();
                    objresult.transform.GetChild(3).GetComponentInChildren<Text>().text = (jackpotind+1) + "x";
                    // On mobile, with a known winning number, this writes the win for each
                    // category in which the player staked on it.
                    if (Globals.valTrippleJP != 0)
                    {

                        winno = -1;
                        if (drtype.Contains("F"))
                        {
                            winno = Globals.valTrippleJP;
                        }
                        else if (drtype.Contains("O"))
                        {
                            winno = Globals.valTrippleJP;
                        }


                        int num2, num1;
                        // The digits of the winning number map onto the bet arrays: 457 gives jno
                        // 457, num2 57 and num1 7.
                        int jno = winno % 1000;
                        num2 = winno % 100;
                        num1 = winno % 10;
                         int winIndex = !Globals.isMobile ? 3 : 1;
                        if (singleBet[num1] > 0)
                        {
                            TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = singleBet[num1].ToString();
                            // The stake is written into the button's BetValue text and parsed back
                            // before multiplying. A stake of 10 with a pay factor of 9 and
                            // prize_no 1 shows "WIN:" followed by 10*9*(1+1) = 180.
                            int stakeCurAmount = int.Parse(TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            stakeCurAmount = stakeCurAmount * (int)Globals.TSinglePay * (jackpotind+1);
                            m_singleWintext.text = "WIN:" + stakeCurAmount.ToString();
                            m_singleWinImg.gameObject.SetActive(true);
                        }
                        if (doubleBet[num2] > 0)
                        {
                            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = doubleBet[num2].ToString();
                            int stakeCurAmount = int.Parse(TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            stakeCurAmount = stakeCurAmount * (int)Globals.TDoublePay * (jackpotind + 1);
                            m_doubleWIntext.text = "WIN:" + stakeCurAmount.ToString();
                            m_doubleWinImg.gameObject.SetActive(true);
                        }
                        if (trippleBet[jno] > 0)
                        {
                            // Triple stakes are shown on slot jno % 100 of the pane.
                            m_trippleBUtScript[jno % 100].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = trippleBet[jno].ToString();
                            int stakeCurAmount = int.Parse(m_trippleBUtScript[jno % 100].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text);
                            stakeCurAmount = stakeCurAmount * (int)Globals.TTriplePay * (jackpotind + 1);
                            m_trippleWinText.text = "WIN:" + stakeCurAmount.ToString();
                            m_tripleWinImg.gameObject.SetActive(true);
                        }
                    }
                }
            }
            // After the loop, winners and winJackpot hold the last row handled, and those values
            // go to the wheel.
            if (lastres)
            {
                wheelRotationScript.SetWheelNumbers(winners);
                wheelRotationScript.SetJackpotNumber(winJackpot);
            }



            #endregion
        }
    }

    /// <summary>
    /// Redraws the winning buttons with the player's stakes, switches the triple pane to the
    /// winning hundred, then blinks the winners without end. StartBlink stops it after three
    /// seconds.
    /// </summary>
    IEnumerator ColorCount()
    {
        if (winno == -1)
            yield return null;
        // Here jno is already the slot index (number % 100), whereas in ShoWin it is the full
        // number.
        int jno = winno % 100;
        int num2 = winno % 100;
        int num1 = winno % 10;
        int WinIndex = !Globals.isMobile ? 3 : 2;

        // Labels and stake texts are enabled only where the player has a stake; an empty string
        // hides the stake value.
        TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = singleBet[num1] > 0 ? singleBet[num1].ToString() : string.Empty;
        TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = doubleBet[num2] > 0 ? doubleBet[num2].ToString() : string.Empty;
        TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).GetComponent<Image>().enabled = singleBet[num1] > 0;
        TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).GetComponent<Image>().enabled = doubleBet[num2] > 0;
        TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = singleBet[num1] > 0;
        TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = doubleBet[num2] > 0;
        Toggle[] WinToggle;
        
        WinToggle = !Globals.isMobile ? m_toglesDesktop : m_toglesMobile;
        // The hundreds digit picks the pane: 457 % 1000 / 100 = 4, which gives paneSelected 400
        // and toggle 4. The triple buttons are then redrawn for that pane.
        TrippleJPBetButtonScript.paneSelected = (winno % 1000 / 100) * 100;
        WinToggle[winno % 1000 / 100].isOn = true;
        for (int i = 0; i < trippleBetButtons.Length; i++)
        {
            trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
        }
        m_trippleBUtScript[jno].ButtonImageTransform.gameObject.SetActive(false);
        // The label is padded to three digits: 7 becomes "007", 45 becomes "045" and 457 stays
        // "457".
        m_trippleBUtScript[jno].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().text =(winno%1000)<10?"00"+ (winno % 1000).ToString(): ((winno % 1000) >= 10 && (winno % 1000) <100)?"0"+ (winno % 1000).ToString():"" + (winno % 1000).ToString();
        m_trippleBUtScript[jno].transform.GetChild(WinIndex).Find("ButtonLabel").GetComponent<Text>().enabled = trippleBet[(winno % 1000)]>0;

        m_trippleBUtScript[jno].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = trippleBet[(winno % 1000)] > 0 ? trippleBet[(winno % 1000)].ToString() : string.Empty;
        m_trippleBUtScript[jno].transform.GetChild(WinIndex).GetComponent<Image>().enabled = trippleBet[(winno % 1000)] > 0;
        yield return null;

        // One pass per frame. While m_blink is true, m_timerOff counts up; once it passes 10 the
        // phase flips and m_timeron counts instead, so each on and off phase lasts about 11
        // frames. Child 3 of each winning overlay follows m_blink.
        while (true)
        {
            yield return new WaitForEndOfFrame();
            TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject.SetActive(true);
            m_trippleBUtScript[jno].m_win.gameObject.SetActive(true);
            TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).gameObject.SetActive(m_blink);
            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).gameObject.SetActive(m_blink);
            m_trippleBUtScript[jno].m_win.GetChild(3).gameObject.SetActive(m_blink);
            if (m_timeron > 10)
            {
                m_timeron = 0;
                m_blink = true;
            }
            else if (m_timerOff > 10)
            {
                m_timerOff = 0;
                m_blink = false;
            }
            if (m_blink)
                m_timerOff++;
            else
                m_timeron++;
        }


    }
    #region Coins_Rotation
    /// <summary>
    /// Animates the queued coin objects. Loose coins fly to m_upObj first, then win coins fly to
    /// m_downObj, and OffWin starts once the lists have been emptied.
    /// </summary>
    IEnumerator Move()
    {
        // A non-zero Globals.ecount skips the animation and goes straight to the reset.
        if (Globals.ecount != 0)
        {
            StartCoroutine("OffWin");
        }
        else
        {
            if (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
                yield return new WaitForSeconds(0f);
            while (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
            {
                yield return new WaitForEndOfFrame();
                float distance = 0; float fracJourney = 0;
                int count = 0;
                int i = 0;
                if (Globals.m_looseObj.Count > 0)
                {
                    for (i = 0; i < Globals.m_looseObj.Count; i++)
                    {
                        distance = Vector2.Distance(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position);
                        // Lerping by speed * deltaTime / distance moves a coin about speed *
                        // deltaTime units per frame whatever the distance: 500 * 0.02 = 10 units.
                        // A coin counts as arrived when it is within 2 units.
                        fracJourney = 500 * Time.deltaTime / distance;
                        Globals.m_looseObj[i].LooseObj.transform.position = Vector2.Lerp(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position, fracJourney);
                        if (Vector2.Distance(Globals.m_looseObj[i].LooseObj.transform.position, m_upObj.transform.position) <= 2)
                        {
                            count++;
                        }
                        // The list is cleared only when every coin checked in this pass is within
                        // range. OffWin starts here only if no win coins are waiting.
                        if (count == Globals.m_looseObj.Count)
                        {
                            Globals.m_looseObj.Clear();
                            if (Globals.m_winObj.Count == 0)
                                StartCoroutine("OffWin");
                        }
                    }
                

                }
                else if (Globals.m_winObj.Count > 0)
                {
                    for (i = 0; i < Globals.m_winObj.Count; i++)
                    {
                        distance = Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position);
                        fracJourney = Globals.m_winObj[i].m_sped * Time.deltaTime / distance;
                        Globals.m_winObj[i].WinObj.transform.position = Vector2.Lerp(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position, fracJourney);
                        if (Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position) <= 2)
                        {
                            count++;
                        }
                        if (count == Globals.m_winObj.Count)
                        {
                            Globals.m_winObj.Clear();
                            foreach (Globals.WinObjs objs in Globals.m_winObj)
                            {
                                objs.WinObj.transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(true);
                            }
                            StartCoroutine("OffWin");
                        }
                    }
                }
            }
        }
    }
    #endregion

    //SeparateNumbers - Method to seperate numbers .
    //input : int val
    //out *num1,*num2,*num3
    //return none
    void SeparateNumbers(out int num1, out int num2, out int num3, int input)
    {
        num1 = input / 100;
        num1 = num1 % 10;
        num2 = input / 10;
        num2 = num2 % 10;
        num3 = input % 10;
    }
    /* TotalBet - Property stores the latest total bet value */
    public static float TotalBet
    {
        get
        {
            return Globals.TotalBet;
        }
        set
        {
            Globals.TotalBet = value;
            // Nothing is synced while auto spin is running or before the controller exists.
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
            {
                if (Globals.TotalBet <= 0)
                {
                    mainScript.clearButton.interactable = false;
                    if (Globals.tripleUndoStack.Count <= 0)
                    {
                        mainScript.undoButton.interactable = false;
                    }
                    else
                    {
                        mainScript.undoButton.interactable = true;
                    }
                    mainScript.m_removeToggle.interactable = false;
                    mainScript.m_removeToggle.isOn = false;
                    if (drtype[0] == 'O')
                    {
                        mainScript.objPlay.GetComponent<Button>().interactable = false;
                    }
                }
                else
                {
                    mainScript.clearButton.interactable = true;
                    mainScript.undoButton.interactable = true;
                    mainScript.m_removeToggle.interactable = true;
                    if (!AutoSpinControler.thisObj.flag)
                        mainScript.objPlay.GetComponent<Button>().interactable = true;
                }

            }

        }
    }

    /* Play - Function to submit the player bet and start the Tripple game animation
     * This function enabled when player placed any bet
     *returns none*/
    public void Play()
    {
        MonoBehaviour.print("Play()");
        templastbet = false;
        UIInteractable = false;
        undoButton.interactable = clearButton.interactable = false;
        m_removeToggle.interactable = false;
        m_removeToggle.isOn = false;
        // Hides any open input field and forgets it, so no further typing reaches a submitted
        // round.
        if (Globals.currentInputField != null)
        {
            Globals.currentInputField.gameObject.SetActive(false);
            Globals.currentInputField = null;
        }
        // Each scan stops at the first non-zero stake in its category. With no stakes at all,
        // templastbet stays false and the previous snapshot is kept.
        for (int i = 0; i < singleBet.Length; i++)
        {
            if (singleBet[i] != 0)
            {
                templastbet = true;
                break;
            }
        }
        for (int i = 0; i < doubleBet.Length; i++)
        {
            if (doubleBet[i] != 0)
            {
                templastbet = true;
                break;
            }
        }
        for (int i = 0; i < trippleBet.Length; i++)
        {
            if (trippleBet[i] != 0)
            {
                templastbet = true;
                break;
            }
        }
            Client.clientObj.Submit_Data(gameObject);
        m_lastBetButton.interactable = objPlay.GetComponent<Button>().interactable = false;
     
        history.interactable = false;
        info.interactable = false;
        m_lastBetButton.gameObject.SetActive(true);
        m_doubleUpButton.gameObject.SetActive(false);
        autoButton.interactable = false;
        if (m_removeToggle.isOn)
            m_removeToggle.isOn = false;
        // Snapshot of all 1110 slots: stakes of 10 on single 3 and 5 on triple 457 give
        // totalLastBet 15.
        if (templastbet)
        {
            totalLastBet = 0;
            isLastBetPresent = templastbet;
            for (int i = 0; i < singleBet.Length; i++)
            {
                lsingleBet[i] = singleBet[i];
                totalLastBet += singleBet[i];
            }
            for (int i = 0; i < doubleBet.Length; i++)
            {
                ldoubleBet[i] = doubleBet[i];
                totalLastBet += doubleBet[i];
            }
            for (int i = 0; i < trippleBet.Length; i++)
            {
                ltrippleBet[i] = trippleBet[i];
                totalLastBet += trippleBet[i];
            }
        }
    }

    /* OffWin - To reset all the singlebetbutton,doublebetbutton,trippleBetButton to default
     * returns IEnumerator*/
    IEnumerator OffWin()
    {
        m_blink = false;
        m_timerOff = m_timeron = 0;
        Globals.GetLastDraw();
        if (drtype[0] == 'F')
        {
            // Started by name, which lets Countdown stop itself with StopCoroutine("Countdown")
            // when it reaches zero.
            StartCoroutine("Countdown");
        }

        Globals.RestartBroadcastReseiver(false);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < TrippleJPSingleBetButtonScript.m_singleBUtScript.Length; i++)
        {
            if (TrippleJPSingleBetButtonScript.m_singleBUtScript[i].m_win != null)
            {
                TrippleJPSingleBetButtonScript.m_singleBUtScript[i].m_win.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < TrippleJPDoubleBetButtonsScript.m_doubleButtonScript.Length; i++)
        {
            if (TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[i].m_win != null)
            {
                TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[i].m_win.gameObject.SetActive(false);
            }
        }
        // Bounded at 100 because m_trippleBUtScript was created with 100 slots.
        for (int i = 0; i < 100; i++)
        {
            if (m_trippleBUtScript[i].m_win != null)
            {
                m_trippleBUtScript[i].m_win.gameObject.SetActive(false);
            }
        }
        mainScript.txttranid.text = string.Empty;
        // ClearBets returns at once if Globals.boolInteractable is false; in that case the stakes
        // stay.
        ClearBets();
        yield return null;
    }


    /* OnClickLastBet - Last bet reloaded for tripple while player interacts lastbetbutton */
    public void OnClickLastBet()
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable)
            return;
        if (totalLastBet > Globals.UserMoney)
        {
            MessageBox.Show("Low Points");
            return;
        }
        List<int> s = new List<int>(), t = new List<int>();
        List<string> u = new List<string>();
        bool v = false;
        if (!isLastBetPresent)
        {
            Globals.Server_Error = "No last bet is available.";
            MessageBox.Show(Globals.Server_Error);
        }
        else
        {
            // When auto spin is idle, ClearBets also empties the undo stack. The entry pushed
            // below is then the only one, and undoing it leaves an empty board.
            ClearBets();
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
            {
                undoButton.interactable = m_removeToggle.interactable = true;
                m_doubleUpButton.gameObject.SetActive(true);
              
                    m_lastBetButton.gameObject.SetActive(false);
            }

            // Each restored stake adds one to betCount and is recorded as index, amount and tag.
            // Stakes of 10 on single 3 and 5 on triple 457 give indices [3, 457] and bets [10, 5].
            for (int i = 0; i < lsingleBet.Length; i++)
            {
                if (lsingleBet[i] != 0)
                {
                    singleBet[i] = lsingleBet[i];
                    TotalBet += lsingleBet[i];
                    Globals.betCount++;
                    singleBetButtons[i].GetComponent<TrippleJPSingleBetButtonScript>().GUIUpdate();
                    s.Add(i);
                    t.Add(lsingleBet[i]);
                    u.Add("SingleBetButton");
                    v = true;
                }
            }
            for (int i = 0; i < ldoubleBet.Length; i++)
            {
                if (ldoubleBet[i] != 0)
                {
                    doubleBet[i] = ldoubleBet[i];
                    TotalBet += ldoubleBet[i];
                    Globals.betCount++;
                    doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
                    s.Add(i);
                    t.Add(ldoubleBet[i]);
                    u.Add("DoubleBetButton");
                    v = true;
                }
            }

            // Triple buttons are not redrawn per index; a single pass after the loops redraws the
            // pane.
            for (int i = 0; i < ltrippleBet.Length; i++)
            {
                if (ltrippleBet[i] != 0)
                {
                    trippleBet[i] = ltrippleBet[i];
                    TotalBet += ltrippleBet[i];
                    Globals.betCount++;

                    s.Add(i);
                    t.Add(ltrippleBet[i]);
                    u.Add("TrippleBetButton");
                    v = true;
                }
            }
            // The undo entry is pushed only when auto spin is idle and something was restored.
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0 && v)
            {
                v = false;
                m_doubleUpButton.gameObject.SetActive(true);
                m_doubleUpButton.interactable = true;
                m_lastBetButton.interactable = false;
                m_lastBetButton.gameObject.SetActive(false);
                AddToTripleUndo(u.ToArray(), s.ToArray(), t.ToArray());
            }
            for (int i = 0; i < trippleBetButtons.Length; i++)
            {
                trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
            }
        }
    }
    public bool isLastBetAvailable()
    {
        return isLastBetPresent;
    }
    /* ClearBets - Function to clear all the currently placed bets */
    public void ClearBets()
    {
        if (!Globals.boolInteractable)
            return;
        SingleBetReset();
        DoubleBetReset();
        TripleBetReset();
        totalSingleBet=totalDoubleBet=totalTripleBet= Globals.betCount= 0;
        TotalBet = 0;
        totalWinText.text = Globals.ConvertToDisplayMoney(0d);
        Globals.TotalWin = 0f;



        Globals.m_winObj.Clear();
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            m_doubleUpButton.gameObject.SetActive(false);
          
                m_lastBetButton.gameObject.SetActive(true);
                
                m_lastBetButton.interactable = isLastBetPresent;
            
            if (!AutoSpinControler.thisObj.flag)
            {
                    info.interactable = history.interactable = true;
            }
            m_autoButton.interactable = true;
            Globals.tripleUndoStack.Clear();
            UIInteractable = true;
            TrippleJPWheelRotationScript.wheelRotationScript.m_exitButton.interactable = true;
            TrippleJPWheelRotationScript.wheelRotationScript.autoInputField.interactable = true;
            autoButton.interactable = true;
            m_removeToggle.interactable = false;
            m_removeToggle.isOn = false;
        }
        // The auto controller's loop flag is cleared on every call that gets past the interactable
        // check.
        AutoSpinControler.thisObj.loop = false;
    }
    /* SingleBetReset - To reset all the singlebetbutton to default */
    public void SingleBetReset(Button button = null)
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
            return;
        List<int> prevIndix = new List<int>();
        List<int> prevBet = new List<int>();
        for (int i = 0; i < singleBetButtons.Length; i++)
        {
            if (singleBet[i] > 0)
            {
                prevIndix.Add(i);
                prevBet.Add(-singleBet[i]);
                TotalBet -= singleBet[i];
                singleBet[i] = 0;
                Globals.betCount--;
                singleBetButtons[i].GetComponent<TrippleJPSingleBetButtonScript>().GUIUpdate();
            }
        }
        // If this emptied the board while double-up was showing, the last-bet button is brought
        // back and enabled.
        if (TotalBet == 0 && m_doubleUpButton.IsActive())
        {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
           
                m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;

        }
        var itemTop = Enumerable.Repeat("SingleBetButton", prevIndix.Count);
        AddToTripleUndo(itemTop.ToArray(), prevIndix.ToArray(), prevBet.ToArray());
        //Resetting winobj for already past result
        if (!Globals.isMobile)
        {
            TrippleJPSingleBetButtonScript.m_singleBUtScript[winno % 10].m_win.gameObject.SetActive(false);
            TrippleJPSingleBetButtonScript.m_singleBUtScript[winno % 10].m_win.transform.localPosition = winPos[0];
        }
        if (!Globals.isMobile)
            TrippleJPSingleBetButtonScript.m_singleBUtScript[winno % 10].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
    }

    /* DoubleBetReset - To reset all the DoubleBetbutton to default */
    public void DoubleBetReset(Button button = null)
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
            return;
        List<int> prevIndix = new List<int>();
        List<int> prevBet = new List<int>();
        for (int i = 0; i < doubleBetButtons.Length; i++)
        {
            if (doubleBet[i] > 0)
            {
                prevIndix.Add(i);
                prevBet.Add(-doubleBet[i]);
                TotalBet -= doubleBet[i];
                doubleBet[i] = 0;
                Globals.betCount--;
                doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
            }
        }
        if (TotalBet == 0 && m_doubleUpButton.IsActive())
        {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
           
                m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;
        }
        var itemTop = Enumerable.Repeat("DoubleBetButton", prevIndix.Count);
        AddToTripleUndo(itemTop.ToArray(), prevIndix.ToArray(), prevBet.ToArray());
        if (!Globals.isMobile)
        {
            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[winno % 100].m_win.gameObject.SetActive(false);
            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[winno % 100].m_win.transform.localPosition = winPos[1];
            TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[winno % 100].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
        }
    }

    /* TripleBetReset - To reset all the TripleBetbutton to default */
    public void TripleBetReset(Button button = null)
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
            return;
        List<int> prevIndix = new List<int>();
        List<int> prevBet = new List<int>();
        for (int i = 0; i < trippleBet.Length; i++)
        {
            if (trippleBet[i] > 0)
            {
                prevIndix.Add(i);
                prevBet.Add(-trippleBet[i]);
                TotalBet -= trippleBet[i];
                Globals.betCount--;
                trippleBet[i] = 0;

            }
        }
        if (TotalBet == 0 && m_doubleUpButton.IsActive())
        {
            m_doubleUpButton.interactable = false;
            m_doubleUpButton.gameObject.SetActive(false);
           
                m_lastBetButton.gameObject.SetActive(true);
            m_lastBetButton.interactable = true;

        }

        var itemTop = Enumerable.Repeat("TrippleBetButton", prevIndix.Count);
        AddToTripleUndo(itemTop.ToArray(), prevIndix.ToArray(), prevBet.ToArray());
        if (!Globals.isMobile)
        {
            // Slot of the previous winning triple number. The null checks skip the restore when
            // that slot has no script or overlay.
            TrippleJPBetButtonScript tempBUtScript = m_trippleBUtScript[winno % 100];
            if (tempBUtScript != null && tempBUtScript.m_win != null && tempBUtScript.m_win.gameObject != null)
            {
                tempBUtScript.m_win.gameObject.SetActive(false);
                tempBUtScript.m_win.transform.localPosition = winPos[2];
                tempBUtScript.transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < trippleBetButtons.Length; i++)
        {
            trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
        }
    }

    /* DoubleBet - To update the Bet amount to Double while player clicks the DoubleUp button  */
    public void DoubleBet()
    {
        TrippleJPOnToggleClickScript.togleClick = false;
        if (!Globals.boolInteractable)
            return;
        if (drtype[0] == 'F')
        {
            if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes < 0)
            {
                MessageBox.Show("No More Bets Please");
                return;
            }
        }
        List<int> prevIndix = new List<int>();
        List<int> prevBet = new List<int>();
        List<string> PrevButtonName = new List<string>();
        bool flag = false;

        // Does nothing while the board is locked.
        if (UIInteractable)
        {
            int[] tempMax = new int[3];
            int maximum;
            tempMax[0] = singleBet.Max();

            tempMax[1] = doubleBet.Max();
            tempMax[2] = trippleBet.Max();
            maximum = tempMax.Max();
                // Twice the whole total is checked, even though stakes without a snapshot
                // counterpart are not doubled.
                if (Globals.UserMoney >= TotalBet * 2)
                {
                    if ((tempMax[0]*2) <= Globals.m_trippleSingleMaxLimit && (tempMax[1] * 2) <= Globals.m_trippleDoubleMaxLimit && (tempMax[2] * 2) <= Globals.m_trippleMaxLimit)
                    {
                        for (int i = 0; i < singleBet.Length; i++)
                        {
                            if (singleBet[i] != 0 && lsingleBet[i] != 0)
                            {
                                TotalBet += singleBet[i];
                                prevIndix.Add(i);
                                prevBet.Add(singleBet[i]);
                                PrevButtonName.Add("SingleBetButton");
                                flag = true;
                                singleBet[i] += singleBet[i];
                                singleBetButtons[i].GetComponent<TrippleJPSingleBetButtonScript>().GUIUpdate();
                            }
                        }
                        for (int i = 0; i < doubleBet.Length; i++)
                        {
                            if (doubleBet[i] != 0 && ldoubleBet[i] != 0)
                            {
                                TotalBet += doubleBet[i];
                                prevIndix.Add(i);
                                prevBet.Add(doubleBet[i]);
                                PrevButtonName.Add("DoubleBetButton");
                                flag = true;
                                doubleBet[i] += doubleBet[i];
                                doubleBetButtons[i].GetComponent<TrippleJPDoubleBetButtonsScript>().GUIUpdate();
                            }
                        }

                        for (int i = 0; i < trippleBet.Length; i++)
                        {
                            if (trippleBet[i] != 0 && ltrippleBet[i] != 0)
                            {
                                TotalBet += trippleBet[i];
                                prevIndix.Add(i);
                                prevBet.Add(trippleBet[i]);
                                PrevButtonName.Add("TrippleBetButton");
                                flag = true;
                                trippleBet[i] += trippleBet[i];
                            }
                        }
                        if (flag)
                        {
                            flag = false;
                            AddToTripleUndo(PrevButtonName.ToArray(), prevIndix.ToArray(), prevBet.ToArray());
                        }
                        for (int i = 0; i < trippleBetButtons.Length; i++)
                        {
                            trippleBetButtons[i].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
                        }
                    }
                    else
                    {
                        // The message names the category that holds the largest stake. On a tie,
                        // IndexOf picks the first: single before double before triple.
                        switch (System.Array.IndexOf<int>(tempMax, maximum))
                        {
                            case 0:
                                Globals.Server_Error = "You Reached UpperLimt On SingleBet";
                                MessageBox.Show("You Reached UpperLimt On SingleBet");
                                break;
                            case 1:
                                Globals.Server_Error = "You Reached UpperLimt On DoubleBet";
                                MessageBox.Show("You Reached UpperLimt On DoubleBet");
                                break;
                            case 2:
                                Globals.Server_Error = "You Reached UpperLimt On TrippleBet";
                                MessageBox.Show("You Reached UpperLimt On TrippleBet");
                                break;
                        }

                        MessageBox.Show(Globals.Server_Error);
                    }
                }
                else
                {
                    Globals.Server_Error = "Low Balance";
                    MessageBox.Show(Globals.Server_Error= "Low Points");
                }
        }

    }

    /* InfoWindowShow - Function to show the game information and history window.
     *input : Button btName
     *return none
     */
    public void InfoWindowShow(Button btName)
    {
        if (UIInteractable)
        {
            GetComponent<Canvas>().enabled = false;
            historyCanvas.GetComponent<Canvas>().enabled = true;
            InfoWindowPrefab.SetActive(true);
            GameObject objhis = InfoWindowPrefab.transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").gameObject;
            GameObject objhisMob = InfoWindowPrefab.transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").gameObject;
            if (!Globals.isMobile)
            {
                objhis.SetActive(true);
                if (btName == history)
                {
                    History.m_history.OpenHistory();
                }
                objhisMob.SetActive(false);
            }
            else
            {
                objhisMob.SetActive(true);
                if (btName == history)
                {
                    History.m_history.OpenHistory();
                }
                objhis.SetActive(false);
            }

            if (btName == info)
            {
                StartCoroutine(ToggleValueChanged(InfoWindowPrefab.GetComponent<TrippleJPInfoScript>().toggleGameRules));
            }
            else if (btName == history)
            {
                StartCoroutine(ToggleValueChanged(InfoWindowPrefab.GetComponent<TrippleJPInfoScript>().toggleHistory));
            }
        }
    }
    /// <summary>
    /// Waits for the end of the frame before turning the toggle on, so the change happens after the
    /// window has been activated.
    /// </summary>
    IEnumerator ToggleValueChanged(Toggle toggle)
    {
        yield return new WaitForEndOfFrame();
        toggle.isOn = true;
    }
    /// <summary>
    /// Only re-enables this canvas. Hiding the history canvas and info prefab is left to the
    /// caller, as Countdown does before calling this.
    /// </summary>
    public void HistoryClose()
    {
        GetComponent<Canvas>().enabled = true;
    }

    /* InfoWindowClose - Function to destroy all game information table.
     * returns none
     */
    public void InfoWindowClose()
    {
        if (infoWindow != null)
        {
            Destroy(infoWindow);
        }
    }
    /* FindGameObjectsWithTagAdv - Function to find the objects with a tag, sorted by their numeric names.
     * returns GameObject[]
     */
    GameObject[] FindGameObjectsWithTagAdv(string tag)
    {
        GameObject[] tempArray = GameObject.FindGameObjectsWithTag(tag);
        Array.Sort<GameObject>(tempArray, CompareGameObjectsNames);
        return tempArray;
    }

    /* CompareGameObjectsNames - Function to compare the numeric names of x and y */
    int CompareGameObjectsNames(GameObject x, GameObject y)
    {
        return (Int32.Parse(x.name).CompareTo(Int32.Parse(y.name)));
    }

    /*--------------------------------------------------------------
     * GetWinningNumber - used to get the winning number
     * Param -none
     * output : wining no or -1 if the drtype does n't match the case
     * ---------------------------------------------------------------*/
    public static int GetWinningNumber()
    {
        if (drtype.Contains("F"))
        {
            return Globals.valTrippleJP;
        }
        else if (drtype.Contains("O"))
        {
            return Globals.valTrippleJP;
        }
        Debug.Log("Triple Result is -1");
        return -1;
    }
    /// <summary>
    /// Writes only for the "F" or "O" draw types; other values are ignored.
    /// </summary>
    public static void SetWinningNumber(int Winno)
    {
        if (drtype.Contains("F"))
        {
            Globals.valTrippleJP = Winno;
        }
        else if (drtype.Contains("O"))
        {
            Globals.valTrippleJP = Winno;
        }
    }
    /*--------------------------------------------------------------
   * GetJackpotNumber - used to get the jackpot number
   * Param -none
   * output : jackpot no or -1 if the drtype does n't match the case
   * ---------------------------------------------------------------*/
    public static int GetJackpotNumber()
    {
        if (drtype.Contains("F"))
        {
            return Globals.valTrippleJPTimer;
        }
        else if (drtype.Contains("O"))
        {
            return Globals.valTrippleJPSpin;
        }
        Debug.Log(" Result is -1");
        return -1;
    }
    public void ShoWin()
    {
        if (!Globals.isMobile)
            totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        if (!Globals.isMobile && Globals.TotalWin > 0)
        {
            Debug.Log(Globals.TotalWin);
            GetComponent<AudioSource>().PlayOneShot(Winning);
            Winwindow.SetActive(true);
        }
        if (GetWinningNumber() != -1)
        {
            winno = -1;
            if (drtype.Contains("F"))
            {
                winno = Globals.valTrippleJP;
            }
            else if (drtype.Contains("O"))
            {
                winno = Globals.valTrippleJP;
            }


            int num2, num1;
            int jno = winno % 1000;
            num2 = winno % 100;
            num1 = winno % 10;
            // Child index of the win display: 3 on desktop, 2 on mobile.
            int winIndex = !Globals.isMobile ? 3 : 2;
            // Single and double coins are queued whenever the player staked on the winning slot;
            // their overlays appear only if templastbet is set.
            if (singleBet[num1] > 0)
            {
                TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].ButtonImageTransform.gameObject.SetActive(false);
                if (templastbet)
                {
                    TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
                    TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).gameObject.SetActive(true);
                }
                TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = singleBet[num1].ToString();
                Globals.WinObjs winobj1;
                winobj1 = new Globals.WinObjs();
                // Per-object speed used by Move: 1500 for single, 1200 for double, 900 for triple.
                winobj1.m_sped = 1500;
                winobj1.WinObj = TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.gameObject;
                Globals.m_winObj.Add(winobj1);
                winPos[0] = TrippleJPSingleBetButtonScript.m_singleBUtScript[num1].m_win.GetChild(3).transform.localPosition;
            }
            if (doubleBet[num2] > 0)
            {
                TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].ButtonImageTransform.gameObject.SetActive(false);
                if (templastbet)
                {
                    TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject.SetActive(true);
                    TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).gameObject.SetActive(true);
                }
                TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = doubleBet[num2].ToString();
                Globals.WinObjs winobj1;
                winobj1 = new Globals.WinObjs();
                winobj1.m_sped = 1200;
                winobj1.WinObj = TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.gameObject;
                Globals.m_winObj.Add(winobj1);
                winPos[1] = TrippleJPDoubleBetButtonsScript.m_doubleButtonScript[num2].m_win.GetChild(3).transform.localPosition;
            }
            Toggle[] WinToggle;
            WinToggle = !Globals.isMobile ? m_toglesDesktop : m_toglesMobile;
            // The pane is chosen from jno's hundreds: 457 falls in 400–499, so paneSelected
            // becomes 400 and toggle 4 turns on. All triple buttons are then redrawn for that
            // pane.
            if (trippleBet[jno] > 0)
            {
                if (jno >= 0 && jno <= 99)
                {
                    TrippleJPBetButtonScript.paneSelected = 0;
                    WinToggle[0].isOn = true;
                }
                else if (jno >= 100 && jno <= 199)
                {
                    TrippleJPBetButtonScript.paneSelected = 100;
                    WinToggle[1].isOn = true;
                }
                else if (jno >= 200 && jno <= 299)
                {
                    TrippleJPBetButtonScript.paneSelected = 200;
                    WinToggle[2].isOn = true;
                }
                else if (jno >= 300 && jno <= 399)
                {
                    TrippleJPBetButtonScript.paneSelected = 300;
                    WinToggle[3].isOn = true;
                }
                else if (jno >= 400 && jno <= 499)
                {
                    TrippleJPBetButtonScript.paneSelected = 400;
                    WinToggle[4].isOn = true;
                }
                else if (jno >= 500 && jno <= 599)
                {
                    TrippleJPBetButtonScript.paneSelected = 500;
                    WinToggle[5].isOn = true;
                }
                else if (jno >= 600 && jno <= 699)
                {
                    TrippleJPBetButtonScript.paneSelected = 600;
                    WinToggle[6].isOn = true;
                }
                else if (jno >= 700 && jno <= 799)
                {
                    TrippleJPBetButtonScript.paneSelected = 700;
                    WinToggle[7].isOn = true;
                }
                else if (jno >= 800 && jno <= 899)
                {
                    TrippleJPBetButtonScript.paneSelected = 800;
                    WinToggle[8].isOn = true;
                }
                else if (jno >= 900 && jno <= 999)
                {
                    TrippleJPBetButtonScript.paneSelected = 900;
                    WinToggle[9].isOn = true;
                }
                for (int j = 0; j < trippleBetButtons.Length; j++)
                {
                    trippleBetButtons[j].GetComponent<TrippleJPBetButtonScript>().GUIUpdate();
                }
                // The label is padded to three digits, as in ColorCount.
                m_trippleBUtScript[jno % 100].transform.GetChild(winIndex).Find("ButtonLabel").GetComponent<Text>().text = jno < 10 ? "00" + jno.ToString() : jno >=10 && jno<100? "0" + jno.ToString():"" + jno.ToString();
                m_trippleBUtScript[jno % 100].ButtonImageTransform.gameObject.SetActive(false);
                // The triple coin is queued only when the last Play had stakes.
                if (templastbet)
                {
                    m_trippleBUtScript[jno % 100].m_win.gameObject.SetActive(true);
                    m_trippleBUtScript[jno % 100].m_win.GetChild(3).gameObject.SetActive(true);
                    Globals.WinObjs winobj1;
                    winobj1 = new Globals.WinObjs();
                    winobj1.WinObj = m_trippleBUtScript[jno % 100].m_win.gameObject;
                    MonoBehaviour.print(winobj1.WinObj.name);
                    winobj1.m_sped = 900;
                    Globals.m_winObj.Add(winobj1);
                    winPos[2] = m_trippleBUtScript[jno % 100].m_win.GetChild(3).transform.localPosition;
                }

                m_trippleBUtScript[jno % 100].transform.GetChild(winIndex).Find("BetValue").GetComponent<Text>().text = trippleBet[jno].ToString();
            }
            // Mobile skips the blink and the coin animation that StartBlink leads into.
            if (!Globals.isMobile)
            {
                m_blink = true;
                StartCoroutine("StartBlink");
            }
        }
    }
    /// <summary>
    /// Runs ColorCount for three seconds, then stops it by name, which is why ColorCount is started
    /// with a string.
    /// </summary>
    IEnumerator StartBlink()
    {
        StartCoroutine("ColorCount");
        yield return new WaitForSeconds(3f);
        StopCoroutine("ColorCount");
        // With no coin objects to animate, results are reset straight away and Move is not
        // started.
        if (Globals.m_winObj.Count == 0 && Globals.m_looseObj.Count == 0)
        {
            StartCoroutine("OffWin");
            yield break;
        }
        StartCoroutine("Move");
    }
    /* TripleTimerHistory - To Show history for triple line. */
    public void TripleTimerHistory(GameObject objHistory)
    {
        Double totalBet = 0, totalWin = 0;
        tempHistory = objHistory;
        string tempstr;
        GameObject objElement = null;
        // An isrolling value of 0 selects the plain row layout; any other value selects the RC
        // layout, whose rolling commission column is filled further down only when the row has
        // one.
        if (Globals.isrolling == 0)
        {
            if (!Globals.isMobile)
            {
                tempHistory.transform.Find("HistoryElement").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(false);
            }
            else
            {
                tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(false);
            }
        }
        else
        {
            if (!Globals.isMobile)
            {
                tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElement").gameObject.SetActive(false);
            }
            else
            {
                tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(true);
                tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(false);
            }
        }
        // Rows are appended from the last entry to the first.
        for (int i = Globals.listHistory.Count-1; i >= 0; i--)
        {
            tempstr = string.Empty;
            if (Globals.isrolling == 0)
            {
                if (!Globals.isMobile)
                {
                    objElement = Instantiate(this.objElement);
                }
                else
                {
                    objElement = Instantiate(this.m_objElementMob);
                }
            }
            else
            {
                if (!Globals.isMobile)
                {
                    objElement = Instantiate(this.m_objElementRc);
                }
                else
                {
                    objElement = Instantiate(this.m_objElementRcMob);
                }
            }
            objElement.transform.SetParent(tempHistory.transform, false);
            // The opening balance shows on the first entry and wherever the draw time differs from
            // the previous entry. The closing balance shows on the last entry and wherever the
            // draw time differs from the next. Two entries at "12:30" share one opening and one
            // closing balance.
            if (i == 0)
            {
                objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else if (i <= Globals.listHistory.Count - 1)
            {
                tempstr = Globals.listHistory[i].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                // The colons are stripped and the rest is parsed, so "12:30" becomes 1230; a
                // non-numeric draw time throws.
                timeNow = System.Convert.ToInt32(tempstr);

                tempstr = Globals.listHistory[i - 1].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeBefore = System.Convert.ToInt32(tempstr);
                if (timeNow == timeBefore)
                    objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else
            {
                objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
            }
            if (i == Globals.listHistory.Count - 1)
            {
                objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else if (i >= 0)
            {
                tempstr = Globals.listHistory[i].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeNow = System.Convert.ToInt32(tempstr);

                tempstr = Globals.listHistory[i + 1].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeAfter = System.Convert.ToInt32(tempstr);
                if (timeNow == timeAfter)
                    objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else
            {
                objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
            }
            objElement.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
            objElement.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
            objElement.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
            objElement.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_bet;
            totalBet += System.Convert.ToInt32(Globals.listHistory[i].total_bet);
            objElement.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            objElement.transform.Find("balanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
                if (objElement.transform.Find("RollingCommision") != null)
                {
                    objElement.transform.Find("RollingCommision").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
                }
            // Only entries with trantype 128 add to totalWin; a total_win that fails to parse is
            // skipped.
            if (Globals.listHistory[i].trantype == 128)
            {
                try
                {

                    totalWin += System.Convert.ToInt32(Globals.listHistory[i].total_win);
                }
                catch (Exception) { totalWin = totalWin; }
            }
            // Both the bet cell and the win cell receive the numeric transaction id on their
            // TripleHistoryDetailScript.
            objElement.transform.Find("TotalBet").GetComponent<TripleHistoryDetailScript>().TransactionID = System.Convert.ToInt32(Globals.listHistory[i].trans_id);
            objElement.transform.Find("TotalWin").GetComponent<TripleHistoryDetailScript>().TransactionID = System.Convert.ToInt32(Globals.listHistory[i].trans_id);
            int res;
            try
            {
                res = Convert.ToInt32(Globals.listHistory[i].result);
            }
            catch
            {
                res = -1;
            }
            // The result is shown modulo 1000 and padded: 1457 gives "457" and 5 gives "005". An
            // unparsable or negative value leaves the cell blank.
            if (res>=0)
            {
                res = res % 1000;
                string dispNo = string.Empty;
                if (res < 10)
                { dispNo = "00" + res; }
                else if (res < 100)
                { dispNo = "0" + res; }
                else
                { dispNo = res.ToString();}

                objElement.transform.Find("Result").GetComponentInChildren<Text>().text = dispNo;
            }
            else
            {
                objElement.transform.Find("Result").GetComponentInChildren<Text>().text = string.Empty;
            }
        }
        // The grand totals come from Globals, not from the local sums. If either totals object is
        // missing, the exception is swallowed.
        try
        {
            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
        catch (Exception)
        {

        }
    }
    /* LoadHistory - To Show history for triple line for a range of records. */
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        Double totalBet = 0, totalWin = 0;
        string tempstr;
        GameObject objElement = null;
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            tempstr = string.Empty;
            if (Globals.isrolling == 0)
            {
                if (!Globals.isMobile)
                {
                    objElement = Instantiate(this.objElement);
                    objElement.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").transform, false);
                }
                else
                {
                    objElement = Instantiate(this.m_objElementMob);
                    objElement.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").transform, false);
                }

            }
            else
            {
                if (!Globals.isMobile)
                {
                    objElement = Instantiate(this.m_objElementRc);
                    objElement.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryList").transform, false);
                }
                else
                {
                    objElement = Instantiate(this.m_objElementRcMob);
                    objElement.transform.SetParent(GameObject.Find("InfoWindowNew").transform.Find("HistoryWindow").Find("Panel").Find("PanelHistoryListMob").transform, false);
                }
               
            }
            objElement.transform.SetSiblingIndex(1);
            objElement.SetActive(true);

            if (i == 0)
            {
                objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else if (i <= Globals.listHistory.Count - 1)
            {
                tempstr = Globals.listHistory[i].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeNow = System.Convert.ToInt32(tempstr);

                tempstr = Globals.listHistory[i - 1].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeBefore = System.Convert.ToInt32(tempstr);
                if (timeNow == timeBefore)
                    objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else
            {
                objElement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
            }
            if (i == Globals.listHistory.Count - 1)
            {
                objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else if (i >= 0)
            {
                tempstr = Globals.listHistory[i].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeNow = System.Convert.ToInt32(tempstr);

                tempstr = Globals.listHistory[i + 1].play_draw;
                tempstr = tempstr.Replace(":", string.Empty);
                timeAfter = System.Convert.ToInt32(tempstr);
                if (timeNow == timeAfter)
                    objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                else
                    objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else
            {
                objElement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
            }
            objElement.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
            objElement.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
            objElement.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
            objElement.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_bet;
            totalBet += System.Convert.ToInt32(Globals.listHistory[i].total_bet);
            objElement.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            objElement.transform.Find("balanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
            if (objElement.transform.Find("RollingCommision") != null)
            {
                objElement.transform.Find("RollingCommision").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
            }
            if (Globals.listHistory[i].trantype == 128)
            {
                try
                {

                    totalWin += System.Convert.ToInt32(Globals.listHistory[i].total_win);
                }
                catch (Exception) { totalWin = totalWin; }
            }
            objElement.transform.Find("TotalBet").GetComponent<TripleHistoryDetailScript>().TransactionID = System.Convert.ToInt32(Globals.listHistory[i].trans_id);
            objElement.transform.Find("TotalWin").GetComponent<TripleHistoryDetailScript>().TransactionID = System.Convert.ToInt32(Globals.listHistory[i].trans_id);
            objElement.transform.Find("Result").GetComponentInChildren<Text>().text = Globals.listHistory[i].result;
        }
        try
        {
            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
        catch (Exception)
        {

        }
    }
    /* ExitToMenu - Function to exit from tripple game to menu scenario. */
    public void ExitToMenu()
    {
        // Resets globals before loading the menu scene named by
        // Globals.m_gameName[Globals.m_gameIndex].
        Exit=true;
        ClearAllGlobals();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex].ToString());
        Globals.RestartBroadcastReseiver(false);
    }

    /* ClearAllGlobals - To reset all global variables */
    public void ClearAllGlobals()
    {
        // Clears the bets (only if interaction is allowed), the wheel digits, draw times, results,
        // history, winning values and current game index (set to -1), then unlocks the board.
        ClearBets();
        TrippleJPWheelRotationScript.winners = new[] { 0, 0, 0 };
        TotalBet = 0;
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.valTrippleJP = 0;
        Globals.valTripleTimer = 0;
        TotalBet = Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.betCount = 0;
        boolShowTripleResultList = false;
        UIInteractable = true;
    }
    #region _Time_Count_////////
    /// <summary>
    /// Runs once per frame during a timed draw and drives the betting window from
    /// Globals.timeRemaining until it reaches zero.
    /// </summary>
    public IEnumerator Countdown()
    {
        while (true)
        {
            countDownText.text = Globals.GetRemainingTime();
            // Total remaining seconds: 1 minute 20 seconds gives 80, which replaces the formatted
            // time just written.
            counter = Globals.timeRemaining.Hours* 3600 + Globals.timeRemaining.Minutes* 60 + Globals.timeRemaining.Seconds;
            countDownText.text = counter.ToString();

            // Unlocks the board while more than five seconds remain. Once the 15-second clip has
            // started, boolclipUnder15 stays false until the 5-second branch, so during that
            // stretch this branch no longer re-enables the board.
            if ((Globals.timeRemaining.Minutes >= 0) && (Globals.timeRemaining.Seconds > 5) && boolclipUnder15)
            {
                UIInteractable = true;
                history.interactable = true;
            }
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
            {
                boolclipUnder15 = false;
                StartCoroutine("PlayClipUnder15");
            }
            // Runs once per countdown, at 5 to 1 seconds left. It locks everything, closes any
            // open info, history or detail window, plays the no-more-bets sound, submits through
            // Play when a stake exists, and rearms the 15-second guard.
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
            {
                Globals.boolInteractable = UIInteractable = m_exitButton.interactable = info.interactable = history.interactable = m_lastBetButton.interactable= m_autoButton.interactable = false;
                if (InfoWindowPrefab.activeSelf == true)
                {
                    historyCanvas.GetComponent<Canvas>().enabled = false;
                    InfoWindowPrefab.SetActive(false);
                    HistoryClose();
                }
                if(GameObject.Find("HistoryDetail(Clone)")!=null)
                {
                    Destroy(GameObject.Find("HistoryDetail(Clone)"));

                }
                if (GameObject.Find("HistoryDetailMob(Clone)") != null)
                {
                    Destroy(GameObject.Find("HistoryDetailMob(Clone)"));

                }
                
                PlayNoMoreBets();//for play "no more bets clip during forced draw"
                if (TotalBet > 0)
                {
                    Play();
                }
                boolclipUnder15 = true;
                boolclipUnder5 = false;
                StartCoroutine("PlayClipUnder5");
            }
            // At zero the 5-second guard is rearmed and the coroutine ends; OffWin starts it again
            // for the next round.
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
            {
                boolclipUnder5 = true;
                StopCoroutine("Countdown");
                
                yield break;
                

            }
            // Red at five seconds or less and yellow at fifteen or less, both only within the last
            // minute; green otherwise.
            countDownText.color = (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0) ? Color.red : ((Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0) ? Color.yellow : Color.green);
            yield return new WaitForEndOfFrame();
        }

    }
    #endregion


    /// <summary>
    /// Clip counters; each coroutine resets its own counter when it finishes.
    /// </summary>
    int countUner15 = 0, countUner5 = 0;
    /// <summary>
    /// Plays the 15-second warning ten times, one second apart.
    /// </summary>
    IEnumerator PlayClipUnder15()
    {
        while (countUner15 < 10)
        {
            GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            countUner15++;
            yield return new WaitForSeconds(1);
        }

        countUner15 = 0;
    }
    /// <summary>
    /// Plays the no-more-bets clip, then the 5-second clip five times, one second apart.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
        while (countUner5 < 5)
        {
            GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            countUner5++;
            yield return new WaitForSeconds(1);
        }
      
        countUner5 = 0;
    }


    /// <summary>
    /// Plays the no-more-bets clip once on this object's AudioSource.
    /// </summary>
    public void PlayNoMoreBets()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }

}
