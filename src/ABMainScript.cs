/*
 * Runs an Andar Bahar table scene in Unity. Start wires the buttons, and bets on the bet buttons
 * are tracked in static lists keyed by each button's child name. On spin, the current bets are
 * copied into previousCartList, so last bet, double up and the 'L' undo entry can replay or scale
 * that round, and undostack records each change for Undone. ShowWinner marks won and lost bets
 * through CheckWin, then Move flies those chips off screen and stopMove clears the table and calls
 * Globals.GetLastDraw. ResultBar and both history loaders turn result strings into card sprites
 * from a suit offset plus a rank. Much of the behaviour branches on FileReader.m_fileReader.m_id,
 * where layout 2 uses ABCardSwapScript3 and its own UI paths.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using Kimaya;
using UnityEngine.EventSystems;

public class ABMainScript : MonoBehaviour
{
    public Canvas canvasmain;
    public GameObject objServerTime;
    public Button historyButton, infoButton;
    public GameObject objInfoWindow, objInfo;
    public Button infoCloseButton;
    public Button homeButton, undoButton, spinButton, clearButton, lastBetButton;
    /// <summary>
    /// Static, so the chip choice and running bet survive between instances and can be read from
    /// other scripts without a reference.
    /// </summary>
    public static int chipSelected = 0, totalBet = 0;
    public GameObject[] chips;
    /// <summary>
    /// Ten slots that Start fills from the scene's chips array with Array.Copy. A chips array
    /// longer than ten makes that copy throw an ArgumentException.
    /// </summary>
    public static GameObject[] chipsPrefab = new GameObject[10];
    /// <summary>
    /// One ABCart per bet button that currently holds a bet, matched by cartObject, the child name
    /// looked up under betButtons. AddToCart replaces an existing entry with the same name instead
    /// of adding a duplicate.
    /// </summary>
    public static List<ABCart> cartList = new List<ABCart>();
    /// <summary>
    /// Deep copy of cartList taken at each spin. It is the source for last bet, double up and the
    /// 'L' undo step, and BackToMenu is the only place here that empties it.
    /// </summary>
    private static List<ABCart> previousCartList = new List<ABCart>();
    public static List<ABCart> m_winList = new List<ABCart>();
    public static Vector2 tootlTipPosition = new Vector2(0, 0);
    public static Vector2 tooltipsize = new Vector2(175, 90);
    public static List<GameObject> CoinInstances = new List<GameObject>();
    /// <summary>
    /// Each entry is tagged 'A', 'R' or 'L', and Undone reverses it. 'L' entries carry a divisor in
    /// cartItem.betamt instead of an amount.
    /// </summary>
    public static Stack<Undo> undostack = new Stack<Undo>();
    /// <summary>
    /// Draw type: a value containing "F" shows the countdown timer and one containing "O" shows the
    /// play button. OnClickSpinHandler ignores spins unless one of the two is present.
    /// </summary>
    public static string drtype = string.Empty;
    public static bool updateResult = false;
    public static List<GameObject> m_looseObj = new List<GameObject>();
    public Text balanceText, totalBetText, winText;
    public static double win;
    /// <summary>
    /// Set in Start, so it refers to the last ABMainScript whose Start has run.
    /// </summary>
    public static ABMainScript mainScriptObj;
    /// <summary>
    /// Filled in Start with every ABMouseEventScript under betButtons. Limit checks, resets and
    /// glows iterate this array.
    /// </summary>
    public ABMouseEventScript[] betButtonsChilds;
    public GameObject betButtons;
    public GameObject playScheampanel;
    public RectTransform settingsMask;
    int index, i;
    [SerializeField]
    private float M_TIMERWinSprites;
    #region minmaxrange
    public static int level = 0;

    public GUISkin myGUI;
    
    public static bool showToolTip = false;
    public static string tooltipTxt = "";
    public Toggle deleteBetToggle;

    public static bool deleteBetFlag = false;
    public static bool Exit = false;

    public Image TableOverlay;
    #endregion
    public static string massage = string.Empty;

    public GameObject massageBox;
    public GameObject main;
    
   
    public Button m_doubleUp;
    public GameObject objPlay;
    public GameObject objCountdownTimer;
    public Toggle[] m_toggleChips, m_toggleSelectedChips;
    public GameObject objWinner;
    public Sprite[] winnerSprite;
    public GameObject objResultPanel, m_balanceObj, m_middlePannel;
    public GameObject objResultElement;
    bool m_showGlow;
    bool m_chipCall;
    public List<Image> m_winSprites = new List<Image>();
    public Canvas m_canvas;
    public Image screnOverlay;
    public Sprite winandarcard, winbaharcard;
    public Text txtplayerid, txttranid;
    public AudioClip andarWinSound, baharWinSound;
    AudioSource winAudio;
    public GameObject[] m_winTextSpriteArray;
    public GameObject m_winTextSpriteParent;
    public Button autoButton;
    public InputField autoInputField;
    bool m_blink;
    public Animator m_winAnim;
    bool m_winTextGlow;
    /// <summary>
    /// Local position of the win text sprite, recorded in Start outside layout 2. CheckWin puts the
    /// sprite back here for Andar and shifts it down from here for Bahar.
    /// </summary>
    Vector3 m_prevWinTextSpriteParentPos;
    public string historywinpath;
    public GameObject letestbet;
    public Sprite standSprite, ASprite, BSprite;
    public Text m_min, m_max;
    public Text singleMin, singleMax, abMin, abMax, cardMin, cardMax, colorMin, colorMax, sevenmin, sevenMax;

    private void Awake() {
    }

    /// <summary>
    /// Sets up the scene state every other method depends on. It registers this instance, resets
    /// totals, fills chipsPrefab and betButtonsChilds, and sets the starting interactable states.
    /// It also starts the server clock coroutine.
    /// </summary>
    void Start()
    {
        Client.clientObj.trans_id = 0;
        print(Globals.m_gameName[Globals.m_gameIndex] + "gamename");
        #region ResultColor
        // Colours are given as 0–255 channel values divided by 255, because Color expects 0–1. For
        // example, 248f/255 is about 0.97.
        Globals.onColor = new Color(255f / 255, 248f / 255, 0/255f, 1);
        Globals.offColor = new Color(255f / 255, 0/255f, 0/255f, 1);
        #endregion
        #region minmax

        // Limit labels are filled only when all ten are assigned, so a layout missing any of them
        // skips the whole block.
        if (singleMin != null && singleMax != null
            && abMin != null && abMax != null && cardMin != null && cardMax != null
            && colorMin != null && colorMax != null && sevenmin != null && sevenMax != null)
        {
            singleMin.text = "Min: " + Globals.AB_MinPCardValue;
            singleMax.text = "Max: " + Globals.AB_MaxPCardValue;
            abMin.text = "Min: " + Globals.AB_MinABValue;
            abMax.text = "Max: " + Globals.AB_MaxABValue;
            cardMin.text = "Min: " + Globals.AB_MinCardTypeValue;
            cardMax.text = "Max: " + Globals.AB_MaxCardTypeValue;
            colorMin.text = "Min: " + Globals.AB_MinColorValue;
            colorMax.text = "Max: " + Globals.AB_MaxColorValue;
            sevenmin.text = "Min: " + Globals.AB_MinSevenCardValue;
            sevenMax.text = "Max: " + Globals.AB_MaxSevenCardValue;

        }
        #endregion
        Globals.m_timerOff = 0.0f;
        Globals.m_timeron = 0.0f;
        Globals.m_blnk = true;
        Globals.m_blinkOn = false;
        Globals.m_blinkOff = true;
        VirtualKeybourdScript.current = EventSystem.current;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        mainScriptObj = this;
        Globals.totalBettext = totalBetText;
        Globals.totalWinText = winText;
        Globals.balanceText = balanceText;
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        Exit = false;
        infoButton.onClick.AddListener(() => { openInformation(); });
        objInfo.SetActive(false);
        infoCloseButton.onClick.AddListener(() => { closeInformation(); });
        homeButton.onClick.AddListener(() => { BackToMenu(); });
        clearButton.onClick.AddListener(() => { Clear(); });
        m_doubleUp.onClick.AddListener(() => { DoubleUpBetHandler() ; });
        lastBetButton.onClick.AddListener(() => { OnClickLastBet(); });
        Globals.UserMoney = Globals.UserMoney;
        Globals.TotalBet = 0;
        Globals.TotalWin = 0;
        undoButton.interactable = false;
        // Copies only chips.Length elements. Any chipsPrefab slots past that keep whatever an
        // earlier scene left in them.
        System.Array.Copy(chips, chipsPrefab, chips.Length);
        DeleteBetFlag = false;
        deleteBetToggle.onValueChanged.AddListener((a) => {
            DeleteBetToggleValueChanged(deleteBetToggle);
        });
        // The draw data is fetched before drtype is tested just below, and the branches read
        // drtype only as it stands at that point.
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        if (drtype.Contains("F"))
        {
            objCountdownTimer.SetActive(true);
            objPlay.SetActive(false);
        }
        else if (drtype.Contains("O"))
        {
            objPlay.SetActive(true);
            objCountdownTimer.SetActive(false);
        }
        autoButton.gameObject.SetActive(true);
        txtplayerid.text = "PlayerId: " + Globals.machine;
        m_chipCall = true;
         // Builds the result strip once at start. Later calls to ResultBar add only the results
         // that are not yet shown.
         ResultBar();
        betButtonsChilds = betButtons.GetComponentsInChildren<ABMouseEventScript>();
        StartCoroutine(updateServerClock());
        Globals.selectMinimumCoin();
        StartCoroutine(ABChipScript.thisObj.updatePanel(true));
        // Only outside layout 2 is the win text position saved. Only there is the double up button
        // hidden at start.
        if (FileReader.m_fileReader.m_id != 2)
        {
            m_doubleUp.gameObject.SetActive(false);
            m_winAnim.SetInteger("Anim", 0);
            
            m_prevWinTextSpriteParentPos = m_winTextSpriteParent.transform.localPosition;
        }
        lastBetButton.gameObject.SetActive(true);
        lastBetButton.interactable = false;
        objWinner.SetActive(false);
        EnableDisableSelctableObjects(true);
        spinButton.interactable = false;
        clearButton.interactable = false;
        deleteBetToggle.interactable = false;
        historyButton.interactable = true;
        infoButton.interactable = true;
        homeButton.interactable = true;
        // Takes the second AudioSource on this object, so the object needs at least two or this
        // index throws.
        winAudio = GetComponents<AudioSource>()[1];
        letestbet.gameObject.SetActive(false);
    }

    /// <summary>
    /// Doubles the round replayed from previousCartList, after two checks. GetLimits refuses when
    /// any current button's doubled bet would pass its upper limit. The balance check refuses when
    /// twice the total is more than UserMoney, so with TotalBet 300 and UserMoney 500, 600 &gt; 500
    /// is refused. Each button's current bet is then added to TotalBet, the button's bet is doubled
    /// and its chips are redrawn.
    /// </summary>
    void DoubleUpBetHandler()
    {
        string myBet;
        if (GetLimits(out myBet))
        {

            MessageBox.Show("Your upper Limit reached in " + myBet);
        }
        else
        {
            if (Globals.TotalBet * 2 > Globals.UserMoney)
            {
                MessageBox.Show("Low Point " + myBet);
            }
            else
            {
                foreach (ABCart cart in previousCartList)
                {
                    // The bet is read before doubling, so a button at 50 adds 50 to TotalBet and
                    // ends at 100.
                    int bet = betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet;
                    Globals.TotalBet += bet;
                    betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet = bet + bet;
                    
                    betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().InstantiateOnTable();
                    
                }
                // One 'L' entry with divisor 2, so one undo step halves every replayed button once.
                undostack.Push( new Undo() { cartItem = new ABCart() { cartObject = null, betamt = 2 }, operation = 'L' });
            }
        }
    }
    /// <summary>
    /// Shows the transaction id only when a bet was placed. It then starts the card deal on the
    /// Main Camera, using ABCardSwapscript outside layout 2 and ABCardSwapScript3 in layout 2. It
    /// also locks the auto spin input.
    /// </summary>
    public IEnumerator ABanimationStart()
    {
        if (txttranid != null)
        {
            if (Globals.TotalBet > 0)
            {
                mainScriptObj.txttranid.text = "Tran Id: " + Client.clientObj.trans_id;
            }
            else
            {
                mainScriptObj.txttranid.text = string.Empty;
            }
        }
       

        if (FileReader.m_fileReader.m_id != 2)
        {
            GameObject.Find("Main Camera").GetComponent<ABCardSwapscript>().Play();
        }
        else
        {
            GameObject.Find("Main Camera").GetComponent<ABCardSwapScript3>().Play();
        }
        autoInputField.interactable = false;
        // Moving the event system's selection to the root object takes focus away from the auto
        // input field that was just made non-interactable.
        VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);
        yield return null;
    }

    /// <summary>
    /// Refreshes the server time label five times a second, formatted as day-month-year and 24-hour
    /// time. It loops forever and ends only when the coroutine is stopped or this object goes away.
    /// </summary>
    public IEnumerator updateServerClock() {
        while (true)
        {
            objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Finishes a round one second after the chip animation. It switches off the win text glow,
    /// calls Clear, and resets the three card images to the blank card. In layout 2 it blinks the
    /// bet buttons. It then re-enables interaction and requests the next draw.
    /// </summary>
    IEnumerator stopMove()
    {
       
        // m_chipCall is set again here, the same as in Start, at the end of each round.
        m_chipCall = true;
        yield return new WaitForSeconds(1);
        m_winTextGlow = false;
        if (FileReader.m_fileReader.m_id != 2)
        {
        m_winAnim.SetInteger("Anim", 0);
        m_winTextSpriteParent.GetComponent<Image>().enabled = false;
        }
        
    
        mainScriptObj.txttranid.text = string.Empty;
        Clear();
        // The three-card reset runs through ABCardSwapscript only when its instance exists and the
        // layout is not 2. Every other case goes through ABCardSwapScript3, so that instance must
        // exist then.
        if (ABCardSwapscript.m_abcardSwapScript != null && FileReader.m_fileReader.m_id != 2)
        {
            var andarsprite = ABCardSwapscript.m_abcardSwapScript.andarCard;
            var blankspite = ABCardSwapscript.m_abcardSwapScript.blankCard;
            ABCardSwapscript.m_abcardSwapScript.wincard.sprite = blankspite;
            blankspite = ABCardSwapscript.m_abcardSwapScript.blankCard;
            ABCardSwapscript.m_abcardSwapScript.baharCard.sprite = blankspite;
            andarsprite.sprite = blankspite;
        }
        else
        {
            var andarsprite = ABCardSwapScript3.m_abcardSwapScript3.andarCard;
            var blankspite = ABCardSwapScript3.m_abcardSwapScript3.blankCard;
            ABCardSwapScript3.m_abcardSwapScript3.wincard.sprite = blankspite;
            blankspite = ABCardSwapScript3.m_abcardSwapScript3.blankCard;
            ABCardSwapScript3.m_abcardSwapScript3.baharCard.sprite = blankspite;
            andarsprite.sprite = blankspite;
        }
        if(FileReader.m_fileReader.m_id == 2)
        {
            StartCoroutine(mainScriptObj.Glowbets());
        }
        Globals.boolInteractable = true;
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
  
    }
    /// <summary>
    /// Animates the chips after a result. If there are no win or loss chips, or Globals.ecount is
    /// non-zero, it goes straight to stopMove. Otherwise it loops once per short wait, moving lost
    /// chips off the top of the screen first. Won chips start moving only after the loss list has
    /// been emptied, and stopMove is started once the last list clears.
    /// </summary>
    IEnumerator Move()
    {
        

        if ((Globals.m_looseObj.Count == 0 && Globals.m_winObj.Count == 0) || Globals.ecount!=0)
        {
            StartCoroutine("stopMove");
        }
        else
        {
            while (Globals.m_looseObj.Count != 0 || Globals.m_winObj.Count != 0)
            {
                // Targets are laid out for a 1920×1080 screen and scaled to the current
                // resolution. At 1920×1080, lost chips fly to (1000, 1280) and won chips to (150,
                // 100). At 1280×720 those become about (667, 853) and (100, 67).
                float m_width = Screen.currentResolution.width;
                float m_height = Screen.currentResolution.height;
                float FracLastJourney = 0, FracFirstJourney = 0;
                float enddistance = 0, Firstdistance = 0;
                int i = 0, j = 0;
                float canFistYVal = m_height + 200 * (m_height / 1080f),
               canEndYVal = 100 * (m_height / 1080f),
               canFirstXval = 1000 * (m_width / 1920f),
               canEndXVAl = 150 * (m_width / 1920f);
                Vector3 canEnd = new Vector3(canEndXVAl, canEndYVal, 0),
               canFirst = new Vector3(canFirstXval, canFistYVal, 0);
                int loos_last = 0, win_last = 0;
                int win = 0;
                foreach (Globals.WinObjs winobj in Globals.m_winObj)
                {
                    
                    // Turns on the first child of every winning chip on each pass. The count in
                    // win is later compared with the list size before the won chips are moved.
                    winobj.WinObj.transform.GetChild(0).gameObject.SetActive(true);
                    win++;
                }
                yield return new WaitForSeconds(.01f);
                if (Globals.m_looseObj.Count > 0)
                {
                    loos_last = 0;
                    for (j = 0; j < Globals.m_looseObj.Count; j++)
                    {
                        // A lost chip whose object has already been destroyed counts as arrived,
                        // so it cannot keep the loop running.
                        if (Globals.m_looseObj[j].LooseObj == null)
                        {
                            loos_last++;
                        }
                        else
                        {
                            Firstdistance = Vector3.Distance(Globals.m_looseObj[j].LooseObj.transform.position, canFirst);
                            // Step fraction = speed × frame time ÷ remaining distance, so each
                            // chip moves about speed units per second whatever its distance. For
                            // example, speed 500 at a frame time of 0.02 over 200 units gives a
                            // 0.05 step.
                            FracFirstJourney = (Globals.m_looseObj[j].m_sped * Time.deltaTime) / Firstdistance;
                            Globals.m_looseObj[j].LooseObj.transform.position = Vector3.Lerp(Globals.m_looseObj[j].LooseObj.transform.position, canFirst, FracFirstJourney);
                            // Arrival means the chip has risen to within one unit of the
                            // off-screen target height.
                            if (Globals.m_looseObj[j].LooseObj.transform.position.y > (canFistYVal - 1))
                            {
                                loos_last++;
                            }
                        }
                    }
                    // The loss list is cleared only when every chip has arrived. A later frame
                    // with an empty loss list then falls through to moving the won chips.
                    if (loos_last == Globals.m_looseObj.Count)
                    {
                        Globals.m_looseObj.Clear();
                        if (Globals.m_winObj.Count == 0)
                        {
                           
                            StartCoroutine("stopMove");
                        }
                    }
                }
                else if (Globals.m_winObj.Count > 0)
                {
                    win_last = 0;
                    if (win == Globals.m_winObj.Count)
                    {
                        for (i = 0; i < Globals.m_winObj.Count; i++)
                        {
                            enddistance = Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position, canEnd);
                            FracLastJourney = (Globals.m_winObj[i].m_sped * Time.deltaTime) / enddistance;
                            Globals.m_winObj[i].WinObj.transform.position = Vector3.Lerp(Globals.m_winObj[i].WinObj.transform.position, canEnd, FracLastJourney);
                            // Both x values are rounded to whole pixels before comparing, so a
                            // chip within rounding of the target column counts as arrived.
                            if (Convert.ToInt32(Globals.m_winObj[i].WinObj.transform.position.x) <= Convert.ToInt32(canEndXVAl))
                            {
                                win_last++;
                            }
                        }
                        if (win_last == Globals.m_winObj.Count)
                        {
                            m_blink = false;
                            Globals.m_winObj.Clear();
                          
                            StartCoroutine("stopMove");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets the Button on every bet button in betButtonsChilds to the given interactable state.
    /// </summary>
    public void EnableDisableSelctableObjects(bool value)
    {
        for (i = 0; i < betButtonsChilds.Length; i++)
        {
            betButtonsChilds[i].GetComponent<Button>().interactable = value;
        }
    }

    /// <summary>
    /// Submits the current bets, but only when drtype holds "F" or "O". An empty bet shows a
    /// message and clears. A non-zero bet below its button's lower limit shows a message, resets
    /// auto spin and stops before anything is saved. Otherwise cartList is deep-copied into
    /// previousCartList, and in "O" mode all controls are locked. Globals.timerBetPlaced then
    /// records whether a bet went out, and CheckWin relies on that flag.
    /// </summary>
    public void OnClickSpinHandler()
    {
        bool response;
        if (drtype.Contains("F") || drtype.Contains("O"))
        {
            if (Globals.TotalBet == 0)
            {
                MessageBox.Show("Please Place a Bet");
                Clear();
                return;
            }

            for (int i = 0; i < betButtonsChilds.Length; i++)
            {
                // A button with zero bet is skipped, so the lower limit applies only to buttons
                // that were actually bet on.
                if (betButtonsChilds[i].currentBet != 0 && betButtonsChilds[i].currentBet < betButtonsChilds[i].lowerLimit)
                {
                    MessageBox.Show("Lower Limit for " + betButtonsChilds[i].name + " is " + betButtonsChilds[i].lowerLimit);
                    AutoSpinControler.thisObj.reset();
                    return;
                }
            }
            deleteBetToggle.isOn = false;
            previousCartList.Clear();
            foreach (ABCart cart in cartList)
            {
                ABCart tempcart = new ABCart();
                tempcart.betamt = cart.betamt;
                // A new string and a new ABCart keep the snapshot apart from later changes to the
                // live cart entries.
                tempcart.cartObject = new string(cart.cartObject.ToCharArray());
                previousCartList.Add(tempcart);
            }
            if (drtype.Contains("O") && Globals.TotalBet != 0)
            {
                EnableDisableSelctableObjects(false);

                // A single chained assignment sets every one of these controls to false, including
                // deleteBetToggle.isOn.
                autoButton.interactable = undoButton.interactable = m_doubleUp.interactable = deleteBetToggle.interactable = deleteBetToggle.isOn = clearButton.interactable = historyButton.interactable = infoButton.interactable = undoButton.interactable = lastBetButton.interactable = spinButton.interactable = homeButton.interactable = false;
            }
            if (!drtype.Contains("O"))
            {
                historyButton.interactable = true;
            }
            if (Globals.TotalBet > 0)
            {
                response = Client.clientObj.Submit_Data(gameObject);
                Globals.timerBetPlaced = true;
            }
            else
            {
                Globals.timerBetPlaced = false;
            }
        }
    }
    /// <summary>
    /// Shows the outcome of a round. In layout 2 a positive win plays the win animator with the win
    /// amount. Outside layout 2 the winner banner shows the Andar or Bahar sprite and sound, chosen
    /// by whether Globals.winnerAndarBahar contains "A" or "B". Layout 2 with no win shows neither.
    /// It then updates the win label and result strip, sorts the chips into win and loss lists, and
    /// starts Move.
    /// </summary>
    public void ShowWinner()
    {
        if (FileReader.m_fileReader.m_id == 2 && Globals.TotalWin > 0)
        {
            Winanimscript.winanimobj.winanimator.SetTrigger("start");
            Winanimscript.winanimobj.winanimator.SetFloat("speed", 1);
            Winanimscript.win = Globals.TotalWin;
        }
        else
        {
            if (FileReader.m_fileReader.m_id != 2)
            {
                objWinner.SetActive(true);
                if (Globals.winnerAndarBahar.Contains("A"))
                {
                    objWinner.GetComponentInChildren<Image>().sprite = winnerSprite[0];
                    winAudio.PlayOneShot(andarWinSound);
                }
                else if (Globals.winnerAndarBahar.Contains("B"))
                {
                    objWinner.GetComponentInChildren<Image>().sprite = winnerSprite[1];
                    winAudio.PlayOneShot(baharWinSound);
                }
            }
        }
        winText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        StartCoroutine(ABChipScript.thisObj.updatePanel(true));
        ResultBar();
        // Outside layout 2 the win and loss chips are sorted before the move starts. CheckWin then
        // runs a second time below for every layout, and it clears both lists first.
        if (FileReader.m_fileReader.m_id != 2)
        {
            CheckWin(true);
        }
        CheckWin(true);
        StartCoroutine("Move");
        
    }

    /// <summary>
    /// winner action.
    /// </summary>
    public void CheckWin(bool ABflag)
    {
        
        // Both chip lists are emptied before sorting. That is why calling CheckWin twice in a row
        // leaves one copy of each chip, not two.
        m_winTextGlow = false;
        Globals.m_looseObj.Clear();
        Globals.m_winObj.Clear();
        // Bets are judged only if the spin handler recorded a submitted bet. Otherwise both lists
        // stay empty and Move goes straight to stopMove.
        if (Globals.timerBetPlaced)
        {
            ABMouseEventScript abmouseEvent;
            char six_sevlat = ' ';
            var tempResultCards = Globals.resultAndarBahar;
            if (tempResultCards == null) return;
            // The result string is read by position. Character 0 is compared with 'A' and 'B' for
            // the side, character 1 with C, D, H and S, and character 2 with the rank characters.
            // D and H count as red and the other two as black.
            char colorCheck = (tempResultCards[1] == 'D' || tempResultCards[1] == 'H') ? 'R' : 'B';
            // Ranks T, J, Q, K, 8 and 9 fall in the high group 'B' and every rank other than 7 in
            // the low group 'S'. A 7 keeps the blank value, so neither "A to 6" nor "8 to k" wins
            // on it.
            if (tempResultCards[2] == 'T' || tempResultCards[2] == 'J' || tempResultCards[2] == 'Q' || tempResultCards[2] == 'K' || tempResultCards[2] == '8' || tempResultCards[2] == '9')
                six_sevlat = 'B';
            else if (tempResultCards[2] != '7')
                six_sevlat = 'S';
            foreach (ABCart cart in cartList)
            {
                // Each cart entry is matched to its button by child name. The button's name is
                // then compared below with the result.
                abmouseEvent = betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>();
                m_showGlow = false;
                if (abmouseEvent.name == "Heart" && tempResultCards[1] == 'H')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "spade" && tempResultCards[1] == 'S')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "diamond" && tempResultCards[1] == 'D')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "club" && tempResultCards[1] == 'C')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "Red" && colorCheck == 'R')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "Black" && colorCheck == 'B')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "A to 6" && six_sevlat == 'S')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "8 to k" && six_sevlat == 'B')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "Ace" && tempResultCards[2] == '1')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (abmouseEvent.name == "10" && tempResultCards[2] == 'T')
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if ((abmouseEvent.name != "10") && abmouseEvent.name.ToCharArray()[0] == tempResultCards[2])
                {
                    m_showGlow = true;
                    m_blink = true;
                }
                else if (ABflag && (abmouseEvent.name == "Andar") && tempResultCards[0] == 'A')
                {
                    m_showGlow = true;
                    m_blink = true;
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        m_winTextGlow = true;
                        m_winTextSpriteParent.transform.localPosition = m_prevWinTextSpriteParentPos;
                        m_winTextSpriteParent.GetComponent<Image>().enabled = true;
                    }
                }
                else if (ABflag && (abmouseEvent.name == "Bahar") && tempResultCards[0] == 'B')
                {
                    m_showGlow = true;
                    m_blink = true;
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        m_winTextGlow = true;
                        // The Bahar marker sits 345 units below the saved Andar position, scaled
                        // by canvas height over 900. On a 900-high canvas it moves down 345, and
                        // on a 1080-high canvas about 414.
                        m_winTextSpriteParent.transform.localPosition = new Vector3(m_prevWinTextSpriteParentPos.x,
                       m_prevWinTextSpriteParentPos.y - (345 * (GameObject.Find("Canvas").GetComponent<Canvas>().GetComponent<RectTransform>().rect.height / 900)), m_prevWinTextSpriteParentPos.z);
                        m_winTextSpriteParent.GetComponent<Image>().enabled = true;
                    }
                }
                if (m_showGlow)
                {
                    // The winning button's current bet is set from the cart amount before
                    // WinInstiate runs.
                    abmouseEvent.currentBet = cart.betamt;
                    if (m_blink)
                    {
                        abmouseEvent.WinInstiate();
                    }
                    else
                    {
                        abmouseEvent.WinInstiate();

                    }
                }
                else
                {
                    // Every bet that matched none of the cases is sent to the loss handling.
                    abmouseEvent.LooseInstiate();
                }
                // m_winTextGlow is reset only at the top of CheckWin. Once an Andar or Bahar win
                // sets it, this block runs for that cart and for each later cart in the list.
                if (m_winTextGlow)
                {
                    m_winTextSpriteParent.SetActive(true);
                    if (m_winTextSpriteParent.activeSelf)
                    {
                        StartCoroutine(WinTextGlow());
                    }
                }

            }
        }
    }
    /// <summary>
    /// Starts the win text animation by setting the animator's Anim parameter to 1. stopMove sets
    /// it back to 0.
    /// </summary>
    IEnumerator WinTextGlow()
    {
        m_winAnim.SetInteger("Anim", 1);
        yield return null;
    }
    /// <summary>
    /// Adds result cards to the strip under objResultPanel, leaving the panel's first child in
    /// place. When that is the only child, every result in AB_ResultList is added. Otherwise only
    /// the results beyond the cards already shown are added. For example, 10 results with 8
    /// children gives 3 new cards, read from indices 7, 8 and 9. Each card is inserted at sibling
    /// index 1, so the last one added sits first after the fixed child.
    /// </summary>
    public void ResultBar()
    {
        bool flag = false;
        winText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        // A negative value here means more cards are shown than there are results, and the loop
        // below then adds nothing.
        int constind = Globals.AB_ResultList.Count - (objResultPanel.transform.childCount - 1);
        
        if (objResultPanel.transform.childCount == 1)
        {
            constind = Globals.AB_ResultList.Count;
            letestbet.gameObject.SetActive(true);
            print("win count");
        }
        else
        {

            flag = true;

        }
        for (i = 0; i < constind; i++)
        {
          

            GameObject tempObj = Instantiate(objResultElement);
            tempObj.transform.SetParent(objResultPanel.transform, false);
            tempObj.transform.SetSiblingIndex(1);
            char[] resultArray;
            if (flag == false)
            {
                resultArray = Globals.AB_ResultList[i].ResultArray[0].ToCharArray();
            }
            else
            {
                resultArray = Globals.AB_ResultList[Globals.AB_ResultList.Count - 1 - (constind - 1) + i].ResultArray[0].ToCharArray();
            }
            string character = resultArray[0].ToString();
            string singlestring;
            if (flag == false)
            {
                singlestring = Globals.AB_ResultList[i].ResultArray[0];
            }
            else
            {
                singlestring = Globals.AB_ResultList[Globals.AB_ResultList.Count - 1 - (constind - 1) + i].ResultArray[0];
            }
            // Sprite index = suit offset (C 0, D 13, H 26, S 39) plus rank position (1–9 give 0–8,
            // T 9, J 10, Q 11, K 12). For example, "AH5" gives 26 + 4 = 30 and "BSK" gives 39 + 12
            // = 51, the largest index.
            int index = 0;
            if (singlestring[1] == 'C')
            {
                index = 0;
            }
            else if (singlestring[1] == 'D')
            {
                index = 13;
            }
            else if (singlestring[1] == 'H')
            {
                index = 26;
            }
            else if (singlestring[1] == 'S')
            {
                index = 39;
            }
            if (singlestring[2] >= '1' && singlestring[2] <= '9')
            {
                index = index + singlestring[2] - '1';
            }
            else if (singlestring[2] == 'T')
            {
                index += 9;
            }
            else if (singlestring[2] == 'J')
            {
                index += 10;
            }
            else if (singlestring[2] == 'Q')
            {
                index += 11;
            }
            else if (singlestring[2] == 'K')
            {
                index += 12;
            }
            switch (character)
            {
                case "A":
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        tempObj.transform.GetChild(0).GetComponentInChildren<Image>().sprite = ABCardSwapscript.m_abcardSwapScript.cards[index];
                        tempObj.transform.GetChild(0).transform.GetChild(0).GetComponentInChildren<Text>().text = "ANDAR";

                    }
                    else
                    {
                        tempObj.transform.GetChild(0).GetComponentInChildren<Image>().sprite = ABCardSwapScript3.m_abcardSwapScript3.cards[index];
                        tempObj.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite = ASprite;
                    }
                    break;
                case "B":
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        tempObj.transform.GetChild(0).GetComponentInChildren<Image>().sprite = ABCardSwapscript.m_abcardSwapScript.cards[index];
                        tempObj.transform.GetChild(0).transform.GetChild(0).GetComponentInChildren<Text>().text = "BAHAR";
                        tempObj.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = Color.black;

                    }
                    else
                    {
                        tempObj.transform.GetChild(0).GetComponentInChildren<Image>().sprite = ABCardSwapScript3.m_abcardSwapScript3.cards[index];
                        tempObj.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite = BSprite;
                    }
                    break;
            }
            objResultPanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // Once the strip holds more than two children, the card at sibling index 2 is given
            // standSprite on its marker.
            if(objResultPanel.transform.childCount>2 && standSprite != null)
            {
                objResultPanel.transform.GetChild(2).GetChild(1).GetComponentInChildren<Image>().sprite = standSprite;
            }


        }
    }

    /// <summary>
    /// Static wrapper around chipSelected, so other scripts read and write the chip choice through
    /// one name.
    /// </summary>
    public static int ChipSelected
    {
        get
        {
            return chipSelected;
        }

        set
        {
            chipSelected = value;
        }
    }


    /// <summary>
    /// Static wrapper around deleteBetFlag, the delete mode set by the delete toggle.
    /// </summary>
    public static bool DeleteBetFlag
    {
        get
        {
            return deleteBetFlag;
        }

        set
        {
            deleteBetFlag = value;
        }
    }

    /// <summary>
    /// Turning delete mode on with no bets placed shows a message and switches the toggle back off.
    /// Setting isOn raises onValueChanged again, so that nested call runs the off branch. Turning
    /// it on overlays every placed coin and disables double up and last bet. Turning it off removes
    /// the overlays, and re-enables those two buttons only if a previous round exists.
    /// </summary>
    private void DeleteBetToggleValueChanged(Toggle toggle)
    {
        if (toggle.isOn && cartList.Count == 0)
        {
            MessageBox.Show("No Bet Placed");
            toggle.isOn = false;
            return;
        }
        if (toggle.isOn)
        {
            DeleteBetEventHandler(true);
            DeleteBetFlag = true;
            m_doubleUp.interactable = false;
            lastBetButton.interactable = false;
        }
        else
        {
            DeleteBetFlag = false;
            DeleteBetEventHandler(false);
            if (previousCartList.Count > 0)
            {
                m_doubleUp.interactable = true;
                lastBetButton.interactable = true;
            }
            else
            {
                m_doubleUp.interactable = false;
                lastBetButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Shows or hides the "Overlay" child on every coin in CoinInstances, so each coin must have a
    /// child of that name.
    /// </summary>
    public void DeleteBetEventHandler(bool input)
    {
        for (int i = 0; i < CoinInstances.Count; i++)
        {
            CoinInstances[i].transform.Find("Overlay").gameObject.SetActive(input);
        }
    }

    /// <summary>
    /// Resets the table. It empties the undo stack, chip lists, totals, button bets and cartList,
    /// and destroys every object tagged "Chip". Button states are restored only when the auto spin
    /// count is zero. previousCartList is left intact, so last bet stays available after a clear.
    /// </summary>
    public void Clear()
    {
        undostack.Clear();
        undoButton.interactable = false;
        Globals.m_looseObj.Clear();
        Globals.m_winObj.Clear();
        Globals.TotalBet = 0;
        Globals.TotalWin = 0;
        winText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
        for (i = 0; i < betButtonsChilds.Length; i++)
        {
            betButtonsChilds[i].currentBet = 0;
        }
        // Finds chips by tag across the whole scene, not only under betButtons.
        var chips = GameObject.FindGameObjectsWithTag("Chip");
        foreach (GameObject chip in chips)
            Destroy(chip);
        if (FileReader.m_fileReader.m_id == 2)
        {
            foreach (ABMouseEventScript eachbetbutton in betButtonsChilds)
            {
                eachbetbutton.transform.Find("BetText").gameObject.GetComponent<Text>().text = string.Empty;
            }
        }
        cartList.Clear();
        print(AutoSpinControler.thisObj.spin + "spin");
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            if (FileReader.m_fileReader.m_id != 2)
            {
                m_doubleUp.gameObject.SetActive(false);
            }
            m_doubleUp.interactable = false;
            // Last bet is re-offered only when a previous round was recorded.
            if (previousCartList.Count > 0)
            {
                lastBetButton.gameObject.SetActive(true);
                lastBetButton.interactable = true;
            }
            autoInputField.interactable = true;
            EnableDisableSelctableObjects(true);
            spinButton.interactable = false;
            autoButton.interactable = true;
            clearButton.interactable = false;
            deleteBetToggle.interactable = false;
            homeButton.interactable = true;
            // History and info are re-enabled only while the auto spin controller's flag is off.
            if (!AutoSpinControler.thisObj.flag)
            {
                historyButton.interactable = true;
                infoButton.interactable = true;
            }
        }
        // Auto spin looping is stopped on every clear, whatever the spin count.
        AutoSpinControler.thisObj.loop = false;
        objWinner.SetActive(false);
        CoinInstances.Clear();
    }

    /// <summary>
    /// Replaces the entry whose cartObject matches, or appends input if there is none. When Find
    /// returns null, IndexOf gives -1, indexing with -1 throws ArgumentOutOfRangeException, and the
    /// catch then adds the entry.
    /// </summary>
    public void AddToCart(ABCart input)
    {
        try
        {
            index = cartList.IndexOf(cartList.Find(o1 => o1.cartObject == input.cartObject));
            cartList[index] = input;

        }
        catch (System.ArgumentOutOfRangeException)
        {
            cartList.Add(input);
        }
    }
    /// <summary>
    /// Creates a message box from the prefab under main's parent, centred at local position zero,
    /// with the given text.
    /// </summary>
    public void DispalyMessage(string msg)
    {
        GameObject go = Instantiate(massageBox);
        go.GetComponent<ABMassageBoxScript>().massage.text = msg;
        go.transform.SetParent(main.transform.parent);
        go.transform.localPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Replays previousCartList as new bets. When auto spin is not running the table is cleared
    /// first. cartList is then empty, so GetLimits finds nothing to refuse. Each entry is checked
    /// against the money left after the entries added before it. For example, with UserMoney 500
    /// and three bets of 200, the third fails since 200 &gt; 500 − 400. On success the chips are
    /// drawn, a single 'L' undo with divisor 1 is pushed, and the controls are enabled for a fresh
    /// bet.
    /// </summary>
    public void OnClickLastBet()
    {
        if (previousCartList.Count == 0)
        {
            MessageBox.Show("No Last Bet Available");

        }
        else
        {

            Globals.TotalWin = 0;
            if (AutoSpinControler.thisObj.spin == 0)
            {
                Clear();
            }
            string myBet;
            if (GetLimits(out myBet))
            {

                MessageBox.Show("Your upper Limit reached in " + myBet);
            }
            else
            {
                foreach (ABCart cart in previousCartList)
                {
                    if (cart.betamt > (Globals.UserMoney - Globals.TotalBet))
                    {
                        // On low balance TotalBet is reset to zero and no chips are drawn for the
                        // round.
                        MessageBox.Show("Low Balance");
                        Globals.TotalBet = 0;
                        return;

                    }
                    ABCart tempcart = new ABCart();
                    tempcart.betamt = cart.betamt;
                    tempcart.cartObject = new string(cart.cartObject.ToCharArray());
                    cartList.Add(tempcart);
                    Globals.TotalBet += tempcart.betamt;

                }
                // A copy, as InstantiateOnTable writes each button's entry back into cartList.
                foreach (ABCart cart in cartList.ToList())
                {

                    // Clearing instance before redrawing makes InstantiateOnTable start each
                    // button's chip display from scratch.
                    betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().instance = null;
                    betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet = cart.betamt;
                    betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().InstantiateOnTable();
                }
                // Divisor 1 makes one undo take each replayed button's full bet off the table:
                // currentBet − currentBet/1 is 0, so Undone removes the bet.
                undostack.Push(new Undo() { cartItem = new ABCart() { cartObject = null, betamt = 1 }, operation = 'L' });
                lastBetButton.interactable = false;
                if (AutoSpinControler.thisObj.spin == 0)
                {
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        lastBetButton.gameObject.SetActive(false);
                    }
                    m_doubleUp.gameObject.SetActive(true);
                    m_doubleUp.interactable = true;
                    undoButton.interactable = true;
                    // Spin is enabled only while the auto spin window is closed.
                    if (!AutoSpinControler.thisObj.window.activeSelf)
                    {
                        spinButton.interactable = true;
                    }
                    clearButton.interactable = true;

                    deleteBetToggle.interactable = true;

                }
            }
        }
    }

    /// <summary>
    /// Reverses the newest undostack entry. 'A' takes an added amount back off, removing the bet
    /// when nothing would be left. 'R' puts a removed amount back and redraws. 'L' scales every
    /// previousCartList button by its divisor. Delete mode is switched off first. When the stack
    /// empties, last bet is offered again, and a zero TotalBet disables spin, clear and delete.
    /// </summary>
    public void Undone()
    {
        deleteBetToggle.isOn = false;
        if (undostack.Count > 0)
        {
            Undo tempundostack = undostack.Pop();
            if (tempundostack.operation == 'A')
            {
                // Removing the whole bet goes through RemoveBet. A partial amount is subtracted
                // here and TotalBet is lowered to match.
                if (betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().currentBet - tempundostack.cartItem.betamt == 0)
                {
                    betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().RemoveBet();
                }
                else
                {
                    betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().currentBet -= tempundostack.cartItem.betamt;
                    betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().InstantiateOnTable();
                    Globals.TotalBet -= tempundostack.cartItem.betamt;
                }
            }
            else if (tempundostack.operation == 'R')
            {
                betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().currentBet += tempundostack.cartItem.betamt;
                betButtons.transform.Find(tempundostack.cartItem.cartObject).GetComponent<ABMouseEventScript>().InstantiateOnTable();
                Globals.TotalBet += tempundostack.cartItem.betamt;
            }
            else if (tempundostack.operation == 'L')
            {
                foreach (ABCart cart in previousCartList)
                {
                    // New bet = current − current/divisor, using integer division. With divisor 2,
                    // 100 becomes 100 − 50 = 50, which undoes one double up. With divisor 1 the
                    // result is 0 and the bet is removed.
                    int currentBetamt = betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet / tempundostack.cartItem.betamt;
                    currentBetamt = betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet - currentBetamt;
                    if (currentBetamt > 0)
                    {
                        betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().currentBet = currentBetamt;
                        betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().InstantiateOnTable();
                        // TotalBet is lowered by the new button amount, which equals the amount
                        // removed only when the divisor is 2 and the bet is even.
                        Globals.TotalBet -= currentBetamt;
                    }
                    else
                    {
                        betButtons.transform.Find(cart.cartObject).GetComponent<ABMouseEventScript>().RemoveBet();
                    }
                }
            }
            // Once nothing is left to undo, last bet becomes available again if a previous round
            // exists. Outside layout 2 double up is hidden in its place.
            if (undostack.Count <= 0)
            {
                undoButton.interactable = false;
                if (previousCartList.Count != 0)
                {
                    if (FileReader.m_fileReader.m_id != 2)
                    {
                        m_doubleUp.gameObject.SetActive(false);
                    }
                    lastBetButton.gameObject.SetActive(true);
                    lastBetButton.interactable = true;
                }
            }
        }
        else
        {
            undoButton.interactable = false;
            return;
        }
        if (Globals.TotalBet == 0)
        {
            spinButton.interactable = false;
            clearButton.interactable = false;
            deleteBetToggle.interactable = false;
        }
    }

    /// <summary>
    /// Removes the first entry with the same cartObject. When none matches, IndexOf is never used
    /// and nothing changes.
    /// </summary>
    public void RemoveFromCart(ABCart input)
    {
        int index;
        ABCart itemFound = cartList.Find(o => o.cartObject == input.cartObject);
        index = cartList.IndexOf(itemFound);
        if (itemFound != null)
        {
            cartList.RemoveAt(index);
        }
    }
    
    /// <summary>
    /// Returns true as soon as any bet button in cartList would exceed its upperLimit if its bet
    /// were doubled. For example, a bet of 300 against a limit of 500 trips it, since 600 &gt; 500.
    /// The out value names the button's group by its tag, and an unknown tag gives an empty name.
    /// C# requires the out parameter to be assigned on every path, so it is set to empty before the
    /// final return.
    /// </summary>
    public bool GetLimits(out string mybetplace)
    {
        ABMouseEventScript ev;
        foreach (ABCart itemFound in cartList)
        {
            ev = betButtons.transform.Find(itemFound.cartObject).GetComponent<ABMouseEventScript>();
            switch (ev.gameObject.tag)
            {
                case "AndarBahar":
                    mybetplace = "Andar / Bahar";
                    break;
                case "Single":
                    mybetplace = "Single Card";
                    break;
                case "ThirteenGroup":
                    mybetplace = "Heart/Spade/Club/Diamond ";
                    break;
                case "TwentySixGroup":
                    mybetplace = "BLACK/RED";
                    break;
                case "SixGroup":
                    mybetplace = "Ato6/8toK";
                    break;
                default:
                    mybetplace = string.Empty;
                    break;
            }
            if (ev.currentBet + ev.currentBet > ev.upperLimit)
            {
                return true;
            }
        }
        mybetplace = string.Empty;
        return false;
    }

    void openInformation()
    {
        objInfoWindow.SetActive(true);
        objInfo.transform.GetChild(0).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_ABPay1stCard.ToString()) - 1));
        objInfo.transform.GetChild(1).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_ABPay.ToString()) - 1));
        objInfo.transform.GetChild(2).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_SixCardPay.ToString()) - 1));
        objInfo.transform.GetChild(3).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_CardTypePay.ToString()) - 1));
        objInfo.transform.GetChild(4).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_ColorPay.ToString()) - 1));
        objInfo.transform.GetChild(5).GetComponent<Text>().text = "1 : " + ((Convert.ToDouble(Globals.AB_PCardPay.ToString()) - 1));

    }

    public void closeInformation()
    {
        objInfoWindow.SetActive(false);
    }

    /// <summary>
    /// Leaves the table: resets the chip on/off flags to ten trues, clears the table, previous
    /// round, history, results and totals, then loads the scene named by Globals.m_gameIndex.
    /// SceneManager.LoadScene completes on the next frame, so the resets after it still run in this
    /// frame.
    /// </summary>
    void BackToMenu()
    {
        Globals.m_chipON_OFF = new bool[] { true, true, true, true, true, true, true, true, true, true };
        Exit = true;

        Clear();

        previousCartList.Clear();
        Globals.DrawTimeArray = null;
        Globals.AB_ResultList.Clear();
        Globals.listHistory.Clear();
        Globals.TotalBet = 0;
        Globals.TotalWin = 0;
        Globals.CurrentGameNumber = -1;
        Globals.currentGameLevel = -1;
        Globals.ClearAllGlobalsVar();
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.ecount=0;
        Globals.totalBettext = null;
        Globals.totalWinText = null;
    }

    /// <summary>
    /// Returns true when a previous round has been recorded for last bet or double up.
    /// </summary>
    public bool isLastBetAvailable()
    {
        if (previousCartList.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds history rows for indices start to end − 1, stopping early at the end of
    /// Globals.listHistory. Each row is inserted at sibling index 0, so the last loaded row ends up
    /// on top. The rolling flag picks the template. Rows whose winning side's values differ by a
    /// multiple of 13 are tinted yellow.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        int buffTimecur = 0, buffTimenext = 0, buffTimeprev = 0;
        double totalBet = 0, totalWin = 0;
        bool flag = false;
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            if (i >= Globals.listHistory.Count)
            {
                break;
            }
            flag = false;
            string temp = string.Empty;
            GameObject obj = null;
            if (Globals.isrolling == 0)
            {
                obj = Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList")
                   .transform.Find("HistoryElement").gameObject);
            }
            else
            {
                obj = Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList")
                   .transform.Find("HistoryElementRC").gameObject);
            }
            char[] wincard = Globals.listHistory[i].result.ToCharArray();
            for (int j = 0; j < Globals.listHistory[i].nooftupple; j++)
            {
                string side = Globals.listHistory[i].series[j];
                char[] char_tupple = side.ToCharArray();
                switch (char_tupple[0])
                {
                    case 'A':
                        if (wincard[0] == 'A')
                            if ((Globals.listHistory[i].resultArray[0] - Globals.listHistory[i].resultArray[2]) % 13 == 0)
                            {
                                flag = true;
                                j = Globals.listHistory[i].nooftupple; ;
                            }
                        break;
                    case 'B':
                        if (wincard[0] == 'B')
                            if ((Globals.listHistory[i].resultArray[0] - Globals.listHistory[i].resultArray[1]) % 13 == 0)
                            {
                                flag = true;
                                j = Globals.listHistory[i].nooftupple; ;
                            }
                        break;
                }
            }
            obj.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
            obj.transform.SetSiblingIndex(0);
            obj.SetActive(true);
            // Opening balance appears only on the first row of a run of rows with the same
            // play_draw. Times are compared as integers after removing colons, so "10:15" becomes
            // 1015.
            if (i == 0)
            {
                obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
            }
            else if (i < Globals.listHistory.Count)
            {
                temp = Globals.listHistory[i].play_draw;
                temp = temp.Replace(":", string.Empty);
                buffTimecur = Convert.ToInt32(temp);
                temp = Globals.listHistory[i - 1].play_draw;
                temp = temp.Replace(":", string.Empty);
                buffTimeprev = Convert.ToInt32(temp);
                if (buffTimecur == buffTimeprev)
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


            // Closing balance appears only on the last row of such a run. The i + 1 read below is
            // in range, because the last index is handled first.
            if (i == (Globals.listHistory.Count - 1))
            {
                obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
            }
            else if (i >= 0)
            {
                temp = Globals.listHistory[i].play_draw;
                temp = temp.Replace(":", string.Empty);
                buffTimecur = Convert.ToInt32(temp);
                temp = Globals.listHistory[i + 1].play_draw;
                temp = temp.Replace(":", string.Empty);
                buffTimenext = Convert.ToInt32(temp);
                if (buffTimecur == buffTimenext)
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
            // The stored bet is parsed as a float and multiplied by ABMrp before display. The win
            // is shown as stored.
            double bet = float.Parse(Globals.listHistory[i].total_bet) * Globals.ABMrp;
            totalBet += bet;
            obj.transform.Find("TotalBet").GetComponentInChildren<Text>().text = bet.ToString();
            obj.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            print("total win " + Globals.listHistory[i].total_win);
            obj.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
            if (obj.transform.Find("Rolling") != null)
            {
                obj.transform.Find("Rolling").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
            }

            if (flag)
            {
                obj.transform.Find("OpeningBalance").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("ClosingBalance").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("PlayDraw").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("TransactionID").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("Date").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("TotalBet").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("TotalWin").GetComponent<Image>().color = Color.yellow;
                obj.transform.Find("BalanceChange").GetComponent<Image>().color = Color.yellow;
                if (obj.transform.Find("Rolling") != null)
                {
                    obj.transform.Find("Rolling").GetComponent<Image>().color = Color.yellow;
                }
            }
            // Only rows with trantype 128 get result card images and add to the local win sum. The
            // card index uses the same suit-offset-plus-rank mapping as ResultBar, always from
            // ABCardSwapscript's cards.
            if (Globals.listHistory[i].trantype == 128)
            {
                string wincardStr = Globals.listHistory[i].result;
                if (wincardStr[0] == 'A')
                {
                    obj.transform.Find("Result").Find("Result panel").Find("Win AB card ").GetComponent<Image>().sprite = winandarcard;
                }
                else if (wincardStr[0] == 'B')
                {
                    obj.transform.Find("Result").Find("Result panel").Find("Win AB card ").GetComponent<Image>().sprite = winbaharcard;
                }
                int index = 0;
                if (wincardStr[1] == 'C')
                {
                    index = 0;
                }
                else if (wincardStr[1] == 'D')
                {
                    index = 13;
                }
                else if (wincardStr[1] == 'H')
                {
                    index = 26;
                }
                else if (wincardStr[1] == 'S')
                {
                    index = 39;
                }
                if (wincardStr[2] >= '1' && wincardStr[2] <= '9')
                {
                    index = index + wincardStr[2] - '1';
                }
                else if (wincardStr[2] == 'T')
                {
                    index += 9;
                }
                else if (wincardStr[2] == 'J')
                {
                    index += 10;
                }
                else if (wincardStr[2] == 'Q')
                {
                    index += 11;
                }
                else if (wincardStr[2] == 'K')
                {
                    index += 12;
                }
                obj.transform.Find("Result").Find("Result panel").Find("Win main card").GetComponent<Image>().sprite = ABCardSwapscript.m_abcardSwapScript.cards[index];
                try
                {
                    // A total_win value that is not a valid integer adds nothing.
                    totalWin += Convert.ToInt32(Globals.listHistory[i].total_win);
                }
                catch (Exception)
                {
                    totalWin += 0;
                }
            }

            // Each row's bet and win cells carry the transaction id for the detail view. A
            // trans_id that is not an integer makes Convert.ToInt32 throw.
            obj.transform.Find("TotalBet").GetComponent<ABHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            obj.transform.Find("TotalWin").GetComponent<ABHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
        }
        tempHistory.SetActive(true);
        // The footer totals come from Globals.grandbet, scaled by ABMrp, and Globals.grandwin.
        GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.ABMrp).ToString();
        GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = (Globals.grandwin).ToString();
    }

    /// <summary>
    /// Adds compact history rows that show a 1-based row number instead of the draw time, with no
    /// balances or result cards. There is no bounds check, so endHistoryindex must not exceed
    /// Globals.listHistory.Count. The template comes from a path that depends on the rolling flag
    /// and the layout, but rows are always attached under Panel/PanelHistoryList.
    /// </summary>
    public void LoadHistoryKJ(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        int buffTimecur = 0, buffTimenext = 0, buffTimeprev = 0;
        double totalBet = 0, totalWin = 0;
        bool flag = false;
        for (int i = startHistoryindex; i < endHistoryindex; i++)
        {
            flag = false;
            string temp = string.Empty;
            GameObject obj = null;
            if (Globals.isrolling == 0)
            {
                if (FileReader.m_fileReader.m_id != 2)
                {
                    obj = Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList")
                  .transform.Find("HistoryElement").gameObject);
                }
                else
                {
                    obj = Instantiate(tempHistory.transform.Find("Panel").transform.Find("PanelHistoryList")
                  .transform.Find("HistoryElement").gameObject);
                }
            }
            else
            {
                obj = Instantiate(tempHistory.transform.Find("Panel").transform.Find("PanelHistoryList")
                   .transform.Find("HistoryElement").gameObject);
            }
            char[] wincard = Globals.listHistory[i].result.ToCharArray();
            for (int j = 0; j < Globals.listHistory[i].nooftupple; j++)
            {
                string side = Globals.listHistory[i].series[j];
                char[] char_tupple = side.ToCharArray();
                switch (char_tupple[0])
                {
                    case 'A':
                        if (wincard[0] == 'A')
                            if ((Globals.listHistory[i].resultArray[0] - Globals.listHistory[i].resultArray[2]) % 13 == 0)
                            {
                                flag = true;
                                j = Globals.listHistory[i].nooftupple; ;
                            }
                        break;
                    case 'B':
                        if (wincard[0] == 'B')
                            if ((Globals.listHistory[i].resultArray[0] - Globals.listHistory[i].resultArray[1]) % 13 == 0)
                            {
                                flag = true;
                                j = Globals.listHistory[i].nooftupple; ;
                            }
                        break;
                }
            }
            obj.transform.SetParent(tempHistory.transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
            obj.SetActive(true);
            // Shows i + 1, so the first loaded row reads 1 when loading starts at index 0.
            obj.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = (i + 1).ToString();
            obj.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
            double bet = float.Parse(Globals.listHistory[i].total_bet) * Globals.ABMrp;
            totalBet += bet;
            obj.transform.Find("TotalBet").GetComponentInChildren<Text>().text = bet.ToString();
            obj.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
            obj.transform.Find("TotalBet").GetComponent<ABHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            obj.transform.Find("TotalWin").GetComponent<ABHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            try
            {
                totalWin += Convert.ToInt32(Globals.listHistory[i].total_win);
            }
            catch (Exception)
            {
                totalWin += 0;
            }
        }
        tempHistory.SetActive(true);

    }

    /// <summary>
    /// Blinks the "glow" child of every bet button three times, half a second on and half a second
    /// off, about three seconds in all. Each bet button needs a child named "glow".
    /// </summary>
    public IEnumerator Glowbets(){

       
        int glowcount = 0;
            while (glowcount < 3)
            {

                foreach (ABMouseEventScript eachbetbutton in betButtonsChilds)
                {

                    eachbetbutton.transform.Find("glow").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(.5f);

                foreach (ABMouseEventScript eachbetbutton in betButtonsChilds)
                {

                    eachbetbutton.transform.Find("glow").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(.5f);

                glowcount++;
            }
    }

    /// <summary>
    /// Waits until the end of the current frame and then finishes.
    /// </summary>
    public IEnumerator WinCounter(){
        
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Opens the info window and starts a coroutine that switches its history toggle on.
    /// </summary>
    public void InfoWindowShow(Button btName)
   {
        objInfoWindow.SetActive(true);
       StartCoroutine(ToggleValueChanged(objInfoWindow.GetComponent<InfoScript>().toggleHistory));
   }
 
    /// <summary>
    /// The toggle is set only after the end of the frame, so the window activated just before has
    /// had that frame before the change.
    /// </summary>
    IEnumerator ToggleValueChanged(Toggle toggle)
    {
        yield return new WaitForEndOfFrame();
        toggle.isOn = true;
    }
    
}
