/*
 * Runs one Keno game screen: players pick bet numbers on 80 bet buttons or by lucky pick, add them
 * as tickets with a quantity to a cart, and submit the cart on Play, after which the 20 drawn
 * balls are animated and the board is reopened. Most state lives in static fields (bet list, cart
 * list, play count, button and ball arrays) that other scripts read and change, and mainScript
 * points at the live instance so static members can reach UI text. A round runs Start, then
 * selection, AddToCart, Play, StartAnimation, and finally StopAllAnimations once both the ball and
 * bowl scripts report their animations stopped. Draw-type text containing "F" uses timer results
 * and a countdown, while "O" uses spin results with Play and auto buttons. History and result
 * panels are built from Globals.listHistory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Kimaya.Math;
using UnityEngine.EventSystems;

public class KenoMainScript : MonoBehaviour

{
    #region vars
    /// <summary>
    /// For each pay-table column, one plus the number of zero entries above its first non-zero
    /// entry; filled in Start.
    /// </summary>
    public int[] schemeArr = new int[10];
    /// <summary>
    /// Numbers from the last lucky pick; this same list object becomes the Bet list.
    /// </summary>
    private List<int> luckyPicks;
    /// <summary>
    /// Draw type decoded in Start; "F" and "O" pick the timer or spin result source and the screen
    /// layout.
    /// </summary>
    public static string drtype = string.Empty;
    public static bool isKenoUIInteractable = true;
    /// <summary>
    /// True while Play may submit the cart; Play clears it and StopAllAnimations sets it again, so
    /// a cart is not submitted twice in one round.
    /// </summary>
    private static bool betEvent = false;
    /// <summary>
    /// One flag per bet button (80), replaced with a fresh array on every reset.
    /// </summary>
    private static bool[] currentBet = null;
    private static short betCount;
    private static short luckyNumber;
    private static int balance;
    /// <summary>
    /// Backing field for PlayCount; write through the property so Globals.TotalBet and the labels
    /// stay in step.
    /// </summary>
    private static int playCount;
    /// <summary>
    /// Ticket quantity parsed by SetQuantity and read by SetCart and GetQuantity.
    /// </summary>
    public static int quantity;
    /// <summary>
    /// Numbers selected for the ticket being built; Clear, resets and lucky pick replace the list
    /// rather than emptying it.
    /// </summary>
    private static List<int> bet;
    /// <summary>
    /// Set once OnClickLastBet has reloaded the saved cart; it stops a second reload and enables
    /// DoubleUp, and Play clears it.
    /// </summary>
    public static bool lastBet1;
    //audios
    public Animator boulAnimator;
    public AudioSource betButtonAudio;
    public AudioSource kenoFallingBall;
    public AudioSource noMoreBetsPlease;
    public AudioSource noMoreThan10Bets;
    public AudioSource otherButtonAudio;
    public AudioSource placeYourBetsPlease;
    public AudioSource pleaseEnterTheQuantity;
    public AudioSource pleaseSelectNumber;
    public AudioSource theQuantityShouldBeMoreThan0;
    public AudioSource yourCartIsEmpty;
    public AudioSource m_reachedcartcapacity;

    //buttons
    public Button addToCartButton;
    public Button cancelTranButton;
    public Button cartButton;
    public Button clearButton;
    public Button historyButton;
    public Button lPButton;
    public Button playButton;
    public Button printButton;
    public Button resultButton;
    public Button schemeButton;
    public Button autoButton;

    //gameobjects
    public Dropdown luckyNumberDropdown;
    public GameObject cartWindow;
    public GameObject datePicker;
   
    public GameObject messageBox;
    public GameObject schemeWindow;
    public InputField quantityInputield;
    //scripts
    public Sprite[] balls;
    public Text balanceText;
    public Text winText,gameIdText, playText, playAmountText;
    public Text[] currentBets;
    public Button exitButton;
    public GameObject objServerTime;
    public Button m_lastBet;
    /// <summary>
    /// Index of the ball now animating; set to 0 before each draw animation.
    /// </summary>
    public static short animatingBallNumber;
    /// <summary>
    /// Drawn numbers for this round; each is used as a sprite index minus one, so they run from 1
    /// to 80.
    /// </summary>
    public static int[] resulingBallNumbers;
    /// <summary>
    /// Pay table copied from Globals.KenoPay into a square int grid.
    /// </summary>
    public static int[,] scheme;
    public static string message;
    /// <summary>
    /// Filled in Start by scene name, so index i holds "BetButtonsButton" i+1.
    /// </summary>
    public static GameObject[] betButtons;
    /// <summary>
    /// Index i holds "ResultBallsResultingBall" i, so these names start at 0, unlike the bet
    /// buttons.
    /// </summary>
    public static GameObject[] resultingBalls;
    public static List<MyCart> cartList;
    public static List<RowScript> rows;
    public static EventSystem eventSystem;
    /// <summary>
    /// Live instance, set in OnEnable, used by static members such as PlayCount to reach text
    /// fields.
    /// </summary>
    public static KenoMainScript mainScript;
    public int[] tempScheam;

    #endregion
    #region properties
    public Text txtplayerid;
    /// <summary>
    /// Tickets currently in the cart; AddToCart refuses new ones once it reaches 10.
    /// </summary>
    public static int counterCart;
    #endregion
    float DrawTime;
    #region result generation
    public GameObject objResult, objResultElement;
    public GameObject objPlay;
    public GameObject objCountdownTimer;
    public Button m_doubleUp;
    /// <summary>
    /// Set when leaving to the menu, cleared again in Start.
    /// </summary>
    public static bool Exit;
    public InputField autoInputField;
    /// <summary>
    /// Active while the draw animates so clicks cannot reach the board; StopAllAnimations turns it
    /// off.
    /// </summary>
    public GameObject InputBlocker;
    #endregion
    /// <summary>
    /// Cart list kept by the last submitting Play; Last Bet reloads a copy of it.
    /// </summary>
    private List<MyCart> m_m_saveCartList;

    /// <summary>
    /// Unity runs OnEnable before Start, so mainScript is already set when Start assigns PlayCount.
    /// </summary>
    void OnEnable(){
        mainScript = this;
    }

    /// <summary>
    /// Publishes labels to Globals, builds the 80 bet-button and 20 result-ball arrays, wires the
    /// button listeners, derives the scheme table and arranges the screen for the draw type.
    /// </summary>
    void Start()
    {
        VirtualKeybourdScript.current = EventSystem.current;
        Globals.grandbet = 0;
        Globals.grandwin=0;
        txtplayerid.text =  Globals.machine.ToString();
        Globals.balanceText = balanceText;
        Globals.totalWinText = winText;
        Globals.UserMoney = Globals.UserMoney;
        lastBet1 = false;
        isKenoUIInteractable = true;
        InputBlocker.SetActive(false);
        winText.text = "0";
        eventSystem = EventSystem.current;
        KenoMainScript.BetEvent = true;
        cartList = new List<MyCart>();
        KenoMainScript.betButtons = new GameObject[80];
        KenoMainScript.resultingBalls = new GameObject[20];
        balls = Resources.LoadAll<Sprite>("Keno/Balls");
        rows = new List<RowScript>();
        currentBet = new bool[80];
        KenoMainScript.resulingBallNumbers = new int[20];
        KenoMainScript.Bet = new List<int>();
        ResultingBallScript.AnimationIsStop = false;
        BoulScript.AnimationIsStop = false;
        // Goes through the property, which also resets Globals.TotalBet and both play labels; this
        // needs mainScript from OnEnable.
        KenoMainScript.PlayCount = 0;
        //adding betbuttons
        for (int i = 0; i < 80; i++)
        {
            // Name numbers start at 1, so index i holds the button for number i+1.
            KenoMainScript.betButtons[i] = GameObject.Find("BetButtonsButton" + (i + 1)); 
        }
        //adding resultingballs
        for (int i = 0; i < 20; i++)
        {
            KenoMainScript.resultingBalls[i] = GameObject.Find("ResultBallsResultingBall" + (i));
        }

        playButton.onClick.AddListener(() => { this.Play(); });
        // Lucky pick, cart and add-to-cart act only when an auto spin controller exists and its
        // spin count is 0.
        lPButton.onClick.AddListener(() => { if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) { this.LuckyPickOnClick(); } });
        cartButton.onClick.AddListener(() => { if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) { this.CartWindowSetActive(); } });
        addToCartButton.onClick.AddListener(() => { if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) { this.AddToCart(); } });
        clearButton.onClick.AddListener(() => { this.Clear(); });
        schemeButton.onClick.AddListener(() => { this.SchemeButtonOnClick(); });
        resultButton.onClick.AddListener(() => { this.OpenResult(); });
        printButton.onClick.AddListener(() => { this.PrintButtonOnClick(); });
        exitButton.onClick.AddListener(() => { this.ExitToMenu(); });
        m_lastBet.onClick.AddListener(() => { this.OnClickLastBet(); });
        m_doubleUp.onClick.AddListener(() => { this.DoubleUp(); });

        cartWindow.SetActive(false);
        schemeWindow.SetActive(false);

        EnableDisableAll(true);
        // Last Bet stays off until a submitted cart exists.
        this.m_lastBet.interactable = false;
        // Square grid whose side is KenoPay's first dimension; the loops below read only the first
        // 10 rows and columns.
        scheme = new int[Globals.KenoPay.GetLength(0), Globals.KenoPay.GetLength(0)];
        tempScheam = new int[scheme.Length];
        bool check = true;
        int count;
        // For column j, count starts at 1 and grows with each zero above the first non-zero entry;
        // once check is false, later zeros are not counted. Example: a column 0, 0, 5, 0 gives
        // count 3.
        for (int j = 0; j < 10; j++)
        {
            check = true;
            count = 1;
            for (int i = 0; i < 10; i++)
            {
                scheme[i, j] = Convert.ToInt32(Globals.KenoPay[i, j]);
                if (scheme[i, j] != 0)
                {
                    check = false;
                }
                else if (scheme[i, j] == 0 && check == true)
                {
                    count++;
                }
            }
            schemeArr[j] = count;

        }
        int sizeInt = 4;
        for (int m = 0; m < 10; m++)
        {
            int[] scheme1 = new int[10];

            // Copies 10 ints (40 bytes) from byte offset 40*m, which is the start of row m while
            // rows hold 10 ints; for m = 2 that is scheme[2,0] through scheme[2,9]. Rows are
            // passed to SchemeTableScript numbered 1 to 10.
            Buffer.BlockCopy(scheme, sizeInt * 10 * (m), scheme1, 0, scheme1.Length * sizeInt);
            SchemeTableScript.AddRow(m + 1, scheme1);
        }
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        // dr_type holds raw bytes for the current game, read as UTF-8 text.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (drtype.Contains("F"))
        {
            // In timer mode, UserType 0 hides the Play panel and UserType 1 shows it; other user
            // types leave it as it is.
            if (Globals.UserType == 0)
            { objPlay.SetActive(false); }
            else if (Globals.UserType == 1)
            { objPlay.SetActive(true); }
            objCountdownTimer.SetActive(true);
        }
        else if (drtype.Contains("O"))
        {
            // On-demand draws show Play and the auto button and hide the countdown.
            objPlay.SetActive(true);
            objCountdownTimer.SetActive(false);
            autoButton.gameObject.SetActive(true);

        }

        KenoMainScript.Exit = false;
        StartCoroutine(upadateserverClock());
        historyButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the server-time label every 0.2 seconds until the coroutine stops or the object is
    /// destroyed.
    /// </summary>
    public IEnumerator upadateserverClock()
    {
        while (true)
        {
            this.objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString();
            yield return new WaitForSeconds(0.2f);
        }

    }

    /// <summary>
    /// After 0.2 s it fetches this round's numbers, sets each result ball's sprite, triggers the
    /// bowl, resets the ball animators, blocks input and starts the first ball. Exit, Last Bet, the
    /// auto input and the auto button stay disabled until StopAllAnimations reopens the board.
    /// </summary>
    public IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(0.2f);

        Globals.RestartBroadcastReseiver(true);
        exitButton.interactable = false;
        // The source depends on drtype; the result is null when it holds neither "F" nor "O".
        KenoMainScript.resulingBallNumbers = GetResultingNumbers();
        SetResultingBalls();
        KenoMainScript.animatingBallNumber = 0;
        BoulAnimation(true);
        ResetBallsAnimations();
        InputBlocker.SetActive(true);
        StartCoroutine("StartBallAnimation");
        m_lastBet.interactable = false;
        autoInputField.interactable = false;
        // Moves selection off any input field onto the root object.
        VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);
        autoButton.interactable = false;
    }
   
    /// <summary>
    /// Clears the board and cart, drops cached draw data and the current game number, then loads
    /// the scene named for the current game index.
    /// </summary>
    private void ExitToMenu()
    {
        KenoMainScript.Exit = true;
		this.Clear ();
		Reset();
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.CurrentGameNumber = -1;

        // Unity finishes LoadScene in the next frame, so the two lines below still run in this
        // one.
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);

        Globals.RestartBroadcastReseiver(false);
        Globals.ecount = 0;
    }

    /// <summary>
    /// Destroys any open history, detail or result panel and submits the cart when it has tickets
    /// and betting is open. The board is then locked until the draw ends, even if nothing was
    /// submitted.
    /// </summary>
    public void Play()
    {
        GameObject objhistory = GameObject.Find("HistoryBox(Clone)");
        GameObject objhistorydetail = GameObject.Find("HistoryDetail(Clone)");
        GameObject objresult = GameObject.Find("ResultPanel(Clone)");

        if (objhistory != null) { Destroy(objhistory); }
        if (objhistorydetail != null) { Destroy(objhistorydetail); }
        if (objresult != null) { Destroy(objresult); }

        if (KenoMainScript.cartList.Count > 0 && KenoMainScript.BetEvent)
        {
            bool err = Client.clientObj.Submit_Data(gameObject);
            // Keeps a reference to the submitted list for Last Bet; OnClickLastBet copies it
            // before reuse.
            m_m_saveCartList = cartList;
            KenoMainScript.counterCart = 0;
            this.playButton.interactable = false;
            this.otherButtonAudio.Play();
            // Blocks a second submission until StopAllAnimations reopens betting.
            KenoMainScript.BetEvent = false;
        }
        KenoMainScript.isKenoUIInteractable = false;
        Globals.TotalWin = 0;
        PlayReset();
        EnableDisableAll(false);
        this.m_lastBet.interactable = false;
        this.autoButton.interactable = false;
        KenoMainScript.lastBet1 = false;
    }

    /// <summary>
    /// Clears the selection and every bet button's state, then asks TableScript to reset its play
    /// state for the next round.
    /// </summary>
    private void PlayReset()    
    {
        KenoMainScript.currentBet = new bool[80];
        KenoMainScript.resulingBallNumbers.Initialize();
        ResultingBallScript.AnimationIsStop = false;
        BoulScript.AnimationIsStop = false;
        clearButton.interactable = false;
        KenoMainScript.BetCount = 0;
        KenoMainScript.Bet = new List<int>();//Assigning empty Bet List
        SelectedBetsScript.SelectedBetsUIUpadate();
        for (int i = 0; i < KenoMainScript.betButtons.Length; i++)
        {
            KenoMainScript.betButtons[i].GetComponent<BetButtonScript>().Reset();
        }
        TableScript.PlayResetFunc();
    }

    /// <summary>
    /// Waits 0.5 s so the bowl animation leads, then starts ball 0 only.
    /// </summary>
    IEnumerator StartBallAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        KenoMainScript.resultingBalls[0].GetComponent<ResultingBallScript>().PlayNextResultingBallAnimation();
    }

    /// <summary>
    /// Adds the selection as a ticket only while UserMoney exceeds ten times Globals.totalBet and
    /// the cart holds fewer than 10 tickets. Example: with totalBet at 5, UserMoney must be at
    /// least 51.
    /// </summary>
    private void AddToCart()
    {
        if (addToCartButton.interactable)
        {
            if (Globals.UserMoney > (Globals.totalBet * 10))
            {
                if (KenoMainScript.counterCart < 10)
                {
                    this.otherButtonAudio.Play();
                    // Because && short-circuits, no table row is added when the quantity text does
                    // not parse.
                    if (SetQuantity() && TableScript.AddRow())
                    {
                        // Play is enabled only while the auto spin controller's flag is false.
                        if (AutoSpinControler.thisObj.flag == false)
                        {
                            this.playButton.interactable = true;
                        }
                        // Empties the selection so the next ticket starts fresh.
                        this.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("You have reached Maximum Cart capacity!");
                }
            }
            else
            {
                MessageBox.Show("Low Balance");
            }
        }
    }

    /// <summary>
    /// Drops the selection and resets every bet button. When no auto spin is running it also
    /// reopens the board and enables Last Bet if a cart was submitted earlier, and it always turns
    /// off the auto loop when the controller exists.
    /// </summary>
    public void Clear()
    {
        this.clearButton.interactable = false;
        KenoMainScript.BetCount = 0;
        KenoMainScript.Bet = new List<int>();//Assigning empty Bet List
        SelectedBetsScript.SelectedBetsUIUpadate();
        for (int i = 0; i < KenoMainScript.betButtons.Length; i++)
        {
            KenoMainScript.betButtons[i].GetComponent<BetButtonScript>().Reset();
        }
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            EnableDisableAll(true);
            this.autoButton.interactable = true;
            this.autoInputField.interactable = true;
            this.autoButton.interactable = true;
            if (m_m_saveCartList != null && m_m_saveCartList.Count > 0)
            {
                this.m_lastBet.interactable = true;
            }
        }
		if(AutoSpinControler.thisObj != null){
            AutoSpinControler.thisObj.loop = false;
		}
    }



    /// <summary>
    /// Static reset used when leaving: new bet flags and bet list, cleared ball and bowl stop
    /// flags, and the cart emptied through TableScript.
    /// </summary>
    public static void Reset()
    {
        KenoMainScript.currentBet = new bool[80];
        KenoMainScript.resulingBallNumbers.Initialize();
        KenoMainScript.Bet = new List<int>();//Assigning empty Bet List
        ResultingBallScript.AnimationIsStop = false;
        BoulScript.AnimationIsStop = false;
        TableScript.ClearCart();
    }

    //-----------------------Lucky Pick Button On Click---------------------
    public void LuckyPickOnClick() 
    {
        // Listeners call this whether or not the button is enabled, so a disabled button is
        // ignored here.
        if (lPButton.interactable)
        {
            try
            {
                // The caption must be an integer; any other text throws FormatException, which is
                // caught below.
                KenoMainScript.luckyNumber = short.Parse(this.luckyNumberDropdown.captionText.text);//Converting String to Short From
                // The returned values are used directly as bet-button indices.
                this.luckyPicks = KRandom.GenerateRandom(KenoMainScript.luckyNumber, 0, 80);
                for (int i = 0; i < KenoMainScript.betButtons.Length; i++)//Unticking All Bet Buttons
                {
                    KenoMainScript.betButtons[i].GetComponent<BetButtonScript>().BetFlag = false;
                    KenoMainScript.betButtons[i].SendMessage("ButtonColorUpdate");
                }
                for (int i = 0; i < luckyPicks.Count; i++)//Ticking Lucky Pick Numbers
                {
                    KenoMainScript.betButtons[luckyPicks[i]].GetComponent<BetButtonScript>().BetFlag = true;
                    KenoMainScript.betButtons[luckyPicks[i]].SendMessage("ButtonColorUpdate");
                }
                // Bet becomes the same list object as luckyPicks, not a copy.
                KenoMainScript.Bet = luckyPicks;
                this.clearButton.interactable = true;

                SelectedBetsScript.SelectedBetsUIUpadate();
                // BetCount is set from the requested count, not from luckyPicks.Count.
                KenoMainScript.BetCount = KenoMainScript.luckyNumber;//Set the Betcount as the Lucky Number
                this.otherButtonAudio.Play();
            }
            catch (System.FormatException e)
            {
                print(e.Message);
                MessageBox.Show("Please select a NUMBER!");
            }
        }
    }

    /// <summary>
    /// Sets interactable on the board buttons, dropdown, quantity field and all 80 bet buttons;
    /// history and scheme buttons change only when the auto spin controller's flag is false.
    /// </summary>
    public void EnableDisableAll(bool value)
    {
        resultButton.interactable = value;
        printButton.interactable = value;
        if (AutoSpinControler.thisObj.flag == false)
        {
            historyButton.interactable = value;
            schemeButton.interactable = value;
        }
        lPButton.interactable = value;
        addToCartButton.interactable = value;
        cartButton.interactable = value;
        luckyNumberDropdown.interactable = value;
        quantityInputield.interactable = value;
        m_doubleUp.interactable = value;
        exitButton.interactable = value;
        for (int i = 0; i < betButtons.Length; i++)
        {
            KenoMainScript.betButtons[i].GetComponent<Button>().interactable = value;
        }
    }

    //----------------------------Setting & Getting Balance----------------------------------
    public static int Balance
    {
        get { return KenoMainScript.balance; }
        set { KenoMainScript.balance = value; }
    }
    //---------------------------Setting & Getting Bet List---------------------------------
    public static List<int> Bet
    {
        get { return KenoMainScript.bet; }
        set { KenoMainScript.bet = value; }
    }
    //--------------------------Setting & Getting CurrentBet---------------------------------------------
    public static bool[] CurrentBet
    {
        get { return KenoMainScript.currentBet; }
        set { KenoMainScript.currentBet = value; }
    }

    public static short BetCount
    {
        get { return KenoMainScript.betCount; }
        set
        {
            KenoMainScript.betCount = value;
        }
    }

    public static bool BetEvent
    {
        get { return KenoMainScript.betEvent; }
        set
        {
            KenoMainScript.betEvent = value;
        }
    }

    public static int PlayCount
    {
        get { return KenoMainScript.playCount; }
        set
        {
            // The setter copies the value into Globals.TotalBet and shows the amount as count
            // times KenoMrp, so 3 plays at a KenoMrp of 10 show "30". It needs mainScript to be
            // set.
            KenoMainScript.playCount = value;
            Globals.TotalBet = KenoMainScript.playCount;
            mainScript.playText.text = (KenoMainScript.playCount).ToString();
            mainScript.playAmountText.text = (KenoMainScript.playCount * Globals.KenoMrp).ToString();
        }
    }

    /// <summary>
    /// Builds a ticket from the bet numbers and the current quantity, sorting Bet in place first;
    /// with no bets it returns false and an empty cart.
    /// </summary>
    public static bool SetCart(out MyCart myCart)
    {
        MyCart tempMyCart = new MyCart();
        if (KenoMainScript.Bet != null && KenoMainScript.Bet.Count > 0)
        {
            tempMyCart.myBets = new int[10];
            KenoMainScript.Bet.Sort();
            tempMyCart.myBets = KenoMainScript.Bet.ToArray();
            tempMyCart.myQuantity = KenoMainScript.quantity;
            myCart = tempMyCart;
        }
        else
        {
            myCart = tempMyCart;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the quantity field; on non-numeric or empty text it shows a prompt and returns false,
    /// and quantity keeps its old value.
    /// </summary>
    private bool SetQuantity()
    {
        try
        {
            KenoMainScript.quantity = int.Parse(this.quantityInputield.text);
            return true;
        }
        catch (System.FormatException e)
        {
            print("Exception:" + e.Message);
            MessageBox.Show("Please enter the QUANTITY!");
            return false;
        }
    }

    public static int GetQuantity()
    { return KenoMainScript.quantity; }

    //---------------------------Animations---------------------------

    private int[] GetResultingNumbers()
    {
        // "F" is checked first, so text that contains both letters uses timer results.
        if (drtype.Contains("F"))
        {
            return Globals.CurrentTimerResultArray;
        }
        else if (drtype.Contains("O"))
        {
            return Globals.CurrentSpinResultArray;
        }
        else { return null; }
    }

    private void SetResultingBalls()
    {
        for (int i = 0; i < KenoMainScript.resultingBalls.Length; i++)
        {
            // Ball number n shows sprite n-1, so number 1 uses balls[0].
            KenoMainScript.resultingBalls[i].GetComponent<Image>().sprite = balls[KenoMainScript.resulingBallNumbers[i] - 1];
        }
    }

    public void BoulAnimation(bool value)
    {
        this.boulAnimator.SetTrigger("Play");
    }

    //--------------------------------------UI----------------------------------
    public void CartWindowSetActive()
    {
        // The cart window opens only when its button is enabled and the cart is not empty.
        if (cartButton.interactable)
        {
            if (KenoMainScript.cartList.Count != 0)
            {
                this.cartWindow.SetActive(true);
                this.otherButtonAudio.Play();
            }
            else
            {
                MessageBox.Show("Your CART is EMPTY!");
            }
        }
    }

    public void SchemeButtonOnClick()
    {
        if (schemeButton.interactable)
        {
            this.schemeWindow.SetActive(true);
            this.otherButtonAudio.Play();
        }
    }

    private void ResultSheetButtonOnClick()
    {
        this.datePicker.SetActive(true);
    }

    private void PrintButtonOnClick()
    {
    }

    /// <summary>
    /// Acts only after both the result-ball and bowl scripts report stopped. It then shows the win
    /// for two seconds, reopens betting, refreshes the last draw, empties the cart and play count,
    /// and swaps Double Up back to Last Bet.
    /// </summary>
    public void StopAllAnimations()
    {
        if (ResultingBallScript.AnimationIsStop && BoulScript.AnimationIsStop)
        {
            StartCoroutine(TotalWining());

            KenoMainScript.isKenoUIInteractable = true;
            clearButton.interactable = true;
            // Clear reopens the buttons only when no auto spin is running.
            Clear();
            Globals.GetLastDraw();
            TableScript.ClearCart();
            PlayCount = 0;
            // Lets the next Play submit again.
            BetEvent = true;
            Globals.RestartBroadcastReseiver(false);
            m_lastBet.gameObject.SetActive(true);
            m_doubleUp.gameObject.SetActive(false);
            m_doubleUp.interactable = false;
            InputBlocker.SetActive(false);
        }
    }

    /// <summary>
    /// Shows Globals.TotalWin for 2 seconds, then resets the label to "0".
    /// </summary>
    IEnumerator TotalWining()
    {
        winText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        yield return new WaitForSeconds(2.0f);
        winText.text = "0";

    }

    /// <summary>
    /// Reloads the last submitted cart as new table rows and adds its quantities to the play count;
    /// lastBet1 limits this to once until Play clears the flag.
    /// </summary>
    public void OnClickLastBet()
    {
        if (m_m_saveCartList == null || m_m_saveCartList.Count <= 0)
        {
            MessageBox.Show("No last bet available");
            m_lastBet.interactable = false;
            return;
        }
        try
        {
            if (!KenoMainScript.lastBet1)
            {
                if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.loop == false)
                {
                    // The existing cart is cleared only when no auto loop is running.
                    TableScript.ClearCart();
                }
                // A copy, so later edits to cartList leave the saved list unchanged.
                KenoMainScript.cartList = new List<MyCart>(m_m_saveCartList);
                for (int i = 0; i < KenoMainScript.cartList.Count; i++)
                {
                    GameObject tablerow = GameObject.Instantiate(TableScript.tableScript.tableRow);
                    tablerow.transform.SetParent(TableScript.content, false);
                    rows.Add(tablerow.GetComponent<RowScript>());
                    tablerow.GetComponent<RowScript>().bets = KenoMainScript.cartList[i].myBets;
                    // Goes through PlayCount, so Globals.TotalBet and the labels grow with each
                    // ticket's quantity.
                    KenoMainScript.PlayCount += KenoMainScript.cartList[i].myQuantity;
                    TableScript.UpdateRow(i);
                }
                // Outside auto spin, Last Bet is hidden and Double Up takes its place.
                if (AutoSpinControler.thisObj.spin == 0)
                {
                    m_lastBet.gameObject.SetActive(false);
                    m_doubleUp.gameObject.SetActive(true);
                    m_doubleUp.interactable = true;
                }

                if (AutoSpinControler.thisObj != null && !AutoSpinControler.thisObj.window.activeSelf)
                {
                    this.playButton.interactable = true;
                }
                lastBet1 = true;
                // Keeps the ten-ticket cap in AddToCart counting the reloaded tickets.
                counterCart = KenoMainScript.cartList.Count;
            }
        }
        catch (ArgumentException e)
        {
            print(e.Message + " CartWindow Needs to be instantiate first");
            MessageBox.Show("No last bet available");
        }

    }

    /// <summary>
    /// Doubles every ticket's quantity once a last bet is loaded, provided UserMoney covers twice
    /// Globals.TotalBet at KenoMrp each and the doubled total stays at most 100. Example: a
    /// TotalBet of 40 doubles to 80 and passes, while 60 would need 120 and is refused.
    /// </summary>
    public void DoubleUp()
    {
        if (lastBet1)
        {
            if (Globals.UserMoney >= (Globals.TotalBet * 2 * Globals.KenoMrp))
            {
                if ((Globals.TotalBet * 2) <= 100)
                {
                    for (int i = 0; i < KenoMainScript.cartList.Count; i++)
                    {
                        // Adding each quantity to PlayCount doubles the total: tickets of 2 and 3
                        // take PlayCount from 5 to 10.
                        KenoMainScript.PlayCount += KenoMainScript.cartList[i].myQuantity;
                        // The ticket is rebuilt with its quantity doubled, so 3 becomes 6.
                        KenoMainScript.cartList[i] = new MyCart(KenoMainScript.cartList[i].myBets, KenoMainScript.cartList[i].myQuantity + KenoMainScript.cartList[i].myQuantity);
                        TableScript.UpdateRow(i);
                    }
                }
                else
                {
                    MessageBox.Show("Upper Limit Reached!");

                }
            }
            else
            {
                MessageBox.Show("No enough balance");
            }
        }
        else
        {
            MessageBox.Show("No last bet available");
        }
    }

    /// <summary>
    /// Sends Reset to every result-ball animator and restarts the ball index at 0.
    /// </summary>
    public void ResetBallsAnimations()
    {
        for (int i = 0; i < KenoMainScript.resultingBalls.Length; i++)
        {
            KenoMainScript.resultingBalls[i].GetComponent<Animator>().SetTrigger("Reset");
        }
        KenoMainScript.animatingBallNumber = 0;
    }
    /// <summary>
    /// Logs each cart ticket's numbers and quantity.
    /// </summary>
    private void CartView()
    {
        for (int i = 0; i < KenoMainScript.cartList.Count; i++)
        {
            print("-----------------------------" + i + "-----------------------------------");
            for (int j = 0; j < cartList[i].myBets.Length; j++)
            {
                print(j + " : " + KenoMainScript.cartList[i].myBets[j]);
            }
            print("QTY:" + KenoMainScript.cartList[i].myQuantity);
        }
    }

    /// <summary>
    /// Adds history rows for listHistory indexes from startHistoryindex up to, but not including,
    /// endHistoryindex, stopping at the end of the list. It then fills the grand bet and win labels
    /// from Globals, and does nothing at all when Globals.boolInteractable is false.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        int intpredraw = 0;
        int intcurrentdraw = 0;
        int intnextdraw = 0;
        int index;
        double TotalBetvalue = 0;
        double TotalWinvalue = 0;
        if (Globals.boolInteractable)
        {
            for (index = startHistoryindex; index < endHistoryindex; index++)
            {
                if (index >= Globals.listHistory.Count)
                { break; }

                string temp = string.Empty;
                GameObject tmpList = null;
                // An isrolling value of 0 uses the plain row template; any other value uses the RC
                // template, whose Rolling field is filled below.
                if (Globals.isrolling == 0)
                {
                    tmpList = (GameObject)GameObject.Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElement").gameObject);
                }
                else
                {
                    tmpList = (GameObject)GameObject.Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElementRC").gameObject);
                }

                tmpList.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList"), false);
                // Each new row is moved to the top, so the highest index ends up first.
                tmpList.transform.SetSiblingIndex(0);
                tmpList.SetActive(true);


                // The first draw always shows its opening balance
                if (index == 0)
                {
                    tmpList.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[index].open_bal;
                }

                else if (index <= (Globals.listHistory.Count - 1))
                {
                    // After the first entry, the opening balance appears only where this entry's
                    // draw differs from the previous one, so a run of entries for one draw shows
                    // it once. Here intpredraw holds this entry and intcurrentdraw the previous
                    // one.
                    temp = Globals.listHistory[index].play_draw;
                    temp = temp.Replace(":", string.Empty);
                    // Colons are removed before parsing, so "10:15" compares as 1015.
                    intpredraw = Convert.ToInt32(temp);

                    temp = Globals.listHistory[index - 1].play_draw;
                    temp = temp.Replace(":", string.Empty);
                    intcurrentdraw = Convert.ToInt32(temp);

                    if (intpredraw == intcurrentdraw)
                    {
                        tmpList.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        tmpList.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[index].open_bal;
                    }
                }
                else
                {
                    tmpList.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                //--------------------------------------------------------------------
                if (index == Globals.listHistory.Count - 1)
                {
                    // The closing balance appears on the last entry, and elsewhere only where the
                    // next entry has a different draw.
                    tmpList.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[index].close_bal;
                }
                else if (index >= 0)
                {
                    temp = Globals.listHistory[index].play_draw;
                    temp = temp.Replace(":", string.Empty);
                    intcurrentdraw = Convert.ToInt32(temp);

                    temp = Globals.listHistory[index + 1].play_draw;
                    temp = temp.Replace(":", string.Empty);
                    intnextdraw = Convert.ToInt32(temp);

                    if (intcurrentdraw == intnextdraw)
                    {
                        tmpList.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        tmpList.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[index].close_bal;
                    }
                }
                else
                {
                    tmpList.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                //--------------------------------------------------------------------

                tmpList.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[index].play_draw;

                tmpList.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[index].trans_id;

                tmpList.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[index].date;

                // total_bet is parsed as a float, so non-numeric text throws here.
                TotalBetvalue += float.Parse(Globals.listHistory[index].total_bet);
                tmpList.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[index].total_bet;
                tmpList.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[index].total_win;
                tmpList.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[index].bal_cr_dr;
                if (tmpList.transform.Find("Rolling") != null)
                {
                    tmpList.transform.Find("Rolling").GetComponentInChildren<Text>().text = Globals.listHistory[index].rolling_com;
                }
                // Only entries with a trantype of 128 that carry a result array get the 20 drawn
                // numbers.
                if (Globals.listHistory[index].trantype == 128 && Globals.listHistory[index].resultArray != null)
                {
                    string str = string.Empty;

                    str = string.Empty;
                    for (int k = 0; k < 20; k++)
                    {
                        str += Globals.listHistory[index].resultArray[k].ToString();
                        if (k + 1 != 20)
                        {
                            str += "-";
                            // After the 11th number a line break follows the dash, so the numbers
                            // wrap as 11 and then 9.
                            if (k == 10)
                            {
                                str += "\n";
                            }
                        }
                    }
                    tmpList.transform.Find("Result").GetComponentInChildren<Text>().text = str;
                }

                try
                {
                    // A total_win that is not an integer adds nothing to the sum.
                    TotalWinvalue = TotalWinvalue + Convert.ToInt32(Globals.listHistory[index].total_win);
                }
                catch (Exception)
                {
                    TotalWinvalue = TotalWinvalue + 0;
                }

                // Both the bet and win cells carry the transaction ID, parsed as an integer, for
                // the detail view.
                tmpList.transform.Find("TotalBet").gameObject.GetComponent<KenoHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[index].trans_id);
                tmpList.transform.Find("TotalWin").gameObject.GetComponent<KenoHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[index].trans_id);
            }
            // The grand bet is shown as count times KenoMrp.
            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet*Globals.KenoMrp).ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
    }

    /// <summary>
    /// Opens a result panel under "Main" with one row per history entry, newest first, showing the
    /// first five characters of play_draw and the 20 drawn numbers joined by dashes.
    /// </summary>
    public void OpenResult()
    {
        string temp;
        if (Globals.boolInteractable)
        {
            GameObject trGame = GameObject.Instantiate(objResult);
            trGame.transform.SetParent(GameObject.Find("Main").transform, false);

            for (int i = Globals.listHistory.Count - 1; i >= 0; i--)
            {
                temp = string.Empty;
                GameObject trElement = GameObject.Instantiate(objResultElement);
                // The row container is found by child position: child 1, then its child 1, then
                // child 0.
                trElement.transform.SetParent(trGame.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform, false);

                // time
                string tempS = string.Empty;
                for (int j = 0; j < 5; j++)
                {
                    tempS = tempS + (System.Convert.ToChar(Globals.listHistory[i].play_draw[j]));
                }
                trElement.transform.GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = tempS;

                temp = string.Empty;
                for (int j = 0; j < 20; j++)
                {
                    temp += Globals.listHistory[i].resultArray[j].ToString();
                    if (j + 1 != 20)
                    {
                        temp += "-";
                    }
                }
                print(temp);
                trElement.transform.GetChild(1).GetComponentInChildren<UnityEngine.UI.Text>().text = temp;
            }



        }
    }
    #region autoplay

    /// <summary>
    /// True when a submitted cart is saved for Last Bet.
    /// </summary>
    public bool islastbetavailable()
    {
        if (m_m_saveCartList != null && m_m_saveCartList.Count > 0)
        { return true; }
        else
        { return false; }
    }

    /// <summary>
    /// Clears the selection and then empties the cart table.
    /// </summary>
    public void AutospinClear()
    {
        Clear();
        TableScript.ClearCart();
    }
    #endregion
}
