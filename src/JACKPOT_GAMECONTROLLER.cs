/*
 * Drives one betting game screen. Init decodes the game type from the current game's dr_type,
 * loads bet limits and bet status, wires the buttons and shared Globals text references, and
 * starts a clock refresh. Timer games (type containing "F") tick once per second, then lock the
 * board and auto-submit at five seconds. Spin games (type containing "O") enable Play only while a
 * bet exists. Bet actions are pushed onto Globals.ButtonStack, which Undo and LastBet replay, and
 * subclasses fill in the empty virtual hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class JACKPOT_GAMECONTROLLER : MonoBehaviour
{
    /// <summary>
    /// Set in Init, not Awake. The static TotalBet setter dereferences it, so TotalBet must not be
    /// assigned before Init runs.
    /// </summary>
    public static JACKPOT_GAMECONTROLLER instance = null;

    [SerializeField]
    [Space]
    [Header("     Texts    ")]
    private Text TMP_TotalBet; //total bet amount
    [SerializeField]
    private Text  TMP_Balence;  //user balence
    [SerializeField]
    private Text WinText;       //win amount
    [SerializeField]
    protected Text TranIdText;  // USER trasnction id;
    [SerializeField]
    private Text PlayerIDText;  //user id
    [SerializeField]
    private Text DrawdateText; //Draw date
    [SerializeField]
    private Text DrawTimeText; // Present Time
    /// <summary>
    /// Not serialized. Init takes it from TimerObject's first child for timer games only, and Timer
    /// writes to it.
    /// </summary>
    private Text TimerText; // Betting Timer

    [SerializeField]
    [Space]
    [Space]
    [Header("     Buttons    ")]
    protected Button CleanBtn; ///clean button
    [SerializeField]
    protected Button UndoBtn; // undo button
    [SerializeField]
    protected Button PlayBtn; // play button
    [SerializeField]
    protected Button LastbetBtn; //lastbet button
    [SerializeField]
    protected Button DoubleUpBtn; // double up button
    [SerializeField]
    protected Button OddBtn;    //odd button
    [SerializeField]
    protected Button EvenBtn; //even button
    [SerializeField]
    protected Button ExitBtn; // exit button
    [SerializeField]
    protected Button HistoryBtn; // History Button

    [SerializeField]
    [Space]
    [Space]
    [Header("     GameObjects    ")]
    private GameObject TimerObject;
    [SerializeField]
    private GameObject MaskImage;
    [SerializeField]
    private GameObject HistoryCanvas;

    /// <summary>
    /// LevelSelect fills this from the game's dr_type bytes. Init, TimerStart and the TotalBet
    /// setter branch on which letters it contains.
    /// </summary>
    internal string DrType = string.Empty;

    protected bool IslastbetUsed;

    protected bool IsDoublebetUsed;
    /// <summary>
    /// Holds one SetLimit per non-blank lower-limit entry, keyed by that entry's original position.
    /// </summary>
    internal List<SetLimit> limitList = new List<SetLimit>();
    private int TimerCount;
    /// <summary>
    /// One-shot flags that TimerStart rearms, so the 15- and 5-second steps each fire once per
    /// countdown.
    /// </summary>
    private bool under15;
    private bool under5;
    internal int WinNumber;
    internal int JackpotNumber;
    private int counter = 1000;

    public void Init()
    {
        instance = this;
        // Must come first, because the DrType checks below and the TotalBet setter depend on the
        // type that LevelSelect decodes.
        LevelSelect();

        //bet amount text
        Globals.totalBettext = TMP_TotalBet;
        //Credit Text
        Globals.balanceText = TMP_Balence;
        //user IDText
        PlayerIDText.text = Globals.machine.ToString();
        // Trans Id Text
        TranIdText.text = string.Empty;

        Globals.UserMoney = Globals.UserMoney;
        Globals.ecount = 0;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        //Button stack
        Globals.ButtonStack = new Stack<ButtonDataStruct>();
        // Add Listeners to all buttons;
        CleanBtn.onClick.AddListener(Clear);
        UndoBtn.onClick.AddListener(Undo);
        PlayBtn.onClick.AddListener(Play);
        LastbetBtn.onClick.AddListener(LastBet);
        DoubleUpBtn.onClick.AddListener(DoubleUp);
        OddBtn.onClick.AddListener(Odd);
        EvenBtn.onClick.AddListener(Even);
        ExitBtn.onClick.AddListener(ExitGame);
        HistoryBtn.onClick.AddListener(OpenHistory);
        HistoryCanvas.SetActive(false);
        // Both start disabled. Play or Clear re-enables LastBet once a previous bet exists.
        DoubleUpBtn.interactable = LastbetBtn.interactable = false;
        MaskImageOnOff(false);
        // Runs for any type other than exactly "ST". For "ST" neither the timer nor the Play
        // button is set up here.
        if (DrType != "ST")
        {
            print("SAS"); Globals.GetLastDrawForTime();
            Globals.GetLastDraw();
            // "F" is tested before "O", so a type containing both letters is treated as a timer
            // game.
            if (DrType.Contains("F"))  // TIMER GAME
            {
                if (Globals.UserType == 0)
                {
                    // UserType 0 has no manual Play button. Bets still go out through Timer's call
                    // to Play at five seconds.
                    PlayBtn.gameObject.SetActive(false);
                }
                TimerObject.SetActive(true);
                TimerText = TimerObject.transform.GetChild(0).GetComponent<Text>();
                Globals.ACTION_SHOW_RESULT(true);
                TimerStart();

            }
            else if (DrType.Contains("O"))// SPIN GAME
            {
                TimerObject.SetActive(false);
                PlayBtn.gameObject.SetActive(true);
            }
        }
        // Goes through the TotalBet setter, which for spin games also disables Play while the
        // total is 0.
        TotalBet = 0; WinTextAssign(0);
        DrawdateText.text = Globals.GetServerTime().ToString("dd-MM-yyyy");

        // Refreshes the clock every 0.2 seconds; ClearAllGlobals cancels it on exit.
        InvokeRepeating("ManualUpdate", 0, 0.2f);

    }

    private void OpenHistory()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // With an empty history, only a message is shown and the canvas stays hidden.
        if (Globals.listHistory.Count <= 0)
        {
            MessageBox.Show("No History");
            return;
        }
        print(Globals.listHistory.Count);
        HistoryCanvas.SetActive(true);
    }
    private void CloseHistory()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        HistoryCanvas.SetActive(false);
    }
    private void LevelSelect()
    {
        limitList.Clear();
        DrType = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        print("FISRT " + DrType);
        // With a single level, or none chosen yet, the level is 1, since limit arrays are indexed
        // by level minus one.
        if (Globals.NumberOfLevels == 1 || Globals.currentGameLevel < 1)
        {
            Globals.currentGameLevel = 1;
        }

        // If the level request fails, the method returns before limits and bet status are read, so
        // boolCanPlaceBets keeps its previous value.
        bool req = Client.clientObj.Set_Player_Level_Request();
        if (!req)
        {
            //Missed Packet
            return;
        }
        // Only UserType 0 gets limits. Blank ld0 entries are skipped, but the index string keeps
        // the original position. For example, ld0 {"1", "", "5"} with ld1 {"100", "", "500"} gives
        // limit "0" as 1 to 100 and limit "2" as 5 to 500. Used entries must be numeric or
        // Int32.Parse throws, and ld1 must be at least as long as ld0.
        if (Globals.UserType == 0)
        {
            for (int i = 0; i < Globals.limit[Globals.currentGameLevel - 1].ld0.Length; i++)
            {
                if (!string.IsNullOrEmpty(Globals.limit[Globals.currentGameLevel - 1].ld0[i].ToString().Trim()))
                {
                    limitset(i.ToString(), System.Int32.Parse(Globals.limit[Globals.currentGameLevel - 1].ld0[i]), System.Int32.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[i]));
                    print(Globals.limit[Globals.currentGameLevel - 1].ld0[i] + "   " + Globals.limit[Globals.currentGameLevel - 1].ld1[i]);
                }
            }
        }
        DrType = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);



        bool betstatus = KRDB.objKrdb.Get_Bet_Status();
        print("FISRTsadsdsdsd " + DrType);
        if (betstatus)
        {
            Globals.boolCanPlaceBets = true;

        }
        else
        {
            // The closed-table message appears only for types containing "T" or "O"; other types
            // close silently.
            Globals.boolCanPlaceBets = false;
            if (DrType.Contains("T") || DrType.Contains("O"))
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
            }
        }

    }

    /// <summary>
    /// These subscriptions mirror the removals in OnDisable, so a disabled screen gets no result,
    /// animation, timer or history events.
    /// </summary>
    internal void OnEnable()
    {
        print("Enable");
        Globals.ACTION_SHOW_RESULT += DisplayResult;
        Globals.ACTION_START_ANIMATION += StartAnimtion;
        Globals.ACTION_START_TIMER += TimerStart;
        Globals.ACTION_CLOSE_HISTORY += CloseHistory;
    }
    internal void OnDisable()
    {
        print("desable");
        Globals.ACTION_SHOW_RESULT -= DisplayResult;
        Globals.ACTION_START_ANIMATION -= StartAnimtion;
        Globals.ACTION_START_TIMER -= TimerStart;
        Globals.ACTION_CLOSE_HISTORY -= CloseHistory;
    }
    /// <summary>
    /// Reopens a round. Clear runs last, so the board starts empty, with LastBet enabled if a
    /// previous bet is stored.
    /// </summary>
    internal void ReadyToBet()
    {

        Globals.ACTION_SHOW_RESULT(true);

        // Bets open again after Timer closed them, before the receiver takes the balance.
        Globals.boolInteractable = true;
        Globals.RestartBroadcastReseiver(false);
        Globals.GetLastDraw();
        TimerStart();
        MaskImageOnOff(false);
        Clear();
    }
    public virtual void AnimationObjectOnOff()
    {

    }

    private void Even()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // The lists are cleared first, so only what this ACTION_STORE_BET call adds gets pushed.
        // If nothing is added, no undo entry is created.
        Globals.OddEvenBetButtons.Clear();
        Globals.OddEvenBetAmounts.Clear();
        Globals.buttonClikedAction = Globals.BetButtonAction.Even;
        Globals.ACTION_STORE_BET();
        if (Globals.OddEvenBetButtons.Count == 0) { return; }
        Globals.ButtonDataPush(Globals.OddEvenBetButtons.ToArray(), Globals.OddEvenBetAmounts.ToArray());
        // Store in button data structure
    }

    private void Odd()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // Same flow as Even, with the Odd action.
        Globals.OddEvenBetButtons.Clear();
        Globals.OddEvenBetAmounts.Clear();

        Globals.buttonClikedAction = Globals.BetButtonAction.Odd;
        Globals.ACTION_STORE_BET();
        if (Globals.OddEvenBetButtons.Count == 0) { return; }
        Globals.ButtonDataPush(Globals.OddEvenBetButtons.ToArray(), Globals.OddEvenBetAmounts.ToArray());
        // Store in button data structure
    }

    private void DoubleUp()
    {
        Globals.ACTION_BUTTON_SOUNDON();

        Globals.buttonClikedAction = Globals.BetButtonAction.DoubleUp;
        // The double lists start as a copy of the last submitted bet before ACTION_STORE_BET runs
        // with the DoubleUp action. Afterwards LastBet is disabled and DoubleUp stays enabled, so
        // doubling can be repeated.
        Globals.doubleBetButtons.Clear();
        Globals.doubleBetAmount.Clear();
        Globals.doubleBetAmount.AddRange(Globals.lastBetAmount);
        Globals.doubleBetButtons.AddRange(Globals.lastBetbuttons);
        print(" GLOBA: {GLOBAL.lastBetbuttons.Count} ,  {GLOBAL.lastBetAmount.Count}");
        Globals.ACTION_STORE_BET();
        if (Globals.doubleBetButtons.Count == 0) { return; }
        Globals.ButtonDataPush(Globals.doubleBetButtons.ToArray(), Globals.doubleBetAmount.ToArray());
        LastbetBtn.interactable = false;
        DoubleUpBtn.interactable = true;
    }
    private void LastBet()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        print("Clear");
        // Clear empties the stack and totals first, so the last bet is replayed onto an empty
        // board as a single undoable entry.
        Clear();
        Globals.ButtonDataPush(Globals.lastBetbuttons.ToArray(),
                                    Globals.lastBetAmount.ToArray());
        Globals.buttonClikedAction = Globals.BetButtonAction.LastBet;
        print("retivedata");
        // RetriveData replays the pushed entry. Under the LastBet action the entry is not popped,
        // so Undo can still remove it.
        RetriveData();
        LastbetBtn.interactable = false;
        DoubleUpBtn.interactable = true;
    }
    private void Play()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // The mask stays on even when nothing is submitted because TotalBet is 0.
        MaskImageOnOff(true);

        //Submit data
        Globals.WriteDataDictionry.Clear();
        // Earlier rounds are wiped from these collections before ACTION_STORE_BET runs with the
        // LastBet action.
        Globals.ButtonStack.Clear();
        Globals.lastBetbuttons.Clear();
        Globals.lastBetAmount.Clear();
        Globals.doubleBetAmount.Clear();
        Globals.buttonClikedAction = Globals.BetButtonAction.LastBet;

        Globals.ACTION_STORE_BET();
        LastbetBtn.interactable = true;
        if (TotalBet > 0)
            Client.clientObj.Submit_Data(this.gameObject);
    }
    private void Undo()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        Globals.buttonClikedAction = Globals.BetButtonAction.Undo;
        RetriveData();
    }

    private void RetriveData()
    {
        // An empty stack shows a message and resets the board instead of replaying.
        if (Globals.ButtonStack.Count <= 0)
        {
            print("return");
            MessageBox.Show("Frist Insert Bet Then Undo It.");
            Clear();
            return;
        }
        // Peeks rather than pops, and pops only for Undo after replaying. BetAmount must be at
        // least as long as ButtonCommands. Example: with one entry left, Undo replays it and pops
        // it, the stack is empty, and Clear resets the totals.
        ButtonDataStruct PackageData = Globals.ButtonStack.Peek();
        for (int j = 0; j < PackageData.ButtonCommands.Length; j++)
        {
            IButtonData item = PackageData.ButtonCommands[j];
            int amount = PackageData.BetAmount[j];
            item.ButtonClickedActions(amount);
        }
        if (Globals.buttonClikedAction == Globals.BetButtonAction.Undo)
            Globals.ButtonStack.Pop();
        if (Globals.ButtonStack.Count <= 0)
        {
            print("EMPTY");
            Clear();
        }
    }

    private void ManualUpdate()
    {
        DrawTimeText.text = Globals.GetServerTime().ToString("HH:mm:ss");
    }

    internal void Clear()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // LastBet is re-enabled only when a previous bet exists. DoubleUp stays disabled until
        // LastBet or DoubleUp runs.
        if (Globals.lastBetbuttons.Count > 0) LastbetBtn.interactable = true;
        DoubleUpBtn.interactable = false;
        Globals.ACTION_CEARBET();
        Globals.TotalBet = Globals.TotalWin = 0;
        TotalBet = 0;
        WinTextAssign(0);
        Globals.ButtonStack.Clear();
    }

    public void SetChip(Toggle _t)
    {

        // Only the toggle being switched on sets the chip; the one switching off leaves the value
        // unchanged.
        if (_t.isOn)
        {
            Globals.CURRENT_CHIP_VALUE = _t.GetComponent<ChipAmount>().Amount;
        }
    }

    public void StartAnimtion(int[] winNumber, string JackpotNumber)
    {
        // A transaction id is shown only when something was bet this round.
        if (Globals.TotalBet > 0)
        {
            TranIdText.text = "TranID : " + Client.clientObj.trans_id.ToString();
        }
        else
        {
            TranIdText.text = "TranID : -";
        }
        print("Win Number " + winNumber + " Jackpot" + JackpotNumber + "  Win  " + Globals.TotalWin);
        PlayAnimtion(winNumber, JackpotNumber);

    }

    public static double Balance
    {
        get
        {
            return Globals.UserMoney;
        }
    }
    internal void TimerStart()
    {
        // Only timer games count down. Each call rearms both flags and starts a repeating
        // one-second tick.
        if (DrType.Contains("F"))
        {
            under15 = true;
            under5 = true;
            InvokeRepeating("Timer", 0f, 1f);
        }

    }
    internal void WinTextAssign(double v)
    {
        WinText.text = Globals.ConvertToDisplayMoney(v);
    }
    public static float TotalBet
    {
        get
        {
            return Globals.TotalBet;
        }
        set
        {
            Globals.TotalBet = value;
            // Only spin games tie Play to the total: a positive value enables it, and 0 or less
            // disables it.
            if (instance.DrType.Contains("O"))
            {
                if (value > 0)
                    instance.PlayBtn.interactable = true;
                else
                    instance.PlayBtn.interactable = false;

            }

        }
    }

    public virtual void TimerExstraFunction(float f)
    {

    }
    public void Timer()
    {
        TimerText.text = Globals.GetRemainingTime();
        // Remaining time in whole seconds. For example, 0:01:30 gives 0 * 3600 + 1 * 60 + 30 = 90,
        // which replaces the string shown just before.
        counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
        TimerText.text = counter.ToString();

        // *********************************    TIME BASED FUNCTION     *********************************
        TimerExstraFunction(counter);
        //*********************************************************************************************

        if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && under15)
        {

            under15 = false;
            print("15 Sec Remening");
        }

        if (counter <= 5 && counter > 0 && under5) // 5 Second Delay For Lock and Submit Bet Server
        {
            print("5 Sec Remening");
            // Once per countdown, this locks betting, blanks the transaction id, masks the board,
            // and submits only if TotalBet is positive. A tick that jumps from above 5 straight to
            // 0 skips this step.
            Globals.boolInteractable = false;
            TranIdText.text = "TranID : -";
            under5 = false;
            MaskImageOnOff(true);
            if (TotalBet > 0)
            {
                Play();
            }
        }
        // Stops ticking at 0:00.
        if (counter == 0)
        {
            print("0 Sec Remening");
            CancelInvoke("Timer");
        }
    }

    internal void MaskImageOnOff(bool b)
    {
        MaskImage.SetActive(b);
    }


    public virtual void PlayAnimtion(int[] result, string jackpot)
    {

    }

    public virtual void DisplayResult(bool b)
    {

    }

    /// <summary>
    /// Records the limit locally and broadcasts it through ACTION_SET_LIMIT.
    /// </summary>
    private void limitset(string _index, int _lowerlimit, int _upperlimit)
    {
        SetLimit a;
        a = new SetLimit();
        a.Index = _index;
        a.LowerLimit = _lowerlimit;
        a.UpperLimit = _upperlimit;
        limitList.Add(a);
        Globals.ACTION_SET_LIMIT(a);
    }

    private void ExitGame()
    {
        Globals.ACTION_BUTTON_SOUNDON();
        // Globals are reset before the subclass cleanup and the scene load. CurrentGameNumber
        // becomes -1, so a game must be selected again before anything indexes GameList with it.
        ClearAllGlobals();
        ClearFromGame();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
    }
    public virtual void ClearFromGame()
    {
        /* Empty virtual function should not be any attached function
         * This function override to other function if needed
         * Example
         * DIAMOND game override to its own game, for add line based betting object
         * Another example is any game override to it's own game for clear these function
         * 
         */
    }

    private void ClearAllGlobals()
    {
        Globals.ButtonStack.Clear();
        limitList.Clear();
        Globals.DeletToggle = false;
        Globals.WriteDataDictionry.Clear();
        Globals.ButtonStack.Clear();
        Globals.lastBetbuttons.Clear();
        Globals.lastBetAmount.Clear();
        Globals.doubleBetAmount.Clear();
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.valTripleSpin = Globals.valTripleTimer = 0;
        // Goes through the TotalBet setter, which still needs instance and DrType.
        TotalBet = Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.betCount = 0;
        // Stops the 0.2-second clock started in Init.
        CancelInvoke("ManualUpdate");
    }
}
