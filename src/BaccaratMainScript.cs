/*
 * Runs one baccarat table screen. Players stack chips on bet buttons, the round is sent to the
 * server, the dealt cards are animated, bets are settled on screen and the table is cleared for
 * the next round. Start wires the buttons and picks one of two flows: a timer flow (drtype
 * containing "F"), where the Countdown coroutine calls Play in the last five seconds, or a manual
 * flow ("O"), where the deal button calls Play. Play copies the bets into Globals.objLastBet and
 * submits them. BaccartAnimation then deals through CardAnimation frame by frame and ends in
 * ShowWinner, whose Move animation finishes in stopMove and Reset. Bet state lives in each
 * BaccaratButtonMouseEvent's CurrentBet and chip instance, mirrored by the static TotalBet
 * property and two shared undo stacks in Globals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class BaccaratMainScript : MonoBehaviour
{
    /// <summary>
    /// Raised by ExittoLobby and lowered again in Start, so it marks that the table scene is being
    /// left for the lobby.
    /// </summary>
    public static bool Exit = false;

    public Canvas canvasMain;

    /// <summary>
    /// Card indexes of the round in deal order: even positions are player cards, odd positions
    /// banker cards, and -1 marks a slot with no card. Each index selects a sprite in cards, and
    /// index % 13 + 1 gives the rank used for totals; for example, 20 gives 8.
    /// </summary>
    public int[] inputArray;
    /// <summary>
    /// Counts the flip frames of the card being revealed. CardAnimation resets it to 0 once a card
    /// is placed, and ResetSprites resets it for a new round.
    /// </summary>
    public static int angle = 0;
    /// <summary>
    /// Slot of the card being dealt, 0 to 5, shared by BaccartAnimation, CardAnimation and
    /// ResetSprites. Once it passes the last slot, the winner is shown.
    /// </summary>
    public static int cardCount = 0;
    
    /// <summary>
    /// Draw mode checked right after the draw queries in Start: text containing "F" selects the
    /// timer flow and "O" the manual play flow. Play also accepts "T".
    /// </summary>
    public static string drtype = string.Empty;


    public GameObject objServerTime;
    public GameObject objInputBlocker;


    public GameObject BetButtons;
    public GameObject CoinInstancesContainer;


    public GameObject objPlay;
    public GameObject objCountdownTimer;

    public GameObject objWinner;


    public GameObject objInfo;

    public GameObject objInfoWindow;


    public GameObject m_bootomBar;

    public GameObject objResultPanel;
    public GameObject objResultElement;

    public GameObject m_canvasLevel;

    public GameObject objHistory;
    public GameObject objElement;
    public GameObject m_objElementRc;
    public GameObject chip;

    public Button homeButton;
    public Button dealButton;
    public Button clearButton;
    public Button lastBetButton;
    public Button undoButton;
    public Button m_doubleUp;
    public Button closeInfoButton;
    public Button historyButton;
    public Button infoButton;

    public Button autoButton;

    public Text totalBetText;
    public Text totalWinText;
    public Text balanceText;

    public Text playerTotalText;
    public Text bankerTotalText;

    public Text countDownText;

    public Text playerID;

    public Text txttranid;

    public Transform cardTranform;
    public Transform playerCard1Tranform1;
    public Transform playerCard1Tranform2;

    public Transform playerCard2Tranform1;
    public Transform playerCard2Tranform2;

    public Transform playerCard3Tranform1;
    public Transform playerCard3Tranform2;

    public Transform bankerCard1Tranform1;
    public Transform bankerCard1Tranform2;

    public Transform bankerCard2Tranform1;
    public Transform bankerCard2Tranform2;

    public Transform bankerCard3Tranform1;
    public Transform bankerCard3Tranform2;

    public Transform animatingCardTranform;

    public Sprite blankSprite;
    public Sprite cardBackSprite;
    public Sprite[] cards;
    public Sprite[] winnerSprite;

    public GameObject[] chipPrefabs;
    public BaccaratButtonMouseEvent[] BetButtonsChilds;
    public Toggle[] m_toggleChips;
    public Toggle[] m_toggleSelectedChips;

    public Toggle deleteBetToggle;

    /// <summary>
    /// Mirrors deleteBetToggle.isOn. It is set in DeleteBetToggleValueChanged and cleared in Start.
    /// </summary>
    public static bool deleteBetFlag;

    /// <summary>
    /// One-shot guards for the countdown sounds. Each is cleared when its clip loop starts and
    /// re-armed by Countdown (the 15 s guard at the five-second mark, the 5 s guard at zero), so
    /// each loop plays once per draw.
    /// </summary>
    private bool boolclipUnder15 = true;
    private bool boolclipUnder5 = true;
    public AudioClip clipUnder15;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;

    public InputField autoInputfield;

    /// <summary>
    /// Ten slots filled from chipPrefabs in Start; Array.Copy throws if more than ten prefabs are
    /// assigned.
    /// </summary>
    public static GameObject[] chips = new GameObject[10];
    /// <summary>
    /// Scratch amount shared by DoubleUpBetHandler, Undone and Lastbet for the stake being handled;
    /// it keeps whatever the last handler left in it.
    /// </summary>
    public static int recordedChipValue;
    public static int level;
    public static int angleOfRotation;
    public static int rotationSpeed;
    public static int totalBet;
    /// <summary>
    /// Value of the currently selected chip, taken from Globals.m_Chipvalue in M_chipCall.
    /// </summary>
    public static int chipSelected;
    private static double TotalBetHistory = 0.0;
    private static double TotalWinHistory = 0.0;

    /// <summary>
    /// Seconds left in the current draw, recomputed by Countdown every frame from
    /// Globals.timeRemaining.
    /// </summary>
    public static int counter;
    /// <summary>
    /// Backing store of the TotalWin property.
    /// </summary>
    public static float totalWin;

    public static string message;

    public static float PlayerlowerLimit;
    public static float PlayerupperLimit;

    public static float BankerlowerLimit;
    public static float BankerupperLimit;

    public static float TielowerLimit;
    public static float TieupperLimit;

    public static float ADoublePlayerlowerLimit;
    public static float ADoublePlayerupperLimit;

    public static float ADoubleBankerlowerLimit;
    public static float ADoubleBankerupperLimit;

    public static float PDoublePlayerlowerLimit;
    public static float PDoublePlayerupperLimit;

    public static float PDoubleBankerlowerLimit;
    public static float PDoubleBankerupperLimit;

    public static float speed;

    /// <summary>
    /// Time the current card began moving. CardAnimation measures elapsed time from it, so it is
    /// reset whenever a card is placed and in ResetSprites.
    /// </summary>
    public static float startTime;
    public static float journeyLength;
    public static float distCovered;
    /// <summary>
    /// Lerp fraction for the card in flight: elapsed seconds over 1 s for the first card and over
    /// 0.7 s for later ones. Vector3.Lerp clamps it at 1.
    /// </summary>
    public static float fracJourney;

    /// <summary>
    /// Chip objects currently on the table; the delete toggle shows their overlays. Entries are
    /// removed when chips are destroyed, and the list is emptied without destroying anything when
    /// TotalBet drops to zero.
    /// </summary>
    public static List<GameObject> CoinInstances = new List<GameObject>();

    /// <summary>
    /// Scratch button shared by DoubleUpBetHandler, Undone and Lastbet. Undone reads it back from
    /// the undo stack, where null marks a bulk action.
    /// </summary>
    public static BaccaratButtonMouseEvent recordedBetButton;
    /// <summary>
    /// Set to this in Start. The static TotalBet and TotalWin setters reach the scene's buttons and
    /// texts through it, so it must be set before either is assigned.
    /// </summary>
    public static BaccaratMainScript mainScript;
    /// <summary>
    /// Found by name in Start; new chip instances from Undone and Lastbet are parented under it.
    /// </summary>
    public static GameObject coinInstancesContainer;

    public GameObject m_playerWinSpr;
    public GameObject m_bankerWinSpr;
    /// <summary>
    /// Raised one frame after the card-slide sound starts and lowered while a card is moving. The
    /// sound is only started while the flag is down.
    /// </summary>
    public bool M_CARDpLAY = false;

    /// <summary>
    /// Set when any bet wins in ShowWinner. While it is true, Update starts Globals.ColorCount
    /// every frame and Move mirrors it onto each winning chip's first child. Move clears it once
    /// every winning chip has arrived.
    /// </summary>
    bool m_blink = false;

    private int timeNow;
    private int timeBefore;
    private int timeAfter;

    public AudioClip m_cardSlideSound;


    // Use this for initialization
    void Start()
    {

        // A new table starts with no transaction id; BaccartAnimation shows this id only when a
        // bet was placed.
        Client.clientObj.trans_id = 0;

        Globals.onColor = new UnityEngine.Color(0.2941f, 0.7058f, 1, 1f);
        Globals.offColor = new UnityEngine.Color(1, 0, 0, 1f);

        Globals.m_timerOff = 0;
        Globals.m_timeron = 0;


        Globals.m_blnk = true;
        Globals.m_blinkOn = false;
        Globals.m_blinkOff = true;


        // Shares the current EventSystem with the virtual keyboard script; BaccartAnimation later
        // moves the UI selection through it.
        VirtualKeybourdScript.current = UnityEngine.EventSystems.EventSystem.current;

        // This must happen before TotalBet or TotalWin are assigned below, because their setters
        // go through mainScript.
        mainScript = this;

        Globals.grandbet = 0;
        Globals.grandwin = 0;
        playerID.text = Globals.machine.ToString();
        Globals.totalBettext = totalBetText;
        Globals.balanceText = balanceText;
        Globals.playButton = objPlay.GetComponent<Button>();
        Globals.TotalBet = 0.0f;
        Globals.ecount = 0;
        speed = 2000f;
        
        // Shows the table limits for game levels 1 to 5, reading element 0 of ld0 and ld1 from
        // Globals.limit[level - 1]. Any other level leaves both labels unchanged.
        if (m_min != null && m_max != null)
        {
            if (Globals.currentGameLevel == 1)
            {
                m_min.text = "Min: " + Globals.limit[0].ld0[0];
                m_max.text = "Max: " + Globals.limit[0].ld1[0];
            }
            else if (Globals.currentGameLevel == 2)
            {
                m_min.text = "Min: " + Globals.limit[1].ld0[0];
                m_max.text = "Max: " + Globals.limit[1].ld1[0];
            }
            else if (Globals.currentGameLevel == 3)
            {
                m_min.text = "Min: " + Globals.limit[2].ld0[0];
                m_max.text = "Max: " + Globals.limit[2].ld1[0];
            }
            else if (Globals.currentGameLevel == 4)
            {
                m_min.text = "Min: " + Globals.limit[3].ld0[0];
                m_max.text = "Max: " + Globals.limit[3].ld1[0];
            }
            else if (Globals.currentGameLevel == 5)
            {
                m_min.text = "Min: " + Globals.limit[4].ld0[0];
                m_max.text = "Max: " + Globals.limit[4].ld1[0];
            }
        }

        Globals.UserMoney = Globals.UserMoney;
        playerTotalText.text = bankerTotalText.text = "0";

        Exit = false;

        // Going through the property setters zeroes the Globals totals, refreshes the button
        // states and rewrites the win label. The TotalBet setter also reads
        // AutoSpinControler.thisObj.window, so that object must already exist.
        TotalBet = 0;
        TotalWin = 0;

        // Card indexes from the results are used directly as indexes into this array, so the sheet
        // under this path must hold the card sprites in that index order.
        cards = Resources.LoadAll<Sprite>("Baccarat" + spritepath + "/spritesheet");

        coinInstancesContainer = GameObject.Find("CoinInstancesContainer");
        // With these values, a revealed card turns 10 degrees per frame while angle stays at or
        // below 60 / 10 = 6, which is seven frames.
        angleOfRotation = 60;
        rotationSpeed = 10;

        // CardAnimation treats startTime as the moment the current card left the deck.
        startTime = Time.time;
        journeyLength = Vector3.Distance(cardTranform.position, playerCard1Tranform1.position);

        // Deal is the only button here without a Globals.boolInteractable guard; Play itself
        // raises the input blocker once called.
        dealButton.onClick.AddListener(() => { Play(); });
        clearButton.onClick.AddListener(() => {

            if (Globals.boolInteractable)
            {
                Reset();
            }
        });

        lastBetButton.onClick.AddListener(() => {

            if (Globals.boolInteractable)
            {
                Lastbet();
            }
        });

        m_doubleUp.onClick.AddListener(() =>
        {
            if (Globals.boolInteractable)
            {
                DoubleUpBetHandler();
            }

        });

        undoButton.onClick.AddListener(() => {

            if (Globals.boolInteractable)
            {
                Undone();
            }
        });

        homeButton.onClick.AddListener(() => {

            if (Globals.boolInteractable)
            {
                ExittoLobby();
            }
        });

        // The toggle's new value is read back inside DeleteBetToggleValueChanged rather than taken
        // from the argument.
        deleteBetToggle.onValueChanged.AddListener((a) => {
            DeleteBetToggleValueChanged(deleteBetToggle);
        });

        // Deal stays disabled until the TotalBet setter sees a positive total.
        dealButton.interactable = false;

        Array.Copy(chipPrefabs, chips, chipPrefabs.Length);

        // Replaces the inspector list with every bet button found under BetButtons. Reset, Play
        // and CreateLastBet iterate this array.
        BetButtonsChilds = this.BetButtons.GetComponentsInChildren<BaccaratButtonMouseEvent>();
        objInputBlocker.SetActive(false);

        objInfo.SetActive(false);
        objWinner.SetActive(false);

        // Last bet starts disabled; Reset re-enables it when Globals.objLastBet holds a series.
        lastBetButton.interactable = deleteBetFlag = false;

        // drtype is examined immediately after these draw queries. "F" starts the timer flow with
        // the countdown and fills the result strip; "O" shows the play button instead. Other
        // values leave both objects as the scene has them.
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        if (drtype.Contains("F"))
        {
            objPlay.SetActive(false);
            objCountdownTimer.SetActive(true);
            ResultBar();
            StartCoroutine("Countdown");
        }
        else if (drtype.Contains("O"))
        {
            objPlay.SetActive(true);
            objCountdownTimer.SetActive(false);
        }
        

        // Starts the clock refresh and the chip toggle sync, which waits until the end of the
        // frame, and then fills the payout labels.
        autoButton.gameObject.SetActive(true);
        StartCoroutine("UpdateServerTime");
        StartCoroutine(M_chipCall());
        InitPatValues();

        // Undo and delete start disabled because no chips are placed yet; Lastbet and the TotalBet
        // setter turn them on.
        deleteBetToggle.interactable = false;
        undoButton.interactable = false;


        // Win sounds use the second AudioSource, so the object needs at least two; the other clips
        // go through the first one via GetComponent.
        winAudio = GetComponents<AudioSource>()[1];
    }
    public AudioClip BankWinSound;
    public AudioClip playerWinSound;
    public AudioClip tieSound;
    AudioSource winAudio;
    /// <summary>
    /// Inserted between "Baccarat" and "/spritesheet" to choose the Resources folder of the card
    /// sprites.
    /// </summary>
    public string spritepath;

    /// <summary>
    /// These are optional; Start fills them only when both are assigned.
    /// </summary>
    public Text m_min;
    public Text m_max;

    /// <summary>
    /// Refreshes the server clock label about three times a second until ExittoLobby stops it. It
    /// is started by name in Start so that StopCoroutine(string) can find it.
    /// </summary>
    IEnumerator UpdateServerTime()
    {
        while (true)
        {
            objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Doubles every bet that was re-placed from the last bet. It first sums the current stakes and
    /// stops if any button's doubled stake would pass its upperLimit. It then requires twice that
    /// sum to fit in Globals.UserMoney and adds each stake to itself. For example, Player 100 and
    /// Banker 50 sum to 150, so 300 must not exceed the balance; afterwards they hold 200 and 100,
    /// and TotalBet grows by 150.
    /// </summary>
    void DoubleUpBetHandler()
    {
        // Clears the card images and the win total of the previous round before the stakes change.
        ResetSprites();
        Globals.TotalWin = 0;
        int total_bet = 0;

        if (Globals.boolInteractable)
        {
            if (Globals.objLastBet.series != null)
            {
                int i = 0;
                deleteBetToggle.isOn = false;

                // Zero entries and names not found under BetButtons are skipped. The first button
                // whose doubled stake would pass upperLimit stops the whole action with a message.
                for (i = 0; i < Globals.objLastBet.total; i++)
                {
                    if (Globals.objLastBet.nbet[i] != 0)
                    {
                        string series = Globals.objLastBet.series[i];

                        GameObject temp = GameObject.Find("BetButtons/" + series);
                        if (temp != null)
                        {
                            recordedBetButton = temp.GetComponent<BaccaratButtonMouseEvent>();
                            recordedChipValue = recordedBetButton.CurrentBet;
                            // Adds the button's current stake, not the recorded nbet, so the sum
                            // reflects what is on the table now.
                            total_bet = total_bet + recordedChipValue;
                            if (recordedBetButton != null && recordedChipValue != 0 && recordedBetButton.upperLimit < recordedBetButton.CurrentBet + recordedChipValue)
                            {
                                Globals.Server_Error = "You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag;
                                MessageBox.Show(Globals.Server_Error);
                                return;
                            }
                        }
                    }
                }

                if (total_bet * 2 <= Globals.UserMoney)
                {
                    // After the first loop, i equals objLastBet.total; the doubling runs only when
                    // that matches the series length.
                    if (i == Globals.objLastBet.series.Length)
                    {
                        for (i = 0; i < Globals.objLastBet.series.Length; i++)
                        {
                            if (Globals.objLastBet.nbet[i] != 0)
                            {
                                string series = Globals.objLastBet.series[i];
                                GameObject temp = GameObject.Find("BetButtons/" + series);
                                if (temp != null)
                                {
                                    recordedBetButton = temp.GetComponent<BaccaratButtonMouseEvent>();
                                    recordedChipValue = recordedBetButton.CurrentBet;

                                    if (recordedBetButton != null && recordedChipValue != 0)
                                    {
                                        // Adding the stake to itself doubles it. The chip sprite
                                        // is then taken from the object
                                        // getGameObjectToBeInstantiated returns, and the label
                                        // shows the new amount.
                                        recordedBetButton.CurrentBet = recordedBetButton.CurrentBet + recordedChipValue;
                                        TotalBet = TotalBet + recordedChipValue;

                                        GameObject obj = recordedBetButton.getGameObjectToBeInstantiated();

                                        if (obj != null)
                                        {
                                            recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = obj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                                        }

                                        recordedBetButton.instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(recordedBetButton.CurrentBet);
                                    }
                                }
                            }
                        }
                        // A null button with the value 2 marks a double-up in the undo stacks;
                        // Undone divides each last-bet stake by 2 to reverse it.
                        Globals.stackBaccaratUndo.Push(null);
                        Globals.stackBaccaratUndoVal.Push(2);
                    }
                    else
                    {
                        Globals.Server_Error = "You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag;
                        MessageBox.Show("You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag);
                        return;
                    }
                }
                else
                {
                    Globals.Server_Error = "Low Balance!!";
                    MessageBox.Show("Low Balance!");
                    return;
                }
            }
            else
            {
                Globals.Server_Error = "No Last Bet Available!!";
                MessageBox.Show("No Last Bet Available!");
                return;
            }
        }
    }

    /// <summary>
    /// Writes the payout labels under the first child of this object as "1 : " plus the payout
    /// minus one; for example, a payout of 9 reads "1 : 8". Children 0 to 4 take the tie and pair
    /// payouts, and children 5 to 7 are filled only when FileReader.m_fileReader.m_id is 0.
    /// </summary>
    private void InitPatValues()
    {
        this.gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "1 : " + (Globals.B_TiePay - 1);
        this.gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "1 : " + (Globals.B_ADPlayerPay - 1);
        this.gameObject.transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text = "1 : " + (Globals.B_ADBankerPay - 1);
        this.gameObject.transform.GetChild(0).transform.GetChild(3).GetComponent<Text>().text = "1 : " + (Globals.B_PDPlayerPay - 1);
        this.gameObject.transform.GetChild(0).transform.GetChild(4).GetComponent<Text>().text = "1 : " + (Globals.B_PDBankerPay - 1);
        if (FileReader.m_fileReader.m_id == 0)
        {
            this.gameObject.transform.GetChild(0).transform.GetChild(5).GetComponent<Text>().text = "1 : " + (Globals.B_PlayerPay - 1);
            this.gameObject.transform.GetChild(0).transform.GetChild(6).GetComponent<Text>().text = "1 : " + (Globals.B_BankerPay - 1);
            this.gameObject.transform.GetChild(0).transform.GetChild(7).GetComponent<Text>().text = "1 : " + (Globals.B_BankerPayWintotal6 - 1);
        }
    }

    #region Properties
    /// <summary>
    /// Integer view of Globals.TotalBet; the getter truncates the stored float. The setter also
    /// drives the controls: deal is enabled only for a positive total while the auto-spin window is
    /// closed, and clear and delete only for a positive total when AutoSpinControler reports no
    /// spins.
    /// </summary>
    public static int TotalBet
    {
        get
        {
            return (int)Globals.TotalBet;
        }

        set
        {
            Globals.TotalBet = value;
            mainScript.dealButton.interactable = Globals.TotalBet > 0 && !AutoSpinControler.thisObj.window.activeSelf;

            // A total of zero or less empties the CoinInstances list but does not destroy the chip
            // objects; Reset and Undone destroy them themselves.
            if (Globals.TotalBet <= 0)
            {
                CoinInstances.Clear();
                mainScript.clearButton.interactable = false;
                mainScript.deleteBetToggle.interactable = false;
            }
            else
            {

                mainScript.clearButton.interactable = (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0);
                mainScript.deleteBetToggle.interactable = (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0);
            }
        }
    }

    /// <summary>
    /// Keeps the static field and Globals.TotalWin equal and reformats the win label through
    /// Globals.ConvertToDisplayMoney on every assignment.
    /// </summary>
    public static float TotalWin
    {
        get
        {
            return totalWin;
        }

        set
        {
            totalWin = value;
            Globals.TotalWin = value;

            mainScript.totalWinText.text = Globals.ConvertToDisplayMoney(value);
        }
    }

    #endregion


    /// <summary>
    /// Stores the toggle state in the static deleteBetFlag before passing it on, so other code can
    /// read the delete mode.
    /// </summary>
    private void DeleteBetToggleValueChanged(Toggle toggle)
    {
        DeleteBetEventHandler(deleteBetFlag = toggle.isOn);
    }
    /// <summary>
    /// Shows or hides the child named "Overlay" on every chip on the table. Nothing changes while
    /// Globals.boolInteractable is false.
    /// </summary>
    public void DeleteBetEventHandler(bool flag)
    {
        if (Globals.boolInteractable)
        {
            for (int i = 0; i < CoinInstances.Count; i++)
            {
                CoinInstances[i].transform.Find("Overlay").gameObject.SetActive(flag);
            }
        }
    }

    /// <summary>
    /// Adds one strip element for each result in Globals.BaccaratResultList that the panel does not
    /// show yet. The first child of the panel is not a result, so childCount - 1 results are
    /// already shown. With 20 results and 16 children, 5 are new and the loop starts at index 15.
    /// Each element is inserted at sibling index 1, so the newest result sits right after that
    /// first child.
    /// </summary>
    public void ResultBar()
    {
        int inputSize, topBarSize;
        int oddNumber, evenNumber, howManyNulls, i, j;
        bool flag = false;
        inputSize = Globals.BaccaratResultList.Count - (objResultPanel.transform.childCount - 1);

        // With only the first child present, every stored result is added, starting from index 0.
        if (objResultPanel.transform.childCount == 1)
            inputSize = Globals.BaccaratResultList.Count;
        else
            flag = true;

        for (i = flag ? Globals.BaccaratResultList.Count - inputSize : 0; i < Globals.BaccaratResultList.Count; i++)
        {
            howManyNulls = 0;
            GameObject go_temp = Instantiate(objResultElement);
            go_temp.transform.SetParent(objResultPanel.transform, false);
            go_temp.transform.SetSiblingIndex(1);
            evenNumber = oddNumber = 0;
            for (j = 0; j < Globals.BaccaratResultList[i].ResultArray.Length; j++)
            {
                topBarSize = 0;
                // A null entry is treated as four spaces, so it counts as blank and its rank
                // character is a space.
                char[] cr = (Globals.BaccaratResultList[i].ResultArray[j] ?? "    ").ToCharArray();

                // The third character is the rank. T, J, Q and K count 10, a digit counts its own
                // value, and anything else (including the space of a blank) falls into the catch
                // and counts 0.
                switch (cr[2])
                {
                    case 'T':
                        topBarSize = 10;
                        break;
                    case 'J':
                        topBarSize = 10;
                        break;
                    case 'Q':
                        topBarSize = 10;
                        break;
                    case 'K':
                        topBarSize = 10;
                        break;
                    default:
                        try
                        {
                            topBarSize += Convert.ToInt32(cr[2].ToString());
                        }
                        catch (Exception)
                        {
                            topBarSize = 0;
                        }
                        break;
                }

                // Even positions sum into oddNumber and odd positions into evenNumber, both kept
                // modulo 10. For example, ranks 4, K, 5, 2 give (4 + 5) % 10 = 9 and (10 + 2) % 10
                // = 2.
                if (j % 2 == 0)
                {
                    oddNumber += topBarSize;
                }
                else if (j % 2 != 0)
                {
                    evenNumber += topBarSize;
                }

                oddNumber = oddNumber % 10;
                evenNumber = evenNumber % 10;

                // Counts the blank slots, which decides below whether the round is drawn as a
                // natural.
                if (Globals.BaccaratResultList[i].ResultArray[j] == "    " || (Globals.BaccaratResultList[i].ResultArray[j]) == null)
                {
                    howManyNulls++;
                }

            }
            // The first character of entry 0 is the round's winner letter: P, B or T.
            char[] resultCharArray = Globals.BaccaratResultList[i].ResultArray[0].ToCharArray();
            string temp = resultCharArray[0].ToString();
            // Exactly two blank entries with a total of 8 or 9 on either side is shown as a
            // natural: the P or B letter turns red instead of white, while a tie stays yellow
            // either way. Children 0, 1 and 2 are the player, tie and banker cells, and the two
            // not used are hidden.
            if (howManyNulls == 2 && (evenNumber == 8 || evenNumber == 9 || oddNumber == 8 || oddNumber == 9))
            {
                switch (temp)
                {
                    case "P":
                        go_temp.transform.GetChild(0).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(0).GetComponentInChildren<Text>().color = UnityEngine.Color.red;
                        go_temp.transform.GetChild(1).gameObject.SetActive(false);
                        go_temp.transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case "B":
                        go_temp.transform.GetChild(2).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(2).GetComponentInChildren<Text>().color = UnityEngine.Color.red;
                        go_temp.transform.GetChild(0).gameObject.SetActive(false);
                        go_temp.transform.GetChild(1).gameObject.SetActive(false);
                        break;
                    case "T":
                        go_temp.transform.GetChild(1).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(1).GetComponentInChildren<Text>().color = Color.yellow;
                        go_temp.transform.GetChild(0).gameObject.SetActive(false);
                        go_temp.transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (temp)
                {
                    case "P":
                        go_temp.transform.GetChild(0).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(0).GetComponentInChildren<Text>().color = UnityEngine.Color.white;
                        go_temp.transform.GetChild(1).gameObject.SetActive(false);
                        go_temp.transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case "B":
                        go_temp.transform.GetChild(2).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(2).GetComponentInChildren<Text>().color = UnityEngine.Color.white;
                        go_temp.transform.GetChild(0).gameObject.SetActive(false);
                        go_temp.transform.GetChild(1).gameObject.SetActive(false);
                        break;
                    case "T":
                        go_temp.transform.GetChild(1).GetComponentInChildren<Text>().text = temp;
                        go_temp.transform.GetChild(1).GetComponentInChildren<Text>().color = Color.yellow;
                        go_temp.transform.GetChild(0).gameObject.SetActive(false);
                        go_temp.transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }


    }

    /// <summary>
    /// True when the two card indexes differ by a multiple of 13, meaning they have the same index
    /// % 13 rank. For example, 9 and 22 differ by -13, and -13 % 13 is 0, so they pair; equal
    /// indexes also pair.
    /// </summary>
    bool isjodi(int a, int b)
    {
        var ret = false;
        a = (a - b);
        if (a % 13 == 0)
            ret = true;
        return ret;
    }

    /// <summary>
    /// Shows the winner banner, highlight and sound, then refreshes the win label, chips and result
    /// strip. It then marks every bet in Globals.objLastBet as won or lost for the chip animation
    /// in Move. The letters of Globals.winnerBaccarat are tested in the order P, B, T, and winner
    /// starts as 'T', so a string with none of them settles as a tie.
    /// </summary>
    void ShowWinner()
    {
        char winner = 'T';
        bool iswithdouble = false;
        objWinner.SetActive(true);
        if (Globals.winnerBaccarat.Contains("P"))
        {
            objWinner.GetComponentInChildren<UnityEngine.UI.Image>().sprite = winnerSprite[0];
            m_playerWinSpr.gameObject.SetActive(true);
            winAudio.PlayOneShot(playerWinSound);
            winner = 'P';
        }
        else if (Globals.winnerBaccarat.Contains("B"))
        {
            objWinner.GetComponentInChildren<UnityEngine.UI.Image>().sprite = winnerSprite[1];
            m_bankerWinSpr.gameObject.SetActive(true);
            winAudio.PlayOneShot(BankWinSound);
            winner = 'B';
        }
        else if (Globals.winnerBaccarat.Contains("T"))
        {
            objWinner.GetComponentInChildren<UnityEngine.UI.Image>().sprite = winnerSprite[2];
            m_playerWinSpr.gameObject.SetActive(true);
            m_bankerWinSpr.gameObject.SetActive(true);
            winAudio.PlayOneShot(tieSound);
        }

        // Assigning through the property rewrites the win label with whatever Globals.TotalWin
        // holds now.
        TotalWin = Globals.TotalWin;
        StartCoroutine(BaccaratChipScript.obj.ChipUpdate(true));
        // HideWinner removes the banner after three seconds; ResultBar appends only the results
        // not shown yet.
        StartCoroutine("HideWinner");
        ResultBar();
       // Bets are evaluated only when Play ran for this round; Countdown clears
       // Globals.timerBetPlaced when time runs out with no bet.
       if ( Globals.timerBetPlaced)
        {
            if (drtype.Contains("F"))
            {
                inputArray = Globals.BaccaratTimerResultArray;
            }
            else if (drtype.Contains("O"))
            {
                inputArray = Globals.BaccaratSpinResultArray;
            }

            // Positions 0 and 2 of inputArray are the first two player cards, and positions 1 and
            // 3 the first two banker cards. Player and Banker also count as won on a tie. The main
            // bets match the button name exactly, and the pair bets match by substring.
            for (int i = 0; i < Globals.objLastBet.series.Length; i++)
            {
                iswithdouble = false;
                // Each last-bet name is looked up under BetButtons, because CreateLastBet stored
                // the button object names.
                BaccaratButtonMouseEvent button = this.BetButtons.transform.Find(Globals.objLastBet.series[i]).gameObject.GetComponent<BaccaratButtonMouseEvent>();
                if ((Globals.objLastBet.series[i] == "Player" && (winner == 'P' || winner == 'T')) ||
                    (Globals.objLastBet.series[i] == "Banker" && (winner == 'B' || winner == 'T')) ||
                    (Globals.objLastBet.series[i] == "Tie" && winner == 'T'))
                {
                    iswithdouble = true;
                }
                else if (Globals.objLastBet.series[i].Contains("AnyDoublePlayer"))
                {
                    iswithdouble = isjodi(inputArray[0], inputArray[2]);
                }
                else if (Globals.objLastBet.series[i].Contains("AnyDoubleBanker"))
                {
                    iswithdouble = isjodi(inputArray[1], inputArray[3]);
                }
                else if (Globals.objLastBet.series[i].Contains("PlayerDouble"))
                {
                    if (isjodi(inputArray[0], inputArray[2]))
                    {
                        // The rank wanted is the number after "PlayerDouble" in the button name,
                        // parsed with int.Parse.
                        string temp = Globals.objLastBet.series[i];
                        temp = temp.Replace("PlayerDouble", string.Empty);
                        int num = int.Parse(temp);
                        // The lower of the two indexes is used. Since a pair shares index % 13,
                        // either index gives the same rank.
                        int tempnum = inputArray[0] < inputArray[2] ? inputArray[0] : inputArray[2];
                        // The rank is rebuilt as index % 13 + 1 and compared with the number after
                        // "PlayerDouble" in the bet name. Example: a pair at indexes 9 and 22
                        // gives 9 % 13 + 1 = 10, which matches "PlayerDouble10".
                        if (tempnum % 13 + 1 == num)
                        {
                            iswithdouble = true;
                        }
                    }
                }
                else if (Globals.objLastBet.series[i].Contains("BankerDouble"))
                {
                    // Same rule for the banker pair on positions 1 and 3; for example,
                    // "BankerDouble1" wins on a pair whose index % 13 is 0.
                    if (isjodi(inputArray[1], inputArray[3]))
                    {
                        string temp = Globals.objLastBet.series[i];
                        temp = temp.Replace("BankerDouble", string.Empty);
                        int num = int.Parse(temp);
                        int tempnum = inputArray[1] < inputArray[3] ? inputArray[1] : inputArray[3];
                        if (tempnum % 13 + 1 == num)
                        {
                            iswithdouble = true;
                        }
                    }
                }

                // A winning button gets its stake back from the last-bet record before
                // WinInstance, and the blink starts. A losing button goes to LooseInstance.
                if (iswithdouble)
                {
                    button.CurrentBet = Globals.objLastBet.nbet[i];
                    button.WinInstance();
                    m_blink = true;
                }
                else
                {
                    button.LooseInstance();
                }
            }
        }

        // Move animates the won and lost chips away and, through stopMove, resets the table for
        // the next round.
        StartCoroutine("Move");
        Globals.UserMoney = Globals.UserMoney;

    }

    /// <summary>
    /// Clears the current round: stops Move, zeroes the totals and hand texts, empties the win and
    /// lose lists, and removes every button's stake and chip. Controls, undo stacks and card images
    /// are restored only when no auto spins are pending. It always ends by clearing
    /// AutoSpinControler.thisObj.loop, so that object must exist.
    /// </summary>
    public void Reset()
    {
        // Stopping by name works because ShowWinner starts Move by name.
        StopCoroutine("Move");
        TotalBet = 0;
        TotalWin = 0;
        playerTotalText.text = bankerTotalText.text = "0";

        Globals.m_winObj.Clear();
        Globals.m_looseObj.Clear();
        for (int count = 0; count < BetButtonsChilds.Length; count++)
        {
            BetButtonsChilds[count].CurrentBet = 0;
            if (BetButtonsChilds[count].instance != null)
            {
                // The chip is unregistered before it is destroyed, so CoinInstances keeps no
                // destroyed objects.
                CoinInstances.Remove(BetButtonsChilds[count].instance);
                Destroy(BetButtonsChilds[count].instance);
                BetButtonsChilds[count].instance = null;
            }
        }

        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            CoinInstances.Clear();
            Globals.stackBaccaratUndo.Clear();
            Globals.stackBaccaratUndoVal.Clear();
            objInputBlocker.SetActive(false);
            Globals.boolInteractable = true;
            m_doubleUp.gameObject.SetActive(false);

            // Last bet is offered again only when an earlier round left a record.
            if (Globals.objLastBet.series != null)
            {
                lastBetButton.interactable = (true);
                lastBetButton.gameObject.SetActive(true);
            }

            autoButton.interactable = true;
            homeButton.interactable = true;
            autoButton.interactable = true;
            infoButton.interactable = true;

            undoButton.interactable = false;

            autoInputfield.interactable = true;
            ResetSprites();
        }
        AutoSpinControler.thisObj.loop = false;
    }

    /// <summary>
    /// Prepares the card area for a new deal. The chained assignment zeroes angle, cardCount and,
    /// through the property, TotalWin. startTime restarts the card timer, and all twelve card
    /// images (both transforms of the six slots) get blankSprite.
    /// </summary>
    public void ResetSprites()
    {
        int c = angle = cardCount = (int)(TotalWin = 0);

        startTime = Time.time;

        playerTotalText.text = bankerTotalText.text = "0";

        Image img = playerCard1Tranform1.GetComponent<Image>();
        Sprite sprite = blankSprite;
        bankerCard3Tranform2.GetComponent<Image>().sprite = sprite;
        bankerCard3Tranform1.GetComponent<Image>().sprite = sprite;
        bankerCard2Tranform2.GetComponent<Image>().sprite = sprite;
        bankerCard2Tranform1.GetComponent<Image>().sprite = sprite;
        bankerCard1Tranform2.GetComponent<Image>().sprite = sprite;
        bankerCard1Tranform1.GetComponent<Image>().sprite = sprite;
        playerCard3Tranform2.GetComponent<Image>().sprite = sprite;
        playerCard3Tranform1.GetComponent<Image>().sprite = sprite;
        playerCard2Tranform2.GetComponent<Image>().sprite = sprite;
        playerCard2Tranform1.GetComponent<Image>().sprite = sprite;
        playerCard1Tranform2.GetComponent<Image>().sprite = sprite;
        img.sprite = sprite;

    }

    /// <summary>
    /// Commits the current bets. Any nonzero stake below its button's lowerLimit aborts with a
    /// message, clears Globals.timerBetPlaced and resets the auto spinner. Otherwise input is
    /// blocked. For the F, O or T draw types, the controls are locked, the bets are copied into the
    /// last-bet record and sent through Client.clientObj.Submit_Data when Globals.totalBet is
    /// positive. Finally Globals.timerBetPlaced is set, which lets ShowWinner settle the bets.
    /// </summary>
    public void Play()
    {
        if (Globals.totalBet > 0)
        {
            for (int i = 0; i < BetButtonsChilds.Length; i++)
            {
                if (BetButtonsChilds[i].CurrentBet != 0 && BetButtonsChilds[i].CurrentBet < BetButtonsChilds[i].lowerLimit)
                {
                    MessageBox.Show("Lower Limit for " + BetButtonsChilds[i].name + " is " + BetButtonsChilds[i].lowerLimit);
                    Globals.timerBetPlaced = false;
                    AutoSpinControler.thisObj.reset();
                    return;
                }
            }
        }
        objInputBlocker.SetActive(true);
        dealButton.interactable = false;
        deleteBetToggle.isOn = false;

        // History stays usable only in timer mode. Every other control and
        // Globals.boolInteractable is switched off until Reset restores them.
        if (drtype.Contains("F") || drtype.Contains("O") || drtype.Contains("T"))
        {
            clearButton.interactable = autoButton.interactable = homeButton.interactable = autoButton.interactable = undoButton.interactable = lastBetButton.interactable = m_doubleUp.interactable = deleteBetToggle.interactable = Globals.boolInteractable = infoButton.interactable = false;
            if (drtype.Contains("F"))
                historyButton.interactable = true;
            // The record is taken before submission, and ShowWinner later settles from it, so it
            // holds exactly the stakes being sent.
            CreateLastBet();
            if (Globals.totalBet > 0)
            {
                Client.clientObj.Submit_Data(this.gameObject);
            }

            ResetSprites();
        }
        Globals.timerBetPlaced = true;
    }

    /// <summary>
    /// Stores the name and stake of every button with a positive bet into Globals.objLastBet, sized
    /// exactly to that count, with total equal to the array length. With no stakes, the arrays are
    /// empty rather than null.
    /// </summary>
    public void CreateLastBet()
    {
        List<int> index = new List<int>();
        for (int i = 0; i < BetButtonsChilds.Length; i++)
        {
            if (BetButtonsChilds[i].CurrentBet > 0)
            {
                index.Add(i);
            }
        }
        Globals.objLastBet.series = new string[index.Count];
        Globals.objLastBet.nbet = new int[index.Count];

        for (int i = 0; i < index.Count; i++)
        {
            Globals.objLastBet.series[i] = BetButtonsChilds[index[i]].name;
            Globals.objLastBet.nbet[i] = BetButtonsChilds[index[i]].CurrentBet;
        }

        Globals.objLastBet.total = index.Count;
    }

    /// <summary>
    /// Advances the card in slot cardCount by one frame. While the card is more than one unit from
    /// the slot's intermediate transform, it is lerped there from the deck showing its back. Once
    /// it arrives, it turns 10 degrees per frame showing its face. After seven turns, the face is
    /// copied to the end transform, the hand total is updated and cardCount moves on. A -1 entry
    /// skips the slot at once.
    /// </summary>
    void CardAnimation(Transform startTransform, Transform intermediateTransform, Transform endTransform)
    {
        if (inputArray[cardCount] == -1)
        {
            cardCount++;
            return;
        }
        // Every move starts from startTransform, so on the frame after a placement the card jumps
        // back to the deck, because the next slot's target is far away.
        if (Vector3.Distance(animatingCardTranform.localPosition, intermediateTransform.localPosition) <= 1.0f)
        {
            StartCoroutine(CardPlaySound());

            // angle runs 0 to 6 here, one step per frame; each frame also plays or holds the slide
            // sound.
            if (angle <= (angleOfRotation / rotationSpeed))
            {
                animatingCardTranform.Rotate(Vector3.up * rotationSpeed);
                angle++;
                animatingCardTranform.GetComponent<Image>().sprite = cards[inputArray[cardCount]];
            }

            else
            {
                if (cardCount <= inputArray.Length)
                {
                    endTransform.GetComponent<Image>().sprite = cards[inputArray[cardCount]];

                    startTime = Time.time;
                    angle = 0;
                    // Even slots are player cards and odd slots banker cards. Only ranks below 10
                    // add to the shown total, which is kept modulo 10. For example, a player total
                    // of 5 plus index 20 (rank 20 % 13 + 1 = 8) gives 13 % 10 = 3, while a 10 or
                    // court card adds nothing.
                    if (cardCount % 2 == 0)
                    {
                        if ((inputArray[cardCount] % 13) + 1 < 10)
                        {
                            int topBarSize = (inputArray[cardCount] % 13) + 1;
                            // The running totals exist only in the two texts, which is why
                            // ResetSprites writes "0" into them before each deal.
                            topBarSize = int.Parse(playerTotalText.text) + topBarSize;
                            topBarSize = topBarSize % 10;
                            playerTotalText.text = topBarSize.ToString();
                        }
                    }
                    else
                    {
                        if ((inputArray[cardCount] % 13) + 1 < 10)
                        {
                            int topBarSize = (inputArray[cardCount] % 13) + 1;
                            topBarSize = int.Parse(bankerTotalText.text) + topBarSize;
                            topBarSize = topBarSize % 10;
                            bankerTotalText.text = topBarSize.ToString();
                        }
                    }
                    cardCount++;
                }
            }
        }
        else
        {
            // Lowering the flag while moving lets the slide sound start again when this card
            // arrives.
            M_CARDpLAY = false;
            animatingCardTranform.GetComponent<Image>().sprite = cardBackSprite;
            distCovered = (Time.time - startTime);
            // The first card travels for 1 second and later cards for 0.7 seconds.
            if (cardCount == 0)
            {
                fracJourney = distCovered / 1f;
            }
            else
            {
                fracJourney = distCovered / 0.7f;
            }
            animatingCardTranform.localPosition = Vector3.Lerp(startTransform.localPosition, intermediateTransform.localPosition, fracJourney);
            animatingCardTranform.localRotation = Quaternion.Lerp(startTransform.localRotation, intermediateTransform.localRotation, fracJourney);
        }
    }
    /// <summary>
    /// Starts the slide sound when the flag is down and raises the flag one frame later.
    /// CardAnimation starts this coroutine on every frame the card sits at its target.
    /// </summary>
    IEnumerator CardPlaySound()
    {
        if (m_cardSlideSound != null && !M_CARDpLAY)
        {
            GetComponent<AudioSource>().PlayOneShot(m_cardSlideSound);
        }
        yield return null;
        M_CARDpLAY = true;
    }
    /// <summary>
    /// Copies the local position, rotation and scale; BaccartAnimation uses it to return the
    /// animated card to the deck.
    /// </summary>
    void CopyTransform(Transform dst, Transform src)
    {
        dst.localPosition = src.localPosition;
        dst.localRotation = src.localRotation;
        dst.localScale = src.localScale;
    }

    #region undonelastbet


    /// <summary>
    /// Reverses the newest undo entry. An entry with a button takes its amount off that button and
    /// redraws or removes the chip. An entry with a null button is a bulk action whose value
    /// divides every last-bet stake: 1 (from Lastbet) removes each stake in full, and 2 (from
    /// DoubleUpBetHandler) removes half, so 200 becomes 100. The two stacks are popped together, so
    /// entries must be pushed in pairs.
    /// </summary>
    public void Undone()
    {
        if (!Globals.boolInteractable)
            return;

        deleteBetToggle.isOn = false;
        // An empty stack shows a message instead of changing anything.
        if (Globals.stackBaccaratUndo.Count > 0 && Globals.stackBaccaratUndoVal.Count > 0)
        {
            recordedBetButton = Globals.stackBaccaratUndo.Pop();
            recordedChipValue = Globals.stackBaccaratUndoVal.Pop();

            if (recordedBetButton != null && recordedChipValue != 0)
            {
                TotalBet -= recordedChipValue;

                recordedBetButton.CurrentBet -= recordedChipValue;

                if (recordedBetButton.CurrentBet > 0)  //This indicates that the when the users hits the bet button, the value of the bet will be non negative!
                {
                    // A positive remainder keeps a chip: a missing instance is created, parented
                    // under the container and registered; otherwise its sprite and label are
                    // refreshed.
                    if (recordedBetButton.instance == null)
                    {
                        GameObject obj = recordedBetButton.getGameObjectToBeInstantiated();

                        if (recordedBetButton.instance == null)
                        {
                            recordedBetButton.instance = recordedBetButton.Instantiation(obj);
                            recordedBetButton.instance.transform.SetParent(coinInstancesContainer.transform, false);
                            CoinInstances.Add(recordedBetButton.instance);
                        }
                        else
                        {
                            recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = obj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                        }

                        recordedBetButton.instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(recordedBetButton.CurrentBet);
                    }
                    else
                    {
                        GameObject obj = recordedBetButton.getGameObjectToBeInstantiated();
                        recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = obj.transform.Find("ChipImage").GetComponent<Image>().sprite;

                        recordedBetButton.instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(recordedBetButton.CurrentBet);
                    }
                }
                else
                {
                    // A remainder of zero or less is clamped to zero, and the chip is removed.
                    recordedBetButton.CurrentBet = 0;

                    if (recordedBetButton.instance != null)
                    {
                        CoinInstances.Remove(recordedBetButton.instance);
                        Destroy(recordedBetButton.instance);
                        recordedBetButton.instance = null;
                    }
                }
            }
            else
            {

                // temp keeps the divisor from the entry while recordedChipValue is reused for each
                // button's share.
                int temp = recordedChipValue;

                for (int i = 0; i < Globals.objLastBet.total; i++)
                {
                    string series = string.Empty;
                    if (Globals.objLastBet.nbet[i] != 0)
                    {
                        series = Globals.objLastBet.series[i];

                        GameObject go_temp = GameObject.Find("BetButtons/" + series);

                        recordedBetButton = go_temp.GetComponent<BaccaratButtonMouseEvent>();

                        recordedChipValue = recordedBetButton.CurrentBet / temp;

                        if (recordedBetButton != null && recordedChipValue != 0)
                        {
                            recordedBetButton.CurrentBet -= recordedChipValue;

                            TotalBet -= recordedChipValue;

                            // When the table is empty again, last bet is offered and double-up is
                            // hidden, matching the state before Lastbet ran.
                            if (Globals.TotalBet == 0)
                            {
                                lastBetButton.gameObject.SetActive(true);
                                lastBetButton.interactable = true;

                                m_doubleUp.gameObject.SetActive(false);
                                m_doubleUp.interactable = false;
                            }

                            if (recordedBetButton.CurrentBet > 0)  //This indicates that the when the users hits the bet button, the value of the bet will be non negative!
                            {
                                GameObject obj = recordedBetButton.getGameObjectToBeInstantiated();
                                recordedBetButton.instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(recordedBetButton.CurrentBet);
                                if (obj != null)
                                {
                                    recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite = obj.transform.Find("ChipImage").GetComponent<Image>().sprite;
                                }
                            }
                            else
                            {
                                recordedBetButton.CurrentBet = 0;

                                CoinInstances.Remove(recordedBetButton.instance);
                                Destroy(recordedBetButton.instance);
                                recordedBetButton.instance = null;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            MessageBox.Show("Undo Limit Reached!!");
        }


        // With the stacks empty there is nothing left to undo or clear; last bet is enabled only
        // when a record exists.
        if (Globals.stackBaccaratUndo.Count == 0)
        {



            undoButton.interactable = clearButton.interactable = deleteBetToggle.interactable = false;

            if (Globals.objLastBet.series == null)
            {
                lastBetButton.interactable = false;
            }
            else
            {
                lastBetButton.interactable = true;
            }
        }
    }
    #endregion

    #region lastbet
    /// <summary>
    /// Re-places the stakes of the previous round. Outside auto spins, it first calls Reset and
    /// then offers undo and double-up instead of last bet. A first pass checks each button's
    /// upperLimit and sums the stakes. Only when no limit is exceeded and the sum fits
    /// Globals.UserMoney are the stakes added, each with a new chip, followed by a (null, 1) undo
    /// entry.
    /// </summary>
    public void Lastbet()
    {

        // Returns only when input is locked and no auto spins are pending, so during auto spins
        // this runs even while input is locked.
        if (!Globals.boolInteractable && AutoSpinControler.thisObj.spin == 0)
            return;

        if (Globals.objLastBet.series == null)
        {
            Globals.Server_Error = "No Last Bet Available!!";
            MessageBox.Show("No Last Bet Available!!");
            return;
        }

        lastBetButton.interactable = false;

        if (AutoSpinControler.thisObj.spin == 0)
        {
            Reset();

            lastBetButton.gameObject.SetActive(false);
            undoButton.interactable = true;
            m_doubleUp.gameObject.SetActive(true);
            m_doubleUp.interactable = true;
        }

        // Deal is enabled straight away unless the auto-spin window is open.
        if (AutoSpinControler.thisObj != null && !AutoSpinControler.thisObj.window.activeSelf)
        {
            dealButton.interactable = true;
        }

        int total_bet = 0;

        int i = 0;
        for (i = 0; i < Globals.objLastBet.total; i++)
        {
            if (Globals.objLastBet.nbet[i] != 0)
            {
                string fullSeries;
                string series = Globals.objLastBet.series[i];

                char[] cr = series.ToCharArray();

                bool flag = false;

                switch (cr[0])
                {
                    case 'P':
                        series = "Player";
                        break;
                    case 'B':
                        series = "Banker";
                        break;
                    case 'T':
                        series = "Tie";
                        break;
                    case 'D':
                        series = "AnyDoublePlayer";
                        break;
                    case 'E':
                        series = "AnyDoubleBanker";
                        break;
                    case 'F':
                        series = "PlayerDouble";
                        flag = true;
                        break;
                    case 'G':
                        series = "BankerDouble";
                        flag = true;
                        break;
                }

                if (flag)
                {
                    switch (cr[2])
                    {
                        case 'T':
                            fullSeries = series + "10";
                            break;
                        case 'J':
                            fullSeries = series + "11";
                            break;
                        case 'Q':
                            fullSeries = series + "12";
                            break;
                        case 'K':
                            fullSeries = series + "13";
                            break;
                        default:
                            fullSeries = series + cr[2].ToString();
                            break;
                    }

                    series = fullSeries;
                }

                // Buttons are looked up by the stored name. A stake that would pass upperLimit
                // breaks the loop early, leaving i short of the series length.
                GameObject temp = GameObject.Find("BetButtons/" + Globals.objLastBet.series[i]);
                if (temp != null)
                {
                    recordedBetButton = temp.GetComponent<BaccaratButtonMouseEvent>();
                    recordedChipValue = Globals.objLastBet.nbet[i];
                    total_bet = total_bet + recordedChipValue;
                    if (recordedBetButton != null && recordedChipValue != 0 && (recordedBetButton.upperLimit < recordedBetButton.CurrentBet + recordedChipValue
                        || recordedBetButton.CurrentBet + recordedChipValue > recordedBetButton.upperLimit))
                    {
                        break;
                    }
                }
            }
        }
        // Balance is checked first, so a low balance is reported even when a limit was also hit.
        if (total_bet <= Globals.UserMoney)
        {
            // i reaches the series length only when the first pass never broke, which relies on
            // total matching that length.
            if (i == Globals.objLastBet.series.Length)
            {
                for (i = 0; i < Globals.objLastBet.series.Length; i++)
                {
                    if (Globals.objLastBet.nbet[i] != 0)
                    {
                        string series = Globals.objLastBet.series[i];

                        GameObject temp = GameObject.Find("BetButtons/" + series);
                        if (temp != null)
                        {
                            recordedBetButton = temp.GetComponent<BaccaratButtonMouseEvent>();
                            recordedChipValue = Globals.objLastBet.nbet[i];

                            if (recordedBetButton != null && recordedChipValue != 0)
                            {
                                recordedBetButton.CurrentBet = recordedBetButton.CurrentBet + recordedChipValue;
                                TotalBet = TotalBet + recordedChipValue;

                                // Each stake gets a newly instantiated chip, which is parented
                                // under the container and registered in CoinInstances.
                                recordedBetButton.instance = recordedBetButton.Instantiation(recordedBetButton.getGameObjectToBeInstantiated());

                                if (recordedBetButton.instance != null)
                                {
                                    recordedBetButton.instance.transform.SetParent(coinInstancesContainer.transform, false);
                                    recordedBetButton.instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(recordedBetButton.CurrentBet);
                                    CoinInstances.Add(recordedBetButton.instance);
                                }
                            }
                        }
                    }
                }
                // A (null, 1) entry tells Undone to remove each last-bet stake in full.
                Globals.stackBaccaratUndo.Push(null);
                Globals.stackBaccaratUndoVal.Push(1);
            }
            else
            {
                Globals.Server_Error = "You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag;
                MessageBox.Show(Globals.Server_Error);
            }
        }
        else
        {
            Globals.Server_Error = "Low Balance!!";
            MessageBox.Show(Globals.Server_Error);
        }
    }
    #endregion

    #region LoadHistory

    /// <summary>
    /// Fills the history panel with rows for the Globals.listHistory entries from startHistoryindex
    /// up to, but not including, endHistoryindex; it does nothing while input is locked. Each row
    /// gets the draw time, transaction id, date, the stake scaled by Globals.BaccaratMrp, the win
    /// and the balance change. Settled rows also get the six cards and both hand totals.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        if (Globals.boolInteractable)
        {
            int oldTime = 0;
            int newTime = 0;
            int nextTime = 0;
            double grandtotalbet = 0;
            double grandtotalwin = 0;
            bool isWinHigh = false;
            char[] cres, cseries;
            int num = 0, temp = 0;
            for (int i = startHistoryindex; i < endHistoryindex; i++)
            {
                string temppd = string.Empty;

                isWinHigh = false;
                GameObject tempelement = null;

                num = 0;

                // Globals.isrolling 0 selects objElement; any other value selects m_objElementRc,
                // whose optional Rolling cell is filled below.
                if (Globals.isrolling == 0)
                    tempelement = Instantiate(objElement);
                else
                    tempelement = Instantiate(m_objElementRc);
                // For a banker bet on a banker win, the banker cards at positions 1, 3 and 5 are
                // summed until the first -1. Each index is reduced modulo 13 by repeated
                // subtraction and increased by one, ranks above 10 count 0, and the sum is reduced
                // modulo 10 only once it is above 10. A total of 6, such as indexes 2 and 15 (3 +
                // 3), highlights the row in yellow.
                for (int j = 0; j < Globals.listHistory[i].nooftupple; j++)
                {
                    cres = Globals.listHistory[i].result.ToCharArray();
                    temppd = Globals.listHistory[i].series[j];
                    cseries = temppd.ToCharArray();

                    if (cseries[0] == 'B' && cres[0] == 'B')
                    {
                        for (int k = 1; k < 6; k += 2)
                        {
                            if (Globals.listHistory[i].resultArray[k] != -1)
                            {
                                temp = Globals.listHistory[i].resultArray[k];

                                while (temp >= 13)
                                {
                                    temp -= 13;
                                }

                                temp += 1;

                                if (temp > 10)
                                    temp = 0;

                                num += temp;

                                if (num > 10)
                                {
                                    num %= 10;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }

                        if (num == 6)
                        {
                            isWinHigh = true;
                        }
                    }
                }
                // Rows are inserted at sibling index 0, so each later index appears above the
                // earlier ones.
                tempelement.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
                tempelement.transform.SetSiblingIndex(0);
                // The opening balance appears on the first entry and on any entry whose draw time
                // differs from the previous one. Draw times are compared as integers after
                // removing colons, so "10:30" becomes 1030.
                if (i == 0)
                {
                    tempelement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
                }
                else if (i <= Globals.listHistory.Count - 1)
                {
                    //Current time
                    temppd = Globals.listHistory[i].play_draw;
                    temppd = temppd.Replace(":", string.Empty);
                    newTime = Convert.ToInt32(temppd);

                    //Previous time
                    temppd = Globals.listHistory[i - 1].play_draw;
                    temppd = temppd.Replace(":", string.Empty);
                    oldTime = Convert.ToInt32(temppd);

                    if (newTime == oldTime)
                    {
                        tempelement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        tempelement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
                    }
                }
                else
                {
                    tempelement.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                }

                // The closing balance appears on the last entry and on any entry whose next entry
                // has a different draw time; the first branch keeps i + 1 in range.
                if (i == Globals.listHistory.Count - 1)
                {
                    tempelement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
                }
                else if (i >= 0)
                {
                    //Current time
                    temppd = Globals.listHistory[i].play_draw;
                    temppd = temppd.Replace(":", string.Empty);
                    newTime = Convert.ToInt32(temppd);

                    //Next time
                    temppd = Globals.listHistory[i + 1].play_draw;
                    temppd = temppd.Replace(":", string.Empty);
                    nextTime = Convert.ToInt32(temppd);
                    if (newTime == nextTime)
                    {
                        tempelement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        tempelement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
                    }
                }
                else
                {
                    tempelement.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                }

                tempelement.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
                tempelement.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
                tempelement.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
                // The stored stake is parsed as a float and multiplied by Globals.BaccaratMrp for
                // display.
                double totalbet = float.Parse(Globals.listHistory[i].total_bet) * Globals.BaccaratMrp;
                grandtotalbet += totalbet;
                tempelement.transform.Find("TotalBet").GetComponentInChildren<Text>().text = totalbet.ToString();
                tempelement.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
                tempelement.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
                if (tempelement.transform.Find("Rolling") != null)
                {
                    tempelement.transform.Find("Rolling").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
                }
                if (isWinHigh)
                {
                    tempelement.transform.Find("ClosingBalance").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("OpeningBalance").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("PlayDraw").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("TransactionID").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("Date").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("TotalBet").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("TotalWin").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    tempelement.transform.Find("BalanceChange").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    if (tempelement.transform.Find("Rolling") != null)
                    {
                        tempelement.transform.Find("Rolling").GetComponent<Image>().color = UnityEngine.Color.yellow;
                    }
                }

                // Only settle transactions show cards. A win that does not parse as an integer
                // leaves the running sum unchanged.
                if (Globals.listHistory[i].trantype == (int)Globals.Trans_Type.TT_SETTLE)
                {
                    try
                    {
                        grandtotalwin += Convert.ToInt32(Globals.listHistory[i].total_win);
                    }
                    catch (Exception)
                    {
                        grandtotalwin = grandtotalwin;
                    }

                    char[] cr = Globals.listHistory[i].result.ToCharArray();
                    int[] array = Globals.listHistory[i].resultArray;
                    print(tempelement.transform.GetChild(8).name + ">" + tempelement.transform.GetChild(8).GetChild(0).name);
                    // The first child of child 8 holds the player and banker card groups, in that
                    // order.
                    Transform Player = tempelement.transform.GetChild(8).GetChild(0).GetChild(0);
                    Transform Banker = tempelement.transform.GetChild(8).GetChild(0).GetChild(1);
                    print("Player = " + Player + "Banker = " + Banker);
                    int m = 1, playertemp = 0, banekrtemp = 0;
                    // k also increases inside the body, so each pass reads a player card at an
                    // even index and the banker card right after it, filling slots 1 to 3; a -1
                    // leaves its slot as it is. Totals follow the rule in CardAnimation: only
                    // ranks below 10 add, modulo 10.
                    for (int k = 0; k < 6; k++)
                    {
                        if (array[k] != -1)
                        {
                            Player.Find("Player " + m).GetComponent<Image>().sprite = cards[array[k]];
                            if ((array[k] % 13) + 1 < 10)
                            {
                                playertemp += (array[k] % 13) + 1;
                                playertemp = playertemp % 10;
                            }
                        }
                        k++;
                        if (array[k] != -1)
                        {
                            Banker.Find("Banker " + m).GetComponent<Image>().sprite = cards[array[k]];
                            if ((array[k] % 13) + 1 < 10)
                            {
                                banekrtemp += (array[k] % 13) + 1;
                                banekrtemp = banekrtemp % 10;
                            }
                        }
                        m++;
                    }
                    tempelement.SetActive(true);
                    Player.Find("PLAYERText").GetComponent<Text>().text = "P    " + playertemp;
                    Banker.Find("BANKERText").GetComponent<Text>().text = "B    " + banekrtemp;

                }
                // The detail scripts on the bet and win cells both receive the transaction id
                // parsed as an integer.
                tempelement.transform.Find("TotalBet").GetComponent<BaccaratHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
                tempelement.transform.Find("TotalWin").GetComponent<BaccaratHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            }
            // The footer totals come from Globals.grandbet and Globals.grandwin, with the bet
            // scaled by Globals.BaccaratMrp.
            GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.BaccaratMrp).ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
    }
    #endregion 

    #region info
    /// <summary>
    /// Fills the eight payout lines of the info panel as "1 : " plus the payout minus one; for
    /// example, a payout of 2 reads "1 : 1". Each payout goes through its string form into a double
    /// first. The info window is then opened.
    /// </summary>
    public void OpenInfo()
    {
        objInfo.transform.GetChild(0).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_PlayerPay.ToString()) - 1);
        objInfo.transform.GetChild(1).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_BankerPay.ToString()) - 1);
        objInfo.transform.GetChild(2).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_BankerPayWintotal6.ToString()) - 1);
        objInfo.transform.GetChild(3).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_TiePay.ToString()) - 1);
        objInfo.transform.GetChild(4).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_ADPlayerPay.ToString()) - 1);
        objInfo.transform.GetChild(5).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_ADBankerPay.ToString()) - 1);
        objInfo.transform.GetChild(6).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_PDPlayerPay.ToString()) - 1);
        objInfo.transform.GetChild(7).GetComponent<Text>().text = "1 : " + (Convert.ToDouble(Globals.B_PDBankerPay.ToString()) - 1);
        objInfoWindow.SetActive(true);
    }

    public void CloseInfo()
    {
        objInfoWindow.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Leaves the table. All ten chip flags are switched back on and the clock coroutine is
    /// stopped. Bets, undo stacks, the last-bet record, the result and history lists and the totals
    /// are cleared, and the game number and level are set to -1. The lobby scene is then loaded,
    /// the broadcast receiver is restarted, and BaccaratStarted is cleared, which also silences the
    /// countdown clip loops. Reset runs before the last-bet record is replaced, so it still sees
    /// the old record.
    /// </summary>
    private void ExittoLobby()
    {
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true ,true};

        Exit = true;

        StopCoroutine("UpdateServerTime");
        Globals.BaccaratResultList.Clear();
        Reset();
        ResetSprites();
        Globals.stackBaccaratUndo.Clear();
        Globals.stackBaccaratUndoVal.Clear();
        Globals.objLastBet = new Globals.lastbet_struct();

        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.DrawTimeArray = null;
        Globals.TotalBet = 0.0f;
        Globals.TotalWin = 0.0f;
        Globals.CurrentGameNumber = -1;

        foreach (Toggle t in m_toggleChips)
        {
            t.isOn = false;
        }




        Globals.currentGameLevel = -1;

        // SceneManager.LoadScene completes in a later frame, so the lines after it still run in
        // this scene.
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.BaccaratStarted = false;
    }
    /// <summary>
    /// Plays the no-more-bets clip on the first AudioSource; Countdown calls it when the last five
    /// seconds begin.
    /// </summary>
    public void PlayNoMoreBets()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }

    /// <summary>
    /// Deals the round's cards. It shows the transaction id when a bet was placed, locks the
    /// auto-spin input and the home button, and picks the card array for the draw type. Then, once
    /// per frame, it hands the slot in cardCount to CardAnimation in the deal order player 1,
    /// banker 1, player 2, banker 2, player 3, banker 3.
    /// </summary>
    public IEnumerator BaccartAnimation()
    {
        if (txttranid != null)
        {
            if (Globals.TotalBet > 0)
            {
                txttranid.text = Client.clientObj.trans_id.ToString();
            }
            else
            {
                txttranid.text = string.Empty;
            }
        }
        autoInputfield.interactable = false;
        // Selecting the root object moves the UI focus away from the auto-spin field.
        VirtualKeybourdScript.current.SetSelectedGameObject(this.transform.root.gameObject);
        homeButton.interactable = false;

        if (drtype.Contains("F"))
        {
            inputArray = Globals.BaccaratTimerResultArray;
        }
        else if (drtype.Contains("O"))
        {
            inputArray = Globals.BaccaratSpinResultArray;
        }

        // For a six-card array, the loop runs until cardCount reaches 7. Slot 6 hits the default
        // case once, which returns the card to the deck, shows the winner and steps past the end.
        while (cardCount < inputArray.Length + 1)
        {
            yield return new WaitForEndOfFrame();

            switch (cardCount)
            {
                case 0:
                    CardAnimation(cardTranform, playerCard1Tranform1, playerCard1Tranform2);
                    break;
                case 1:
                    CardAnimation(cardTranform, bankerCard1Tranform1, bankerCard1Tranform2);
                    break;
                case 2:
                    CardAnimation(cardTranform, playerCard2Tranform1, playerCard2Tranform2);
                    break;
                case 3:
                    CardAnimation(cardTranform, bankerCard2Tranform1, bankerCard2Tranform2);
                    break;
                case 4:
                    CardAnimation(cardTranform, playerCard3Tranform1, playerCard3Tranform2);
                    break;
                case 5:
                    CardAnimation(cardTranform, bankerCard3Tranform1, bankerCard3Tranform2);
                    break;
                default:
                    CopyTransform(animatingCardTranform, cardTranform);
                    animatingCardTranform.GetComponent<Image>().sprite = cardBackSprite;
                    ShowWinner();
                    cardCount++;
                    break;
            }
        }
    }

    /// <summary>
    /// Runs every frame in the timer flow and shows the remaining time as whole seconds; for
    /// example, 0 h 1 min 5 s shows 65. Between 15 and 6 seconds it starts the warning clip loop
    /// once. Between 5 and 1 seconds it closes history and info, locks input, plays the
    /// no-more-bets clip, and either calls Play for a placed bet or clears Globals.timerBetPlaced.
    /// It then starts the final clip loop once.
    /// </summary>
    public IEnumerator Countdown()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            countDownText.text = Globals.GetRemainingTime();
            counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
            countDownText.text = counter.ToString();
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
            {
                boolclipUnder15 = false;
                StartCoroutine("PlayClipUnder15");
            }
            if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
            {
                if (GameObject.Find("HistoryDetail(Clone)") != null)
                {
                    Destroy(GameObject.Find("HistoryDetail(Clone)"));
                }
                History.m_history.CloseButtonClick();
                mainScript.infoButton.interactable = mainScript.homeButton.interactable = mainScript.autoButton.interactable = false;
                if (objInfoWindow.activeSelf)
                {
                    mainScript.CloseInfo();
                }
                // Re-arms the 15-second clip for the next draw.
                boolclipUnder15 = true;
                PlayNoMoreBets();
                deleteBetToggle.isOn = false;
                Globals.boolInteractable = false;
                if (Globals.TotalBet > 0)
                {
                    GetComponent<BaccaratMainScript>().Play();
                }
                else
                {
                    Globals.timerBetPlaced = false;
                }
                boolclipUnder5 = false;
                StartCoroutine("PlayClipUnder5");
            }
            // At zero the 5-second guard is re-armed; the final block fires only if some frame
            // sees 1 to 5 seconds left.
            if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
            {
                boolclipUnder5 = true;
            }
            // The label turns red at 5 seconds or less and yellow at 15 or less. These checks look
            // only at minutes and seconds, not hours.
            if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0)
            {
                this.countDownText.color = UnityEngine.Color.red;
            }
            else if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0)
            {
                this.countDownText.color = UnityEngine.Color.yellow;
            }
            else
            {
                this.countDownText.color = UnityEngine.Color.white;
            }
        }
    }

    /// <summary>
    /// Hides the banner three seconds after ShowWinner starts this coroutine.
    /// </summary>
    IEnumerator HideWinner()
    {
        yield return new WaitForSeconds(3);
        objWinner.SetActive(false);
    }

    /// <summary>
    /// Plays the warning clip once per second, ten times. Ticks while Globals.BaccaratStarted is
    /// false still count but make no sound.
    /// </summary>
    IEnumerator PlayClipUnder15()
    {
        int countUner15 = 0;
        while (countUner15 < 10)
        {
            if (Globals.BaccaratStarted)
            {
                GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            }
            countUner15++;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Works like the 15-second loop, five times with the 5-second clip.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {
        int countUner5 = 0;
        while (countUner5 < 5)
        {
            if (Globals.BaccaratStarted)
            {
                GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            }
            countUner5++;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Waits until the end of the frame, lets Globals pick the minimum coin, then copies
    /// Globals.m_chipON_OFF into the chip toggles. It clears every selected-chip toggle and turns
    /// on the one at Globals.m_selectedChipIndex, taking its value from Globals.m_Chipvalue; -1
    /// leaves none selected. Both toggle arrays need at least as many entries as m_chipON_OFF.
    /// </summary>
    IEnumerator M_chipCall()
    {
        yield return new WaitForEndOfFrame();
        Globals.selectMinimumCoin();

        for (int i = 0; i < Globals.m_chipON_OFF.Length; i++)
        {
            m_toggleChips[i].isOn = Globals.m_chipON_OFF[i];
            m_toggleSelectedChips[i].isOn = false;
        }

        if (Globals.m_selectedChipIndex != -1)
        {
            m_toggleSelectedChips[Globals.m_selectedChipIndex].isOn = true;
            chipSelected = Globals.m_Chipvalue[Globals.m_selectedChipIndex];
        }
        StartCoroutine(BaccaratChipScript.obj.ChipUpdate(true));
    }

    /// <summary>
    /// Turns every chip toggle off when the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        foreach (Toggle t in m_toggleChips)
        {
            t.isOn = false;
        }
    }

    /// <summary>
    /// Ends a round after the chip animation. It hides the win highlights, resyncs the chips, and
    /// after 0.2 seconds clears the transaction id, calls Reset, asks for the last draw and
    /// restarts the broadcast receiver.
    /// </summary>
    IEnumerator stopMove()
    {
        m_playerWinSpr.gameObject.SetActive(false);
        m_bankerWinSpr.gameObject.SetActive(false);
        StartCoroutine(M_chipCall());
        yield return new WaitForSeconds(0.2f);
        txttranid.text = string.Empty;
        Reset();
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
    }

    /// <summary>
    /// While m_blink is set, a new Globals.ColorCount coroutine is started every frame.
    /// </summary>
    private void Update()
    {
        if (m_blink)
            StartCoroutine(Globals.ColorCount(m_blink));
    }

    /// <summary>
    /// Animates the settled chips after a three-second pause. With nothing to move, or while
    /// Globals.ecount is nonzero, it only waits and starts stopMove. Otherwise it steps about every
    /// 0.01 s: losing chips fly above the top edge first, then winning chips fly to the lower left.
    /// When the last group arrives, stopMove is started.
    /// </summary>
    IEnumerator Move()
    {
        if (Globals.m_looseObj.Count == 0 && Globals.m_winObj.Count == 0 || Globals.ecount != 0)
        {
            yield return new WaitForSeconds(3);
            StartCoroutine("stopMove");
        }
        else
        {
            yield return new WaitForSeconds(3);
            while (Globals.m_looseObj.Count != 0 || Globals.m_winObj.Count != 0)
            {

                yield return new WaitForSeconds(0.01f);
                lastBetButton.interactable = false;

                int win_last = 0, loos_last = 0, j = 0, i = 0;
                float m_width = Screen.currentResolution.width;
                float m_height = Screen.currentResolution.height;

                float Firstdistance = 0, enddistance = 0, FracFirstJourney = 0, FracLastJourney = 0;

                // Targets are scaled from a 1920 x 1080 layout. At 1920 x 1080, losing chips head
                // to (1000, 1280) and winning chips to (110, 80); at 1280 x 720, these become
                // about (667, 853) and (73, 53).
                float canFistYVal = m_height + 200 * (m_height / 1080);
                float canEndYVal = 80 * (m_height / 1080);

                float canFirstXval = 1000 * (m_width / 1920);
                float canEndXVAl = 110 * (m_width / 1920);

                Vector3 canEnd = new Vector3(canEndXVAl, canEndYVal, 0);
                Vector3 canFirst = new Vector3(canFirstXval, canFistYVal, 0);

                // Each pass sets the first child of every winning chip to the current blink state.
                foreach (Globals.WinObjs o in Globals.m_winObj)
                {
                    o.WinObj.transform.GetChild(0).gameObject.SetActive(m_blink);
                }

                        // Winners wait until this list is emptied, because their branch below is
                        // an else.
                        if (Globals.m_looseObj.Count > 0)
                        {
                            loos_last = 0;
                            for (j = 0; j < Globals.m_looseObj.Count; j++)
                            {
                                if (Globals.m_looseObj[j].LooseObj != null)
                                {
                                    Firstdistance = Vector3.Distance(Globals.m_looseObj[j].LooseObj.transform.position, canFirst);
                                    // The fraction is speed times frame time over the remaining
                                    // distance, so each chip moves about m_sped * deltaTime units
                                    // per step; Lerp clamps at the target.
                                    FracFirstJourney = (Globals.m_looseObj[j].m_sped * Time.deltaTime) / Firstdistance;
                                    Globals.m_looseObj[j].LooseObj.transform.position = Vector3.Lerp(Globals.m_looseObj[j].LooseObj.transform.position, canFirst, FracFirstJourney);
                                    // A losing chip counts as arrived within one unit below the
                                    // target height, and a destroyed one counts as arrived at
                                    // once.
                                    if (Globals.m_looseObj[j].LooseObj.transform.position.y > canFistYVal - 1.00f)
                                    {
                                        loos_last = loos_last + 1;
                                    }
                                }
                                else
                                {
                                    loos_last = loos_last + 1;
                                }

                                if (loos_last == Globals.m_looseObj.Count)
                                {
                                    // Emptying the lose list lets the next pass move the winners;
                                    // with no winners, the round ends here.
                                    Globals.m_looseObj.Clear();
                      
                        if (Globals.m_winObj.Count == 0)
                                    {
                                        StartCoroutine("stopMove");
                                    }
                                }
                            }
                        }
                        else if (Globals.m_winObj.Count > 0)
                        {
                            win_last = 0;
                            for (i = 0; i < Globals.m_winObj.Count; i++)
                            {
                                if (Globals.m_winObj[i].WinObj != null)
                                {
                                    enddistance = Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position, canEnd);
                                    FracLastJourney = (Globals.m_winObj[i].m_sped * Time.deltaTime) / enddistance;
                                    Globals.m_winObj[i].WinObj.transform.position = Vector3.Lerp(Globals.m_winObj[i].WinObj.transform.position, canEnd, FracLastJourney);
                                    // A winning chip counts as arrived once its rounded x reaches
                                    // the rounded target x.
                                    if (System.Convert.ToInt32(Globals.m_winObj[i].WinObj.transform.position.x) <= System.Convert.ToInt32(canEndXVAl))
                                    {
                                        win_last = win_last + 1;
                                    }
                                    // When every winning chip has arrived, the blink stops and the
                                    // round ends through stopMove.
                                    if (win_last == Globals.m_winObj.Count)
                                    {
                                        Globals.m_winObj.Clear();
                                        m_blink = false;
                                        StartCoroutine("stopMove");
                                    }
                                }
                            }
                        }
            
            }
        }
    }
    /// <summary>
    /// True when a last-bet record with at least one stake amount exists.
    /// </summary>
    public bool isLastBetAvailable()
    {
        if (Globals.objLastBet.nbet != null && Globals.objLastBet.nbet.Length > 0)
            return true;
        return false;
    }


}
