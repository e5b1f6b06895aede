/*
 * Handles betting on a number from 00 to 99 on three boards: 100 two-digit Double cells, ten cells
 * for the tens digit (Fsingle) and ten for the units digit (Ssingle). Stakes live in static int
 * arrays indexed by cell number. The reset, undo, last-bet and double-up actions edit those
 * arrays, push records onto Globals.DoubleUndoStack, keep Globals.doublebetCount and the TotalBet
 * property in step, and ask each button script to redraw. Draw types containing "F" run a
 * Countdown coroutine that locks the UI and submits stakes near zero; "O" types use a Play button
 * instead. ShoWin marks the winning cells, and OffWinImg hides them five seconds later and clears
 * the boards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DoubleMainSCript : MonoBehaviour
{
    /// <summary>
    /// Self-reference set in Awake so that static members, such as the TotalBet setter, can reach
    /// the instance's buttons; it holds the instance that woke last.
    /// </summary>
    public static DoubleMainSCript objDoubleMainSCript;
 
    /// <summary>
    /// Stake on each two-digit cell, indexed by the number on the cell; for a result of 47 the
    /// winning entry is index 47.
    /// </summary>
    public static int[] DoubleNumber = new int[100];

    /// <summary>
    /// Stakes on the tens-digit cells; for a result of 47 ShoWin marks index 4.
    /// </summary>
    public static int[] FsingleNumber = new int[10];

    /// <summary>
    /// Stakes on the units-digit cells; for a result of 47 ShoWin marks index 7.
    /// </summary>
    public static int[] SsingleNumber = new int[10];

    /// <summary>
    /// Snapshot of DoubleNumber taken by Play when any board holds a stake; OnClickLastBet restores
    /// from it, and DoubleBet only doubles cells that are nonzero both here and on the live board.
    /// </summary>
    public static int[] lDoubleNumber = new int[100];

    public static int[] lFsingleNumber = new int[10];

    public static int[] lSsingleNumber = new int[10];

    public static int chipSelected = 0;

    public Canvas historyCanvas;

  
    public GameObject DoubleNumberContainer;

    public GameObject FsingleNumberContainer;

    public GameObject SsingleNumberContainer;

    public GameObject JackPotWheel;

    public Text balanceText;
    public Text totalPlayText;
    public Text totalWinText;
    public Text txttranid;
    public Text playerId;
    public Text ServerdateandTime;
    /// <summary>
    /// Sum of all three snapshot arrays, computed in Play; OnClickLastBet refuses to restore when
    /// it exceeds Globals.UserMoney.
    /// </summary>
    public static int totallastbet;
    /// <summary>
    /// Filled in Start from tagged objects sorted by numeric name, so DoubleBetbutton[i] is the
    /// button for cell i, matching the index into DoubleNumber.
    /// </summary>
    public static GameObject[] DoubleBetbutton;

    public static GameObject[] FsingleBetbutton;

    public static GameObject[] SsingleBetbutton;

    /// <summary>
    /// Button scripts for the 100 double cells, indexed by cell number; this class reads every
    /// entry (OffWinImg walks all 100 without a null check on the entry), so each slot must hold a
    /// script before those paths run.
    /// </summary>
    public static DoubleJPBetbuttonScript[] m_DoubleJPBetbuttonScript = new DoubleJPBetbuttonScript[100];

    public static int Fsinglebet;

    public static int Ssinglebet;

    public static int Doublebet;

    public static int totalFsinglebetwin = 0;

    public static int totalSsinglebetwin = 0;

    public static int totalDoubleBetWin = 0;

    public DoubleJPWheelRotationScript wheelRotationScript;

    /// <summary>
    /// Set true by Play once a nonzero snapshot is stored and reset to false by Start; it decides
    /// whether the last-bet button is enabled after a clear or a full undo.
    /// </summary>
    public static bool isLastBetPresent = default;

    public static string message;

    /// <summary>
    /// Scratch flag inside Play: true when any board holds a stake at submission time, which
    /// triggers the snapshot.
    /// </summary>
    private bool templastbet = default;

    /// <summary>
    /// Seconds left in the current draw, recomputed each frame by Countdown; the starting value of
    /// 1000 lies outside the 1–5 second window that locks the board.
    /// </summary>
    public static int counter = 1000;

    public static bool boolAnimover = true;

    public static bool boolShowDoubleResultList = true;

    /// <summary>
    /// Backing store for the UIInteractable property; being static, it is shared by every instance.
    /// </summary>
    public static bool boolDoubleUIInteractable = true;

    /// <summary>
    /// Draw-type text decoded in Start; the letters it contains ("F", "O", "T") or its first
    /// character choose between the timed and manual flows across the class, and the code that
    /// reads drtype[0] needs it to be non-empty.
    /// </summary>
    public static string drtype = string.Empty;

    public GameObject WinPopup;

    /// <summary>
    /// Parent of the result rows; one of its children is not counted as a row, so ShowDoubleResult
    /// treats childCount - 1 as the number of rows already shown.
    /// </summary>
    public GameObject objresultlistParent;

    /// <summary>
    /// Result row template; children 0 to 3 receive the two-digit number, the tens digit, the units
    /// digit and the multiplier text.
    /// </summary>
    public GameObject ObjResult;

    /// <summary>
    /// Full-screen blocker, shown by the UIInteractable setter on non-mobile builds whenever
    /// interaction is off.
    /// </summary>
    public GameObject m_screenBlock;

    public GameObject objPlay;

    /// <summary>
    /// Countdown display; its child 0 carries the Text that Countdown writes and colours.
    /// </summary>
    public GameObject objCountdownTimer;

    public GameObject doubleUpButton;

    public GameObject lastBetButton;

    public GameObject hisotryButton;

    public GameObject Exitbutton;

    public GameObject InfoWindowPrefab;

    public GameObject HistoryElement;

    public GameObject HistoryElenemtMob;

  
    public GameObject undobutton;

    public GameObject clearButton;

    /// <summary>
    /// Wheel result image; children 1 and 2 hold Text for the tens and units digits.
    /// </summary>
    public GameObject WheelWinimg;

    string textspace;
    /// <summary>
    /// Colours swapped between the "+"/"-" and "ZoomOn"/"ZoomOff" buttons to show which one of each
    /// pair is active.
    /// </summary>
    public Color PressedbtnColor;
    public Color ReleasebtnColor;


    /// <summary>
    /// Renames and labels each child of the double container with its two-digit index ("00" to
    /// "99") and the first ten children of each single container with "0" to "9".
    /// CompareGameObjectsNames later parses these names back to ints, so Awake must run before
    /// Start gathers the buttons, and each single container needs at least ten children whose child
    /// 0 carries a Text.
    /// </summary>
    void Awake()
    {
        // Assigned first so that static members can reach this instance from here on.
        objDoubleMainSCript = this;

      
        for (int i = 0; i < DoubleNumberContainer.transform.childCount; i++)
        {
            DoubleNumberContainer.transform.GetChild(i).gameObject.name = i.ToString("00");
            DoubleNumberContainer.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = i.ToString("00");
        }

        for (int i = 0; i < 10; i++)
        {
          

            SsingleNumberContainer.transform.GetChild(i).gameObject.name = i.ToString();

            FsingleNumberContainer.transform.GetChild(i).gameObject.name = i.ToString();

            FsingleNumberContainer.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = i.ToString();
            SsingleNumberContainer.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = i.ToString();


         
        }

       



    }


    /// <summary>
    /// Last result reduced to 0–99 by ShoWin; the reset methods use it afterwards to hide that
    /// cell's win marker. Before any ShoWin it is 0, so the resets act on cell 0.
    /// </summary>
    int winno;
    /// <summary>
    /// Tick counter for PlayClipUnder15, set back to 0 when that coroutine finishes; countUner5
    /// plays the same role for PlayClipUnder5.
    /// </summary>
    int countUner15 = 0;

    int countUner5 = 0;

    /// <summary>
    /// Draw times from history turned into integers after removing colons ("10:15" becomes 1015);
    /// LoadHistory compares neighbouring entries with them to spot rows of the same draw.
    /// </summary>
    int timeNow;

    int timeBefore;

    int timeAfter;

    /// <summary>
    /// Order matters: drtype is decoded before any branch reads it, the bet button arrays are
    /// gathered before any reset or undo can run, and objects named "+", "-", "ZoomOn" and
    /// "ZoomOff" must exist in the scene or GameObject.Find returns null and the lines below throw.
    /// </summary>
    void Start()
    {
        // The current game entry's dr_type bytes are read as UTF-8 text.
        drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
       
        Globals.isbetplace = true;


        Debug.Log(Globals.NumberOfLevels + "  DDDDDDDDDDDDDAAAAAAAARRRRRRRRRRRRRRRRRR");
        Globals.balanceText = balanceText;
        Globals.totalBettext = totalPlayText;





        // "+" starts as pressed and "-" as released, matching isbetplace = true above; plus() and
        // minus() swap these colours.
        GameObject.Find("+").GetComponent<Image>().color = PressedbtnColor;
        GameObject.Find("-").GetComponent<Image>().color = ReleasebtnColor;
        GameObject.Find("ZoomOn").GetComponent<Image>().color = PressedbtnColor;
        GameObject.Find("ZoomOff").GetComponent<Image>().color = ReleasebtnColor;
    
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        // FindGameObjectsWithTagAdv returns the buttons sorted by their numeric names, which lines
        // the arrays up with the stake arrays.
        DoubleBetbutton = FindGameObjectsWithTagAdv("DoubleIn");
        FsingleBetbutton = FindGameObjectsWithTagAdv("FsingleIn");
        SsingleBetbutton = FindGameObjectsWithTagAdv("SsingleIn");
        
        Globals.UserMoney = Globals.UserMoney;

        chipSelected = 1;


        boolShowDoubleResultList = true;

        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();

        m_screenBlock.SetActive(false);
        doubleUpButton.SetActive(false);
        Button clearbutton = clearButton.GetComponent<Button>();
        // Chained assignment: false flows from right to left, disabling last-bet, undo, clear and
        // Play and resetting both last-bet flags in one statement.
        lastBetButton.GetComponent<Button>().interactable = undobutton.GetComponent<Button>().interactable = clearbutton.interactable = objPlay.GetComponent<Button>().interactable = templastbet = isLastBetPresent = false;
        WheelWinimg.SetActive(false);



        // Timed draws: for user type 0 the Play button is hidden and the wheel image shown, the
        // countdown starts, and past results are listed with the wheel set to the newest one.
        if (drtype.Contains("F"))
        {

            if (Globals.UserType == 0)
            {
                objPlay.SetActive(false);
                WheelWinimg.SetActive(true);
            }

            StartCoroutine(Countdown());

            ShowDoubleResult(true);
            objCountdownTimer.SetActive(true);
        }
        else if (drtype.Contains("O"))
        {
          
            // Draw types with "O" have no timer: Play is shown, the countdown hidden and the board
            // unlocked; the last-bet button stays off because isLastBetPresent was just reset.
            objPlay.SetActive(true);
            WheelWinimg.SetActive(false);
            objCountdownTimer.SetActive(false);
            UIInteractable = true;
            lastBetButton.GetComponent<Button>().interactable = isLastBetPresent;
        }
        playerId.text = "PlayerID: " + Globals.machine.ToString();
 
        // With a single level, level 1 is entered without a selection step.
        if (Globals.NumberOfLevels == 1)
        {
            
            PlayLevel1();
        }



        

    }


    /// <summary>
    /// Sets the level before SwitchToGame, which reads the limits at index currentGameLevel - 1, so
    /// level 1 uses Globals.limit[0].
    /// </summary>
    public void PlayLevel1()
    {
        Globals.currentGameLevel = 1;
        SwitchToGame();
    }


    /// <summary>
    /// Does nothing more when the level request returns false. On success, user type 0 loads six
    /// bet limits, then the bet status sets Globals.boolCanPlaceBets; when betting is closed and
    /// the draw type contains "T" or "O", a closed-table message is stored in Globals.Server_Error
    /// and shown.
    /// </summary>
    private void SwitchToGame()
    {


        bool result = Client.clientObj.Set_Player_Level_Request();
        if (result == false)
        {

        }
        else if (result == true)
        {
            if (Globals.UserType == 0)
            {
                // ld0 supplies minimums and ld1 maximums; index 0 is the double board, 1 the units
                // board (SSingle) and 2 the tens board (FSingle). DoubleBet checks stakes against
                // the three maximums.
                Globals.m_doubleDoubleMinLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
                Globals.m_doubleDoubleMaxLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);
                Globals.m_doubleSSingleMinLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
                Globals.m_doubleSSingleMaxLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);
                Globals.m_doubleFSingleMinLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
                Globals.m_doubleFSingleMaxLimit = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);
                Debug.Log("FSingleMin=======>>> " + Globals.m_doubleFSingleMinLimit);
                Debug.Log("SSingleMax=======>>> " + Globals.m_doubleFSingleMaxLimit);
                Debug.Log("SSingleMin=======>>> " + Globals.m_doubleSSingleMinLimit);
                Debug.Log("SSingleMax=======>>> " + Globals.m_doubleSSingleMaxLimit);
                Debug.Log("DoubleMin=======>>> " + Globals.m_doubleDoubleMinLimit);
                Debug.Log("DoubleMin=======>>> " + Globals.m_doubleDoubleMaxLimit);
            }

            bool result1 = KRDB.objKrdb.Get_Bet_Status();

            if (result1 == true)
            {
                Globals.boolCanPlaceBets = true;
            }
            else
            {

                Globals.boolCanPlaceBets = false;
                if (drtype.Contains("T") || drtype.Contains("O"))
                {
                    Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                    MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");



                }

            }
        }
    }


    /// <summary>
    /// Unity returns tagged objects in no set order and only active ones; sorting by name makes the
    /// array index equal the cell number. Every tagged object's name must parse as an int, or
    /// int.Parse throws while sorting.
    /// </summary>
    GameObject[] FindGameObjectsWithTagAdv(string tag)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
        Array.Sort(gos, CompareGameObjectsNames);
        return gos;

    }

    /// <summary>
    /// Compares names as numbers, so "10" sorts after "9", where an ordinal string sort would put
    /// it before "2".
    /// </summary>
    int CompareGameObjectsNames(GameObject x, GameObject y)
    {
        return (int.Parse(x.name).CompareTo(int.Parse(y.name)));
    }




    /// <summary>
    /// Refreshes the server clock each frame as day-month-year, two spaces, then 24-hour
    /// hours:minutes:seconds.
    /// </summary>
    void Update()
    {
       
        ServerdateandTime.text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");

    }

    public static double Balance
    {
        get
        {
            return Globals.UserMoney;
        }

    }
    public bool isLastBetAvailable()
    {

        return isLastBetPresent;
    }

    /// <summary>
    /// Every stake change in this class goes through this property. The setter stores the value in
    /// Globals.TotalBet, then at zero or below disables clear and undo (and Play when drtype starts
    /// with 'O'); any positive total enables clear, undo and Play. It needs objDoubleMainSCript set
    /// and drtype non-empty.
    /// </summary>
    public static float TotalBet
    {

        get
        {
            return Globals.TotalBet;
        }

        set
        {
            Globals.TotalBet = value;


            if (Globals.TotalBet <= 0)
            {
                objDoubleMainSCript.clearButton.GetComponent<Button>().interactable = objDoubleMainSCript.undobutton.GetComponent<Button>().interactable = false;
                if (drtype[0] == 'O')
                {
                    objDoubleMainSCript.objPlay.GetComponent<Button>().interactable = false;
                }
            }
            else
            {
                objDoubleMainSCript.clearButton.GetComponent<Button>().interactable = objDoubleMainSCript.undobutton.GetComponent<Button>().interactable = objDoubleMainSCript.objPlay.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// One undo record holds three parallel arrays: entry i names the board by tag, the cell index,
    /// and the signed amount that was added. Resets store negative amounts, so undoing a reset
    /// subtracts a negative and brings the stake back.
    /// </summary>
    public static void AddToDoubleUndo(string[] prevButtonTags, int[] currentButton, int[] bet)
    {


        Globals.DoubleUndo track;
        track = new Globals.DoubleUndo();
        track.prevButtonTag = prevButtonTags;
        track.prevButtonIndices = currentButton;
        track.prevBets = bet;
        Globals.DoubleUndoStack.Push(track);
    }

    /// <summary>
    /// Pops the newest record and subtracts each amount from its cell and from TotalBet. Example: a
    /// reset that removed 20 from tens cell 4 was stored as -20; undo computes 0 - (-20) = 20 and
    /// TotalBet rises by 20.
    /// </summary>
    public void Undone()
    {
        if (!Globals.boolInteractable)
            return;
        if (Globals.DoubleUndoStack.Count <= 0)
            return;

        Globals.DoubleUndo lastBet = Globals.DoubleUndoStack.Pop();

        // Once nothing is left to undo, undo and double-up are disabled and hidden, and the
        // last-bet button returns, enabled only when a snapshot exists.
        if(Globals.DoubleUndoStack.Count <= 0)
        {
            this.undobutton.GetComponent<Button>().interactable = false;
            this.doubleUpButton.GetComponent<Button>().interactable = false;
            doubleUpButton.SetActive(false);
            lastBetButton.SetActive(true);
            lastBetButton.GetComponent<Button>().interactable = isLastBetAvailable();
        }

        for (int i = 0; i < lastBet.prevButtonIndices.Length; i++)
        {
            switch (lastBet.prevButtonTag[i])
            {
                case "DoubleIn":
                    // Paired count adjustments: +1 when the cell was empty before, -1 when it is
                    // empty after. Empty to 20 nets +1, 20 to empty nets -1, 20 to 40 nets 0, so
                    // doublebetCount tracks the number of nonzero cells.
                    if (DoubleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount++;
                    DoubleNumber[lastBet.prevButtonIndices[i]] -= lastBet.prevBets[i];
                    TotalBet -= lastBet.prevBets[i];
                    m_DoubleJPBetbuttonScript[lastBet.prevButtonIndices[i]].GUIUpdate();
                    if (DoubleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount--;
                    break;
                case "FsingleIn":
                    if (FsingleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount++;
                    FsingleNumber[lastBet.prevButtonIndices[i]] -= lastBet.prevBets[i];
                    TotalBet -= lastBet.prevBets[i];
                    DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[lastBet.prevButtonIndices[i]].GUIUpdate();
                    if (FsingleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount--;
                    break;
                case "SsingleIn":
                    if (SsingleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount++;
                    SsingleNumber[lastBet.prevButtonIndices[i]] -= lastBet.prevBets[i];
                    TotalBet -= lastBet.prevBets[i];
                    DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[lastBet.prevButtonIndices[i]].GUIUpdate();
                    if (SsingleNumber[lastBet.prevButtonIndices[i]] == 0)
                        Globals.doublebetCount--;
                    break;
            }
        }
    }

    /// <summary>
    /// Selects placing mode: Globals.isbetplace becomes true and the colours mark "+" as active;
    /// minus() does the reverse.
    /// </summary>
    public void plus()
    {
        Globals.isbetplace = true;

        GameObject.Find("+").GetComponent<Image>().color = PressedbtnColor;
        GameObject.Find("-").GetComponent<Image>().color = ReleasebtnColor;
        Debug.Log(Globals.isbetplace);

    }

    public void minus()
    {
        GameObject.Find("+").GetComponent<Image>().color = ReleasebtnColor;
        GameObject.Find("-").GetComponent<Image>().color = PressedbtnColor;
        Globals.isbetplace = false;
        Debug.Log(Globals.isbetplace);
    }





    //Reset FsingleBet
    public void FsingleBetReset(Button button = null)
    {
        // Skips when Globals.boolInteractable is false, or when a button triggered it (button
        // non-null) while AutoSpinControler.thisObj.spin is nonzero; ClearBets passes no button,
        // so only the first test applies there. Each nonzero cell is recorded with a negative
        // amount, removed from TotalBet, zeroed and counted off doublebetCount. A record is pushed
        // even when no cell held a stake; undoing that empty record changes nothing.
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
        {
            return;
        }

        List<int> prevButtonIndices = new List<int>();
        List<int> prevBets = new List<int>();


        //Removing the coins from FsingleBet
        for (int i = 0; i < FsingleBetbutton.Length; i++)
        {
            if (FsingleNumber[i] > 0)
            {
                prevButtonIndices.Add(i);
                prevBets.Add(-FsingleNumber[i]);

               
                TotalBet -= FsingleNumber[i];
                FsingleNumber[i] = 0;
                Globals.doublebetCount--;
                FsingleBetbutton[i].GetComponent<DoubleJPFsingleBetbuttonScript>().GUIUpdate();
            }

        }

        // When the last stake is gone while double-up is showing, the last-bet button takes its
        // place.
        if (TotalBet == 0 && doubleUpButton.GetComponent<Button>().IsActive())
        {
            doubleUpButton.GetComponent<Button>().interactable=false;
            doubleUpButton.gameObject.SetActive(false);
            lastBetButton.gameObject.SetActive(true);
            lastBetButton.GetComponent<Button>().interactable = true;
            
        }

        IEnumerable<string> betTag = Enumerable.Repeat("FsingleIn", prevButtonIndices.Count);
        AddToDoubleUndo(betTag.ToArray(), prevButtonIndices.ToArray(), prevBets.ToArray());

        // Hides the win marker that ShoWin left on tens cell winno/10 (cell 4 for 47), moves it
        // back to winPos[0] and hides the image at child 2 of that button.
        DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[winno/10].m_win.gameObject.SetActive(false);
        DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[winno/10].m_win.transform.localPosition = winPos[0];
        DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[winno/10].transform.GetChild(2).GetComponent<Image>().gameObject.SetActive(false);

    }

    //Reset SsingleBet

    public void SsingleBetReset(Button button = null)
    {
        // Same steps as FsingleBetReset on the units board, with the same early-return rules and
        // negative undo amounts.
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
        {
            return;
        }

        List<int> prevButtonIndices = new List<int>();
        List<int> prevBets = new List<int>();

        //Removing the coins from Ssingle Bet
        for (int i = 0; i < SsingleBetbutton.Length; i++)
        {
            if (SsingleNumber[i] > 0)
            {
                prevButtonIndices.Add(i);
                prevBets.Add(-SsingleNumber[i]);
                TotalBet -= SsingleNumber[i];
                SsingleNumber[i] = 0;
                Globals.doublebetCount--;
                SsingleBetbutton[i].GetComponent<DoubleJPSsingleBetbuttonScript>().GUIUpdate();
            }

        }

        if (TotalBet == 0 && doubleUpButton.GetComponent<Button>().IsActive())
        {
           
                doubleUpButton.GetComponent<Button>().interactable = false;
            doubleUpButton.gameObject.SetActive(false);
            lastBetButton.gameObject.SetActive(true);
            lastBetButton.GetComponent<Button>().interactable = true;

           
        }

        IEnumerable<string> betTag = Enumerable.Repeat("SsingleIn", prevButtonIndices.Count);
        AddToDoubleUndo(betTag.ToArray(), prevButtonIndices.ToArray(), prevBets.ToArray());

        // Units cell of the last result: for 47 this is cell 7.
        DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[winno%10].m_win.gameObject.SetActive(false);
        DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[winno%10].m_win.transform.localPosition = winPos[0];
        DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[winno % 10].transform.GetChild(2).GetComponent<Image>().gameObject.SetActive(false);

    }

    /// <summary>
    /// Same steps on the 100 double cells; the loop bound is the number of tagged double buttons,
    /// so only cells with a button found in Start are cleared.
    /// </summary>
    public void DoubleBetReset(Button button = null)
    {
        if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
        {
            return;
        }
        List<int> prevButtonIndices = new List<int>();
        List<int> prevBets = new List<int>();

        //Removing the coins from Double Bet Button
        for (int i = 0; i < DoubleBetbutton.Length; i++)
        {
            if (DoubleNumber[i] > 0)
            {
                prevButtonIndices.Add(i);
                prevBets.Add(-DoubleNumber[i]);
                TotalBet -= DoubleNumber[i];
                DoubleNumber[i] = 0;
                Globals.doublebetCount--;
                m_DoubleJPBetbuttonScript[i].GUIUpdate();
            }
        }





        if (TotalBet == 0 && doubleUpButton.GetComponent<Button>().IsActive())
        {
          
                 doubleUpButton.GetComponent<Button>().interactable = false;
            doubleUpButton.gameObject.SetActive(false);
            lastBetButton.gameObject.SetActive(true);
            lastBetButton.GetComponent<Button>().interactable = true;

            
        }

        IEnumerable<string> betTag = Enumerable.Repeat("DoubleIn", prevButtonIndices.Count);
        AddToDoubleUndo(betTag.ToArray(), prevButtonIndices.ToArray(), prevBets.ToArray());
        
        // The double marker is indexed by winno directly, 0 to 99.
        m_DoubleJPBetbuttonScript[winno].m_win.gameObject.SetActive(false);
        m_DoubleJPBetbuttonScript[winno].m_win.transform.localPosition = winPos[0];
        m_DoubleJPBetbuttonScript[winno].transform.GetChild(2).GetComponent<Image>().gameObject.SetActive(false);

    }
    /// <summary>
    /// Resets all three boards (each pushing an undo record), zeroes the bet counters and win
    /// values, then clears the undo stack, so those records are discarded and a clear cannot be
    /// undone. It then restores the buttons that Play or Countdown disabled and unlocks the UI.
    /// </summary>
    public void ClearBets()
    {


        if (!Globals.boolInteractable)
            return;




        // Called without a button, so the spin check inside each reset is skipped.
        FsingleBetReset();
        SsingleBetReset();
        DoubleBetReset();
        // TotalBet = 0 goes through the setter, which disables clear, undo and possibly Play; the
        // zero is then cast and flows into doublebetCount and the three counters.
        Doublebet = Ssinglebet = Fsinglebet = Globals.doublebetCount = (int)(TotalBet = 0);

        totalWinText.text = Globals.ConvertToDisplayMoney(0);
        Globals.TotalWin = 0;
        Globals.m_winObj.Clear();

 

        Globals.DoubleUndoStack.Clear();
        doubleUpButton.gameObject.SetActive(false);
        lastBetButton.gameObject.SetActive(true);

        Exitbutton.GetComponent<Button>().interactable = true;

        lastBetButton.GetComponent<Button>().interactable= isLastBetPresent;
        hisotryButton.GetComponent<Button>().interactable = true;

        if (WinPopup.activeSelf)
            WinPopup.SetActive(false);
        UIInteractable = true;



        GameObject.Find("+").GetComponent<Button>().interactable = true;
        GameObject.Find("-").GetComponent<Button>().interactable = true;
        GameObject.Find("ZoomOn").GetComponent<Button>().interactable = true;
        GameObject.Find("ZoomOff").GetComponent<Button>().interactable = true;
        AutoSpinControler.thisObj.loop = false;
    }

    /// <summary>
    /// Tens and units digits of the result most recently processed by ShowDoubleResult, passed on
    /// to the wheel.
    /// </summary>
    int[] winners;

    int winJackpot;

    /// <summary>
    /// Rest position for win markers; the resets move each marker back to winPos[0]. All three
    /// entries start as Vector3.zero.
    /// </summary>
    [HideInInspector]
    public Vector3[] winPos = new Vector3[3];

   
    /// <summary>
    /// Adds one row per draw result. On the first call (only one child) every entry in
    /// Globals.DrawResultList is added in order; later only the newest ones are. Example: 12
    /// results and 9 children (8 rows) gives listCount 4, reading indices 12 - 4 + i, that is 8 to
    /// 11. A listCount of -1 (one row more than results) becomes 1. Each row is inserted at sibling
    /// index 1, so the last one added ends up nearest the top.
    /// </summary>
    public void ShowDoubleResult(bool lastres)
    {

       
        bool a = false;
        winners = new int[2];



        if (Globals.DrawResultList.Count > 0)
            boolShowDoubleResultList = false;

        int listCount = Globals.DrawResultList.Count - (objresultlistParent.transform.childCount - 1);
        if (listCount == -1)
            listCount = 1;
        if (objresultlistParent.transform.childCount == 1)
            listCount = Globals.DrawResultList.Count;
        else
            a = true;





            for (int i = 0; i < listCount; i++)
        {
            GameObject tempObj = GameObject.Instantiate(ObjResult) as GameObject;
            tempObj.transform.SetParent(objresultlistParent.transform, false);
            tempObj.transform.SetSiblingIndex(1);
            tempObj.SetActive(true);
           


            // The serial is decoded as ASCII and its characters at positions 1 and 2 form the
            // two-digit result, so it needs at least three characters; second and third characters
            // "4" and "7" give 47, split into 4 and 7.
            string values = Encoding.ASCII.GetString(a ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (listCount - 1) + i].slno : Globals.DrawResultList[i].slno);
            string values1 = Encoding.ASCII.GetString(a ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (listCount - 1) + i].prize_no : Globals.DrawResultList[i].prize_no);

            // prize_no must parse as an int; the row shows one more than it followed by "x", so 1
            // is displayed as "2x".
            winJackpot = int.Parse(values1);
            var jackpot = int.Parse(values1) + 1;
            values = values.Substring(1, 2);
            SeparateNumbers(out winners[0], out winners[1], Convert.ToInt32(values));

            Debug.Log(" value    " + values);

            Debug.Log("  A    " + winners[0]);
            Debug.Log("  B    " + winners[1]);

            // Rewritten on each pass, so the wheel image ends up showing the digits of the last
            // row processed.
            WheelWinimg.transform.GetChild(1).GetComponent<Text>().text = winners[0].ToString();
            WheelWinimg.transform.GetChild(2).GetComponent<Text>().text = winners[1].ToString();

            tempObj.transform.GetChild(3).GetComponent<Text>().text = jackpot + "x";
            tempObj.transform.GetChild(0).GetComponent<Text>().text = winners[0].ToString() + winners[1].ToString();
            tempObj.transform.GetChild(1).GetComponent<Text>().text = winners[0].ToString();
            tempObj.transform.GetChild(2).GetComponent<Text>().text = winners[1].ToString();


        }




        // Only when lastres is set does the wheel receive the digits and prize number of the last
        // processed result.
        if (lastres)
        {
            wheelRotationScript.SetWheelNumbers(winners);
            wheelRotationScript.SetJackpotNumber(winJackpot);
            

        }

    }

    int OuterNumber;

    int InnerNumber;

    /// <summary>
    /// Splits a two-digit number into tens and units (47 gives 4 and 7; 123 would give 12 and 3)
    /// and keeps copies in OuterNumber and InnerNumber, which ShoWin later writes onto the wheel
    /// image.
    /// </summary>
    private void SeparateNumbers(out int num1, out int num2, int input)
    {
        OuterNumber = num1 = (input / 10);
        InnerNumber = num2 = (input % 10);
        Debug.Log(num1 + "++++++++++++++++++++++++++++=" + num2);

       
       

    }

    /// <summary>
    /// Both timed and manual draw types return Globals.valDoubleJP; any other type yields -1.
    /// </summary>
    public static int GetWinningNumber()
    {

        if (drtype.Contains("F"))
        {
            return Globals.valDoubleJP;
        }
        else if (drtype.Contains("O"))
        {
            return Globals.valDoubleJP;
        }

        Debug.Log("Triple Result is -1");
        return -1;
    }

    /// <summary>
    /// "F" is tested first, so a type string holding both letters reads the timer value; "O" reads
    /// the spin value; any other type yields -1.
    /// </summary>
    public static int GetJackpotNumber()
    {


        if (drtype.Contains("F"))
        {
            return Globals.valDoubleJPTimer;
        }
        else if (drtype.Contains("O"))
        {
            return Globals.valDoubleJPSpin;
        }

        Debug.Log(" Result is -1");
        return -1;
    }

    /// <summary>
    /// Stores the number only for "F" or "O" draw types; other types leave Globals.valDoubleJP
    /// unchanged.
    /// </summary>
    public static void SetWinningNumber(int Winno)
    {

        if (drtype.Contains("F"))
        {
            Globals.valDoubleJP = Winno;
        }
        else if (drtype.Contains("O"))
        {
            Globals.valDoubleJP = Winno;
        }
    }




    /// <summary>
    /// Locks the UI, disables exit, mode and zoom buttons, closes the zoomed table and checks the
    /// boards for any stake. It submits through Client.clientObj.Submit_Data, disables clear, undo,
    /// Play, last-bet and history, and, when a stake was found, copies all three boards into the
    /// snapshot arrays while summing totallastbet. An all-zero submission keeps the previous
    /// snapshot.
    /// </summary>
    public void Play()
    {


        // Chained false: the UI is locked and the stake flag cleared before the scan below sets
        // it.
        UIInteractable = templastbet = false;


        if (Exitbutton.GetComponent<Button>().interactable)
            Exitbutton.GetComponent<Button>().interactable = false;


        GameObject.Find("+").GetComponent<Button>().interactable = false;
        GameObject.Find("-").GetComponent<Button>().interactable = false;
        GameObject.Find("ZoomOn").GetComponent<Button>().interactable = false;
        GameObject.Find("ZoomOff").GetComponent<Button>().interactable = false;

        if (NumberTableZoom.ObjnumberTableZoom.Zoom)
        {
            NumberTableZoom.ObjnumberTableZoom.ZoomFalse();
        }

        for (int i = 0; i < FsingleNumber.Length; i++)
        {
            if (FsingleNumber[i] != 0)
            {
                templastbet = true;
                break; 
            }
        }

        for (int i = 0; i < SsingleNumber.Length; i++)
        {
            if (SsingleNumber[i] != 0)
            {
                templastbet = true;
                break;
            }
        }

        for (int i = 0; i < DoubleNumber.Length; i++)
        {
            if (DoubleNumber[i] != 0)
            {
                templastbet = true;
                break;
            }
        }



        // The stake arrays are not changed by this step here, so the snapshot below copies the
        // same values that were submitted.
        Client.clientObj.Submit_Data(this.gameObject);
        Button tempClearButton = this.undobutton.GetComponent<Button>();
       
        clearButton.GetComponent<Button>().interactable = tempClearButton.interactable = false;
        Button b = objPlay.GetComponent<Button>();
        lastBetButton.GetComponent<Button>().interactable = b.interactable = false;
        hisotryButton.GetComponent<Button>().interactable = false;

        lastBetButton.gameObject.SetActive(true);
        doubleUpButton.gameObject.SetActive(false);

        // Snapshot only when a stake exists, so an empty round keeps the earlier last bet
        // available.
        if (templastbet)
        {
            totallastbet = 0;
            isLastBetPresent = templastbet;
            for (int i = 0; i < FsingleNumber.Length; i++)
            {
                lFsingleNumber[i] = FsingleNumber[i];
                totallastbet = totallastbet + FsingleNumber[i];
            }

            for (int i = 0; i < SsingleNumber.Length; i++)
            {
                lSsingleNumber[i] = SsingleNumber[i];
                totallastbet = totallastbet + SsingleNumber[i];
            }
            for (int i = 0; i < DoubleNumber.Length; i++)
            {
                lDoubleNumber[i] = DoubleNumber[i];
                totallastbet = totallastbet + DoubleNumber[i];
            }
        }
       

    }

    /// <summary>
    /// Writes the total win, then, when Globals.valDoubleJP is 0 or more, marks the winning cells.
    /// Example: 1347 % 100 = 47, so tens cell 4, units cell 7 and double cell 47 hide their normal
    /// image and show a win marker labelled "4", "7" and "47". A positive win opens the popup and
    /// plays both sounds. OffWinImg is scheduled five seconds later.
    /// </summary>
    public void ShoWin()
    {
        totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        if (Globals.valDoubleJP >= 0)
        {
            // Only "F" and "O" draw types replace this -1 placeholder.
            winno = -1;
            if (drtype.Contains("F"))
            {
                winno = Globals.valDoubleJP;
            }
            else if (drtype.Contains("O"))
            {
                winno = Globals.valDoubleJP;
            }


            winno = winno % 100;
            Debug.Log(winno + "AAAAAAAAAAARRRRRRRRRRRRRRGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGGG");
            int Fsingle = winno / 10;
            int Ssingle = winno % 10;
            DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[Fsingle].ButtonImageTransform.gameObject.SetActive(false);
            DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[Fsingle].m_win.gameObject.SetActive(true);
            DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[Fsingle].m_win.transform.GetChild(1).GetComponent<Text>().text = Fsingle.ToString();
            DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[Ssingle].ButtonImageTransform.gameObject.SetActive(false);
            DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[Ssingle].m_win.gameObject.SetActive(true);
            DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[Ssingle].m_win.transform.GetChild(1).GetComponent<Text>().text = Ssingle.ToString();
            m_DoubleJPBetbuttonScript[winno].ButtonImageTransform.gameObject.SetActive(false);
            m_DoubleJPBetbuttonScript[winno].m_win.gameObject.SetActive(true);
            m_DoubleJPBetbuttonScript[winno].m_win.transform.GetChild(1).GetComponent<Text>().text = (winno).ToString("00");
            WheelWinimg.SetActive(true);
            if (Globals.TotalWin > 0)
            {
                WinPopup.SetActive(true);
                DoubleChanceSound.objDoubleChanceSound.YouWinSound();
                DoubleChanceSound.objDoubleChanceSound.wininngSound();
            }
            // The wheel image digits come from OuterNumber and InnerNumber, set by the last
            // SeparateNumbers call in ShowDoubleResult, not from winno.
            WheelWinimg.transform.GetChild(1).GetComponent<Text>().text = OuterNumber.ToString();
            WheelWinimg.transform.GetChild(2).GetComponent<Text>().text = InnerNumber.ToString();

            // Invoke looks the method up by name, so renaming OffWinImg stops this call without a
            // compile error.
            Invoke("OffWinImg",5);
        }
    }

    /// <summary>
    /// Requests the last draw, restarts the countdown for draw types starting with 'F', restarts
    /// the broadcast receiver, hides every win marker, unlocks and clears the boards ready for the
    /// next round.
    /// </summary>
    public void OffWinImg()
    {
        Globals.GetLastDraw();                                                                                               
        // Started by name so that StopCoroutine("Countdown") inside Countdown can stop it; Unity
        // only stops coroutines by name when they were started by name.
        if (drtype[0] == 'F')
            StartCoroutine("Countdown");
        Globals.RestartBroadcastReseiver(false);

        for (int i = 0; i < DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript.Length; i++)
        {
            if (DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[i].m_win != null)
                DoubleJPFsingleBetbuttonScript.m_DoubleJPFsingleBetbuttonScript[i].m_win.gameObject.SetActive(false);
        }
        for (int i = 0; i < DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript.Length; i++)
        {
            if (DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[i].m_win != null)
                DoubleJPSsingleBetbuttonScript.m_DoubleJPSsingleBetbuttonScript[i].m_win.gameObject.SetActive(false);
        }
        for (int i = 0; i < m_DoubleJPBetbuttonScript.Length; i++)
        {
            if (m_DoubleJPBetbuttonScript[i].m_win != null)
                m_DoubleJPBetbuttonScript[i].m_win.gameObject.SetActive(false);
        }
        // Must come before ClearBets, which returns at once while Globals.boolInteractable is
        // false.
        Globals.boolInteractable = true;
        ClearBets();
    }


    /// <summary>
    /// The setter stores the shared flag and, on non-mobile builds, shows the screen blocker
    /// whenever interaction is off; on mobile only the flag changes.
    /// </summary>
    public bool UIInteractable

    {
        get
        {
            return boolDoubleUIInteractable;
        }
        set
        {
            boolDoubleUIInteractable = value;

            if (!Globals.isMobile)
            {
                m_screenBlock.gameObject.SetActive(!boolDoubleUIInteractable);

            }
        }
    }

    /// <summary>
    /// Runs once per frame until counter reaches 0. counter is the total seconds left, so 0 h 1 m
    /// 12 s gives 72, and the label shows that number, replacing the text written just before.
    /// Between 1 and 5 seconds, and only while boolclipUnder5 is true, it closes zoom and history,
    /// locks every control, submits through Play when Globals.TotalBet is above zero and starts the
    /// final sound. At 0 it rearms the 5-second block and ends; OffWinImg starts it again.
    /// </summary>
    public IEnumerator Countdown()
    {

        while (true)
        {
            objCountdownTimer.transform.GetChild(0).GetComponent<Text>().text = Globals.GetRemainingTime();
            counter = (int)(Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds);
                objCountdownTimer.transform.GetChild(0).GetComponent<Text>().text = counter.ToString();
            

            // TimeSpan.Seconds is the 0–59 seconds component, not the total, so this test and the
            // one below look at the seconds part of the remaining time.
            if (Globals.timeRemaining.Minutes >= 0 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
            {
               
                UIInteractable = true;
               
                hisotryButton.GetComponent<Button>().interactable = true;
            }
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
            {
                StartCoroutine("PlayClipUnder15");
            }

            // Uses the total counter, and boolclipUnder5 is set false inside the block, so the
            // lock-and-submit steps run once per round.
            if (counter <= 5 && counter > 0 && boolclipUnder5)
            {
               

                if (NumberTableZoom.ObjnumberTableZoom.Zoom)
                {
                    NumberTableZoom.ObjnumberTableZoom.ZoomFalse();
                }
                Globals.boolInteractable = false;
                UIInteractable = false;
                GameObject.Find("+").GetComponent<Button>().interactable = false;
                GameObject.Find("-").GetComponent<Button>().interactable = false;
                GameObject.Find("ZoomOn").GetComponent<Button>().interactable = false;
                GameObject.Find("ZoomOff").GetComponent<Button>().interactable = false;
                Button tempExitButton = Exitbutton.GetComponent<Button>();
                hisotryButton.GetComponent<Button>().interactable = lastBetButton.GetComponent<Button>().interactable = tempExitButton.interactable = false;

                // The history canvas is disabled here before HistoryClose, which only restores
                // this canvas and the wheel.
                if (historyCanvas.GetComponent<Canvas>().enabled == true)
                {
                    historyCanvas.GetComponent<Canvas>().enabled = false;
                    HistoryClose();
                }
                PlayNoMoreBets();
                if (Globals.TotalBet > 0)
                {

  
                    Play();
                   
                }

                boolclipUnder15 = true;
                boolclipUnder5 = false;
              
                StartCoroutine("PlayClipUnder5");
            }
            // Reaching 0 rearms the 5-second block for the next round before the coroutine ends.
            if (counter == 0)
            {
                boolclipUnder5 = true;
                StopCoroutine("Countdown");
                yield break;

            }


            // Red at 5 seconds or less in the final minute, yellow at 15 or less, green otherwise.
            objCountdownTimer.transform.GetChild(0).GetComponent<Text>().color = (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0) ? Color.red : (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0) ? Color.yellow : Color.green;



            // Waiting for the end of frame makes the loop run once per rendered frame.
            yield return new WaitForEndOfFrame();
        }

    }

    /// <summary>
    /// Gate flags for Countdown: boolclipUnder5 stays false from the 5-second block until counter
    /// reaches 0.
    /// </summary>
    bool boolclipUnder15 = true;
    bool boolclipUnder5 = true;
    /// <summary>
    /// Counts ten one-second steps in countUner15, then sets it back to 0.
    /// </summary>
    IEnumerator PlayClipUnder15()
    {
        while (countUner15 < 10)
        {
            countUner15++;
            yield return new WaitForSeconds(1);
        }
        countUner15 = 0;
    }

    /// <summary>
    /// Plays the no-more-bets sound once, then the timer sound five times one second apart, then
    /// sets countUner5 back to 0.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {

        Debug.Log("AAAAAAAAAAADDDDDCCCCCVVVVVV");
        DoubleChanceSound.objDoubleChanceSound.NoMoreBetSound();
        while (countUner5 < 5)
        {

            DoubleChanceSound.objDoubleChanceSound.Timer();
           Debug.Log("AAAAAAAAAAADDDDDCCCCCVVVVVV++++++++++++++++=");
          countUner5++;
           yield return new WaitForSeconds(1);
        
          
        }
        countUner5 = 0;
    }

    public void PlayNoMoreBets()
    {

    }

    /// <summary>
    /// Clears all shared state, then loads the scene named by
    /// Globals.m_gameName[Globals.m_gameIndex]; Unity completes a LoadScene on the next frame, so
    /// the receiver restart below still runs in this one.
    /// </summary>
    public void ExitToMenu()
    {
        ClearAllGlobals();

        String message = String.Empty;

        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);




    }

    /// <summary>
    /// Clears the boards, then resets shared static state: wheel digits become three zeros, the
    /// draw and history lists are emptied and the current game becomes -1. TotalBet is set through
    /// its setter, so the clear, undo and Play buttons are refreshed as well.
    /// </summary>
    public void ClearAllGlobals()
    {
        ClearBets();
        DoubleJPWheelRotationScript.winners = new int[3];
        TotalBet = 0;
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.valDoubleJP = Globals.valdoubleTimer = 0;
        // Chained: Globals.TotalWin is set to 0 and that value is then assigned to TotalBet.
        TotalBet = Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.doublebetCount = 0;
        boolShowDoubleResultList = false;
        UIInteractable = true;
    }

    /// <summary>
    /// Requires interaction, a snapshot total no greater than Globals.UserMoney and a stored
    /// snapshot. It clears the boards (which also empties the undo stack), copies each nonzero
    /// snapshot cell back, adds it to TotalBet and counts it in doublebetCount. All restored cells
    /// go into one undo record with positive amounts, so a single undo removes the whole restore.
    /// </summary>
    public void OnClickLastBet()
    {




        if (!Globals.boolInteractable)
        {
            return;
        }


        if (totallastbet > Globals.UserMoney)
        {
            MessageBox.Show("Low Points");
            return;
        }


        List<int> prevButtonIndices = new List<int>();
        List<int> prevBets = new List<int>();
        List<string> tag = new List<string>();
        bool flag = false;

        if (!isLastBetPresent)
        {
            Globals.Server_Error = "No last bet is available.";
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        // Clearing first makes restored stakes replace what was on the board instead of adding to
        // it.
        ClearBets();
        this.undobutton.GetComponent<Button>().interactable = true;
        doubleUpButton.gameObject.SetActive(true);
        lastBetButton.gameObject.SetActive(false);
        for (int i = 0; i < lFsingleNumber.Length; i++)
        {
            if (lFsingleNumber[i] != 0)
            {
                FsingleNumber[i] = lFsingleNumber[i];
                TotalBet += lFsingleNumber[i];
                Globals.doublebetCount++;
                FsingleBetbutton[i].GetComponent<DoubleJPFsingleBetbuttonScript>().GUIUpdate();

                //Undo
                prevButtonIndices.Add(i);
                prevBets.Add(lFsingleNumber[i]);
                tag.Add("FsingleIn");
                flag = true;
            }
        }
        for (int j = 0; j < lSsingleNumber.Length; j++)
        {
            if (lSsingleNumber[j] != 0)
            {
                SsingleNumber[j] = lSsingleNumber[j];
                TotalBet += lSsingleNumber[j];
                Globals.doublebetCount++;
                SsingleBetbutton[j].GetComponent<DoubleJPSsingleBetbuttonScript>().GUIUpdate();

                //Undo
                prevButtonIndices.Add(j);
                prevBets.Add(lSsingleNumber[j]);
                tag.Add("SsingleIn");
                flag = true;
            }
        }
        for (int k = 0; k < lDoubleNumber.Length; k++)
        {
            if (lDoubleNumber[k] != 0)
            {
                DoubleNumber[k] = lDoubleNumber[k];
                TotalBet += lDoubleNumber[k];
                Globals.doublebetCount++;
                m_DoubleJPBetbuttonScript[k].GetComponent<DoubleJPBetbuttonScript>().GUIUpdate();
                //undo
                prevButtonIndices.Add(k);
                prevBets.Add(lDoubleNumber[k]);
                tag.Add("DoubleIn");
                flag = true;
            }
        }


        // flag is set when at least one cell was restored; only then is double-up shown and the
        // undo record pushed.
        if (flag)
        {
            flag = false;
            doubleUpButton.gameObject.SetActive(true);
            doubleUpButton.GetComponent<Button>().interactable = true;
            lastBetButton.gameObject.SetActive(false);
            lastBetButton.GetComponent<Button>().interactable = false;
            AddToDoubleUndo(tag.ToArray(), prevButtonIndices.ToArray(), prevBets.ToArray());
        }
    }

    /// <summary>
    /// Doubles every cell that holds a stake both now and in the snapshot. The balance must cover
    /// twice the total (a total of 30 needs at least 60), and each board's largest stake times two
    /// must stay within that board's maximum: with a tens maximum of 100, a stake of 60 gives 120
    /// and is refused. Each doubling records the amount added, so 25 to 50 records 25 and undo
    /// returns it to 25.
    /// </summary>
    public  void DoubleBet()
    {
        if (!Globals.boolInteractable)
            return;
        if (drtype[0] == 'F' && (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes < 0))
        {


            MessageBox.Show("No More Bets Please");
            return;
        }

        List<int> prevButtonIndices = new List<int>();
        List<int> prevBets = new List<int>();
        List<string> tag = new List<string>();
        bool flag = false;
        if (UIInteractable)
        {
            int[] maxNumber = new int[3];
            int maximumnumber = 0;
            maxNumber[0] = FsingleNumber.Max();
            maxNumber[1] = SsingleNumber.Max();
            maxNumber[2] = DoubleNumber.Max();
            maximumnumber = maxNumber.Max();

        

            if (Globals.UserMoney >= TotalBet * 2)
            {

                if ((maxNumber[0] * 2 <= Globals.m_doubleFSingleMaxLimit) && (maxNumber[1] * 2 <= Globals.m_doubleSSingleMaxLimit) && (maxNumber[2] * 2 <= Globals.m_doubleDoubleMaxLimit))
                {

                    for (int i = 0; i < FsingleNumber.Length; i++)
                    {
                        if (FsingleNumber[i] != 0 && lFsingleNumber[i] != 0)
                        {
                            // TotalBet grows by the current stake, which is exactly the amount the
                            // next lines add to the cell.
                            TotalBet = TotalBet + FsingleNumber[i];
                            //undo
                            prevButtonIndices.Add(i);
                            prevBets.Add(FsingleNumber[i]);
                            tag.Add("FsingleIn");
                            flag = true;
                            FsingleNumber[i] = FsingleNumber[i] + FsingleNumber[i];
                            FsingleBetbutton[i].GetComponent<DoubleJPFsingleBetbuttonScript>().GUIUpdate();
                        }
                        
                    }




                    for (int i = 0; i < SsingleNumber.Length; i++)
                    {
                        if (SsingleNumber[i] != 0 && lSsingleNumber[i] != 0)
                        {
                            TotalBet = TotalBet + SsingleNumber[i];
                            //undo
                            prevButtonIndices.Add(i);
                            prevBets.Add(SsingleNumber[i]);
                            tag.Add("SsingleIn");
                            flag = true;
                            SsingleNumber[i] = SsingleNumber[i] + SsingleNumber[i];
                            SsingleBetbutton[i].GetComponent<DoubleJPSsingleBetbuttonScript>().GUIUpdate();
                        }
                    }



                    for (int i = 0; i < DoubleNumber.Length; i++)
                    {
                        if (DoubleNumber[i] != 0 && lDoubleNumber[i] != 0)
                        {
                            TotalBet = TotalBet + DoubleNumber[i];
                            //undo
                            prevButtonIndices.Add(i);
                            prevBets.Add(DoubleNumber[i]);
                            tag.Add("DoubleIn");
                            flag = true;
                            DoubleNumber[i] = DoubleNumber[i] + DoubleNumber[i];
                            m_DoubleJPBetbuttonScript[i].GetComponent<DoubleJPBetbuttonScript>().GUIUpdate();
                        }
                    }

                    if (flag)
                    {
                        flag = false;
                        AddToDoubleUndo(tag.ToArray(), prevButtonIndices.ToArray(), prevBets.ToArray());

                    }
                }
                else
                {
                    // Names the board whose largest stake is the biggest overall; Array.IndexOf
                    // returns the first match, so a tie is reported as the upper-single board.
                    switch (Array.IndexOf(maxNumber, maximumnumber))
                    {
                        case 0:
                            Globals.Server_Error = "You Reached UpperLimt On UpperSingleBet";
                            MessageBox.Show("You Reached UpperLimt On UpperSingleBet");
                            break;
                        case 1:
                            Globals.Server_Error = "You Reached UpperLimt On LowerSingleBet";
                            MessageBox.Show("You Reached UpperLimt On LowerSingleBet");
                            break;
                        case 2:
                            Globals.Server_Error = "You Reached UpperLimt On DoubleBet";
                            MessageBox.Show("You Reached UpperLimt On DoubleBet");
                            break;
                    }

                    MessageBox.Show(Globals.Server_Error);
                }



            }
            else
            {
                Globals.Server_Error = "Low Balance";
                // Server_Error first gets "Low Balance" and is then replaced by "Low Points"
                // inside the call, which is the text shown.
                MessageBox.Show(Globals.Server_Error = "Low Points");

            }

        }




    }

    /// <summary>
    /// Only while the UI is interactable: hides the wheel and this canvas, shows the history canvas
    /// and panel, and asks DoubleHistoryClick to open the history.
    /// </summary>
    public void hisotry()
    {
        if (UIInteractable)
        {

            JackPotWheel.SetActive(false);

            GetComponent<Canvas>().enabled = false;
            historyCanvas.GetComponent<Canvas>().enabled = true;
            HistoryPanel.SetActive(true);



            DoubleHistoryClick.m_DoubleHistoryClick.OpenHistory();
        }
    }

    /// <summary>
    /// Creates one row for each index from startHistoryindex up to but not including
    /// endHistoryindex, each inserted at sibling index 0 so later entries appear above earlier
    /// ones. Entries of the same draw time share one opening and one closing balance. Example with
    /// times "10:15", "10:15", "10:30": row 0 shows opening only, row 1 closing only, row 2 both.
    /// </summary>
    public void LoadHistory(GameObject tempHistory,int startHistoryindex,int endHistoryindex)
    {
       
        
      

        double tempcurrentbalTotal = 0;
                                
        double tempbalTotal = 0;
        
        string value = string.Empty;
       
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            value = string.Empty;
            GameObject historyLi;
            if(Globals.isrolling==0)
            {
              historyLi= GameObject.Instantiate(Prefab) as GameObject;
                historyLi.transform.SetParent(Parent.transform, false);
            }
            else
            {
              historyLi=  GameObject.Instantiate(Prefab) as GameObject;
                historyLi.transform.SetParent(Parent.transform, false);
            }

          
            

            historyLi.transform.SetSiblingIndex(0);
           historyLi.SetActive(true);

            
           

            // The first entry always shows its opening balance; later entries show it only when
            // their draw time differs from the previous entry's.
            if (i == 0)
            {
                historyLi.transform.GetChild(3).GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }

       
            else if (i <= Globals.listHistory.Count - 1)
            {

                value = Globals.listHistory[i].play_draw;
                value = value.Replace(":", string.Empty);

                // Colons are removed before Convert.ToInt32, so "10:15" becomes 1015; any other
                // non-digit character makes it throw a FormatException.
                timeNow = Convert.ToInt32(value);
                value = Globals.listHistory[i - 1].play_draw;
                value = value.Replace(":", string.Empty);
                timeBefore = Convert.ToInt32(value);
                if (timeNow == timeBefore)
                {
                    historyLi.transform.GetChild(3).GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                 historyLi.transform.GetChild(3).GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
           
            }
            else
            {
                historyLi.transform.GetChild(3).GetComponentInChildren<Text>().text = string.Empty;
            }
         
            // The last entry always shows its closing balance; earlier ones show it only when the
            // next entry's draw time differs.
            if (i == Globals.listHistory.Count - 1)
            {
                historyLi.transform.GetChild(7).GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else if (i >= 0)
            {
                value = Globals.listHistory[i].play_draw;
                value = value.Replace(":", string.Empty);
                timeNow = Convert.ToInt32(value);
                value = Globals.listHistory[i + 1].play_draw;
                value = value.Replace(":", string.Empty);
                timeAfter = Convert.ToInt32(value);
                if (timeNow == timeAfter)

                {
                    historyLi.transform.GetChild(7).GetComponentInChildren<Text>().text = string.Empty;


                }
                else
                {
                   
                { historyLi.transform.GetChild(7).GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal; }
                }



            }
            else
            {
                historyLi.transform.GetChild(7).GetComponentInChildren<Text>().text = string.Empty;
            }

            historyLi.transform.GetChild(0).GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
            historyLi.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
            historyLi.transform.GetChild(2).GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
            historyLi.transform.GetChild(4).GetComponentInChildren<Text>().text = Globals.listHistory[i].total_bet;


            // Running sum of bets over the rows built; tempbalTotal below sums wins of trantype
            // 128 entries and keeps its previous value when a win fails to parse.
            tempcurrentbalTotal = tempcurrentbalTotal + Convert.ToInt32(Globals.listHistory[i].total_bet);

            historyLi.transform.GetChild(5).GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            historyLi.transform.GetChild(6).GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;

            // A positive credit/debit value is shown in red.
            if (Convert.ToInt32(Globals.listHistory[i].bal_cr_dr) > 0)
                historyLi.transform.GetChild(6).GetComponentInChildren<Text>().color =Color.red;

            if (Globals.listHistory[i].trantype == 128)
            {
                try
                {
                    tempbalTotal = tempbalTotal + Convert.ToInt32(Globals.listHistory[i].total_win);
                }


                catch (Exception exceptionmesg) { tempbalTotal = tempbalTotal; }
            }
            

            
            // Children 4 and 5 carry the transaction id for their detail scripts, so bet and win
            // cells can open the details of that transaction.
            historyLi.transform.GetChild(4).GetComponent<DoubleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            historyLi.transform.GetChild(5).GetComponent<DoubleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            historyLi.transform.GetChild(8).GetComponentInChildren<Text>().text = Globals.listHistory[i].result;

        }
        
        // Totals come from Globals.grandbet and Globals.grandwin, which Start sets to 0; any
        // exception here, such as an unset Text, is swallowed.
        try
        {
            TotalBetCount.text = "Total Bet : " + Globals.grandbet.ToString();
            TotalWinCount.text = "Total Win : " + Globals.grandwin.ToString();
        }
        catch (Exception){ }
    }


    /// <summary>
    /// Shows this canvas and the wheel again; the history canvas itself is not disabled here.
    /// </summary>
    public void HistoryClose()
    {

        GetComponent<Canvas>().enabled = true;
        JackPotWheel.SetActive(true);


    }
    

    /// <summary>
    /// Parent receives the history rows and Prefab is the row template; children 0 to 8 of a row
    /// hold the fields LoadHistory writes, and children 4 and 5 also carry
    /// DoubleHistoryDetailScript.
    /// </summary>
    [Header("-----------------History Veriables------------")]
    public GameObject Parent;
    public GameObject Prefab;
    public Text TotalBetCount;
    public Text TotalWinCount;



    /// <summary>
    /// Panel activated by hisotry() when the history canvas opens.
    /// </summary>
    public GameObject HistoryPanel;
}
