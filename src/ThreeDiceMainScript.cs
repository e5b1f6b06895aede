/*
 * Runs a three-dice betting table in a Unity scene. Start wires the UI buttons and resets shared
 * state, and the bet buttons, undo stack and last-bet/double-up handlers then keep cartList, the
 * per-button bets and the TotalBet property in step. A spin checks each bet against its button's
 * lower limit, copies cartList into previousBet and hands the bets to Client.Submit_Data. Later,
 * AnimationStart and CheckWin decode a three-digit draw value into winners; CheckWin marks each
 * previous bet as won or lost through its button, and Move slides the resulting objects toward two
 * anchors before stopMove clears the table. Start must run before anything sets TotalBet, because
 * that static setter writes through mainScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Kimaya.Math;
using System.Linq;
using System;

public class ThreeDiceMainScript : MonoBehaviour
{
    List<int> m_t = new List<int>();
    /// <summary>
    /// Filled in Awake from the current game's dr_type bytes. Whether it contains "F" or "O"
    /// chooses between the countdown and play-button layouts, and whether the draw is read from
    /// valTDTimer or valTDSpin.
    /// </summary>
    public static string drtype = string.Empty;
    /// <summary>
    /// Read-only view of Globals.UserMoney. Double-up compares it against twice the current total
    /// bet.
    /// </summary>
    public static double Balance { get { return Globals.UserMoney; } }
    public GameObject objServerTime;
    public Button autoButton;
    public RectTransform settingsMask;
    public Button historyButton;
    /// <summary>
    /// CheckWin sets this to true when any bet wins. While it is true, Update starts a colour
    /// coroutine every frame and Move shows the first child of each win object. Move sets it back
    /// to false once all win objects arrive.
    /// </summary>
    private bool m_blink = false;
    public Button infoButton;
    public GameObject objInfo;
    public Button infoCloseButton;
    public Button homeButton;
    public Animator diceAnimator;
    public Button clearButton;
    public Button undoButton;
    public Button lastBetButton;
    public Button spinButton;
    public GameObject messageBox;
    public GameObject betButtons;
    public Image tableOverlay;
    public Text balanceText;
    public Text totalBetText;
    public Text totalWinText;
    public Toggle deleteBetToggle;
    public Toggle settings;
    public ThreeDiceButtonMouseEvent[] betButtonsChilds;
    public GameObject[] chipPrefabs;
    public MeshRenderer[] dice;
    public Material[] dieMaterials;
    public static GameObject coinInstancesContainer;
    /// <summary>
    /// Set in Start. The static TotalBet setter dereferences it, so setting TotalBet before Start
    /// throws.
    /// </summary>
    public static ThreeDiceMainScript mainScript;
    public static bool deleteBetFlag;
    public static int level;
    /// <summary>
    /// Static loop counter shared by SpinButtonOnclickHandler, ClearButtonOnclickHandler, Reload,
    /// DeleteBetEventHandler and LoadHistory. Every instance and every caller of these methods uses
    /// the same variable.
    /// </summary>
    private static int i;
    public static bool Exit = false;
    public static float ParTriolowerLimit;
    public static float ParTrioupperLimit;
    public static float AnyTriolowerLimit;
    public static float AnyTrioupperLimit;
    public static float SMEOlowerLimit;
    public static float SMEOupperLimit;
    public static float ParDoublelowerLimit;
    public static float ParDoubleupperLimit;
    public static float AnyDoublelowerLimit;
    public static float AnyDoubleupperLimit;
    public static float AnyOnelowerLimit;
    public static float AnyOneupperLimit;
    public static float TotallowerLimit;
    public static float TotalupperLimit;
    /// <summary>
    /// Three die faces taken from a draw value: hundreds, tens and units digit. ResultBar and
    /// CheckWin both overwrite it, so it holds whichever draw was decoded last.
    /// </summary>
    public static int[] winners = new int[3];
    /// <summary>
    /// Created with ten slots in Start and filled from chipPrefabs with Array.Copy, which throws if
    /// there are more than ten prefabs.
    /// </summary>
    public static GameObject[] chips;
    public static List<GameObject> coinInstances;
    /// <summary>
    /// Current bets, kept to one entry per bet name by AddToCart. previousBet is a separate list
    /// copied from it when a spin is pressed. The last-bet, double-up, limit and win checks replay
    /// previousBet.
    /// </summary>
    public static List<TDMyCart> cartList;
    public static List<TDMyCart> previousBet;
    /// <summary>
    /// Undo entries with an operation code: 'A' undoes an added quantity, 'R' restores a removed
    /// one, and 'L' reverses a last-bet or double-up replay, using myQuantity as the factor (1 or
    /// 2).
    /// </summary>
    public static Stack<TDUndo> undoStack;
    private static int chipSelected;
    public static double totalWin;
    public Button m_doubleUp;
    public GameObject objPlay;
    public GameObject objCountdownTimer;
    public static List<GameObject> m_lastInsatnce;
    private float DrawTime;
    public GameObject objResultPanel;
    public GameObject objResultElement;
    public Sprite[] resultSprites;
    public Toggle[] m_toggleChips;
    public Toggle[] m_toggleSelectedChips;
    public GameObject m_cnsInformation;
    /// <summary>
    /// Sum of previousBet quantities, recomputed in each AnimationStart.
    /// </summary>
    public int totalLastBet;
    /// <summary>
    /// Set by CheckLimit from the Globals maximum for the bet's tag. It is used only in the
    /// upper-limit message text.
    /// </summary>
    private int m_upperLimit;
    private int m_reminder;
    private string m_currentName;
    public AudioClip m_diceRoll;
    public AudioClip win;
    public AudioSource m_audio;
    private bool m_result = false;
    private int m_timer = 0;
    /// <summary>
    /// Holds the last numeric bet name parsed in CheckWin as a target total.
    /// </summary>
    private int Total;
    private bool m_chipCall;
    public int GlobalWin = 0;
    public Canvas m_canvas;
    public GameObject m_downObj;
    public GameObject m_upObj;
    public Text txtplayerid;
    public Text txttranid;
    public InputField autoInputfield;
    public Text m_min;
    public Text m_max;
    private static Dictionary<string, int> pn;

    private void Awake()
    {
        // Awake runs before Start, so drtype is ready for the layout choice there.
        // Globals.CurrentGameNumber must be a valid GameList index when the scene loads.
        drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        m_audio = GetComponent<AudioSource>();
    }
    void Start()
    {
        // Clears the transaction id and the blink/timer globals so a fresh table does not inherit
        // state from a previous game.
        Client.clientObj.trans_id = 0;
        Globals.m_timerOff = 0;
        Globals.m_timeron = 0;
        Globals.m_blnk = true;
        Globals.m_blinkOn = false;
        Globals.m_blinkOff = true;
        VirtualKeybourdScript.current = EventSystem.current;
        print("TD start");
        // Must precede the TotalBet = 0 below, because the setter reaches the buttons through
        // mainScript.
        mainScript = this;

        Globals.balanceText = balanceText;
        Globals.totalWinText = totalWinText;
        Globals.totalBettext = totalBetText;
        Globals.grandbet = 0;
        Globals.grandwin = 0;
        txtplayerid.text = "PlayId: " + Globals.machine.ToString();
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        // Picks the min/max labels from Globals.limit at index level−1 for levels 1 to 5. For
        // example, level 3 reads limit[2].ld0[0] and limit[2].ld1[0]. Any other level leaves both
        // labels as they are in the scene.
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
        Exit = false;
        // Goes through the setter, which disables the delete toggle, clear and spin buttons
        // because the total is zero.
        TotalBet = 0;
        Globals.TotalWin = 0;
        DeleteBetFlag = false;
        coinInstances = new List<GameObject>();
        m_lastInsatnce = new List<GameObject>();
        cartList = new List<TDMyCart>();
        previousBet = new List<TDMyCart>();
        chips = new GameObject[10];
        undoStack = new Stack<TDUndo>();
        // The lambda ignores the toggle's bool argument and passes the toggle itself, whose isOn
        // is read in the handler.
        deleteBetToggle.onValueChanged.AddListener((a) => DeleteBetToggleValueChanged(deleteBetToggle));
        clearButton.onClick.AddListener(() => ClearButtonOnclickHandler());
        undoButton.onClick.AddListener(() => Undone());
        lastBetButton.onClick.AddListener(() => LastBetButtonOnClickHandler());
        spinButton.onClick.AddListener(() => SpinButtonOnclickHandler());
        m_doubleUp.onClick.AddListener(() => DoubleUpBetOnClickHandler());
        // Replaces any inspector-assigned array with the bet buttons found under betButtons, in
        // hierarchy order. Clear, Spin and EnableDisableControls index this array.
        betButtonsChilds = betButtons.GetComponentsInChildren<ThreeDiceButtonMouseEvent>();
        coinInstancesContainer = GameObject.Find("CoinInstancesContainer");
		infoButton.onClick.AddListener (() => OpenCansInfo ());
        // Copies the prefabs into the ten-slot static array allocated above.
        Array.Copy(chipPrefabs, chips, chipPrefabs.Length);
        lastBetButton.interactable = false;
        undoButton.interactable = false;
        Globals.UserMoney = Globals.UserMoney;
        Globals.GetLastDrawForTime();
        Globals.GetLastDraw();
        ResultBar();

        // "F" is tested first, so a value containing both letters takes the countdown layout. A
        // value with neither letter leaves both objects as set in the scene.
        if (drtype.Contains("F"))
        {
            objPlay.SetActive(false);
            objCountdownTimer.SetActive(true);
        }
        else if (drtype.Contains("O"))
        {
            objPlay.SetActive(true);
            objCountdownTimer.SetActive(false);
        }
        autoButton.gameObject.SetActive(true);
        m_chipCall = true;
        // Starts the clock loop that refreshes the server-time label every 0.2 seconds for as long
        // as this behaviour runs.
        StartCoroutine(UpdateserverClock());
        Globals.selectMinimumCoin();
        StartCoroutine(ThreeDiceChipScript.objTDChipScript.updatePanel(true));
    }

	void OpenCansInfo() {
		m_cnsInformation.gameObject.SetActive (true);
	}

    /*************************Double Up Logic**************************/
    void DoubleUpBetOnClickHandler()
    {
        // Double-up first runs CheckLimit against previousBet; if any button's doubled bet passes
        // its upper limit, a message is shown once per previous bet and nothing changes. If twice
        // the current total exceeds the user's money, a low-balance message is shown. In that
        // branch currentname is empty, because CheckLimit returned false.
        string currentname;
        if (CheckLimit(out currentname))
        {
            foreach (TDMyCart cart in previousBet)
            {
                ThreeDiceButtonMouseEvent dle = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>();
                MessageBox.Show(" Your upper Limit is " + m_upperLimit + " in " + currentname);
            }
        }
        else
        {
            if ((Globals.TotalBet * 2) > Globals.UserMoney)
            {
                MessageBox.Show("Low Point " + currentname);
            }
            else
            {
                // Adds each button's current bet on top of itself. For example, 10 on SMALL and 5
                // on a total become 20 and 10, and TotalBet rises by 15.
                foreach (TDMyCart cart in previousBet)
                {
                    int value = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet;
                    TotalBet += (value);
                    betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet += (value);
                    betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().Instantiate(cart.myQuantity);
                }
                // Factor 2 lets Undone work out how much to take back: currentBet minus
                // currentBet/2.
                undoStack.Push(new TDUndo() { cartItem = new TDMyCart { myBet = null, myQuantity = 2 }, operation = 'L' });
            }
        }
    }


    /*********************************************************************/

    IEnumerator UpdateserverClock()
    {
        
        // Loops until the coroutine is stopped or the object is disabled or destroyed, formatting
        // the server time as day-month-year and 24-hour time.
        while (true)
        {
            objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Prepares the throw in one frame. It shows the transaction id only when a bet is placed,
    /// closes the info panel, locks the home and last-bet buttons, decodes the draw into winners,
    /// dresses the dice and starts the throw animation.
    /// </summary>
    public IEnumerator AnimationStart()
    {
        if(txttranid!=null)
        {
            if (Globals.TotalBet > 0 )
            {
                txttranid.text = "Tran Id: " + Client.clientObj.trans_id.ToString();
            }
            else
            {
                txttranid.text = string.Empty;
              }
        }
        
        m_cnsInformation.GetComponent<CloseScript>().CloseButtonClick();
        Globals.boolTDAnimation = false;
        homeButton.interactable=false;
        lastBetButton.gameObject.SetActive(true);
        lastBetButton.interactable = false;
        m_doubleUp.gameObject.SetActive(false);
        // The draw comes from the spin value in "O" mode and from the timer value in "F" mode.
        // With neither letter, winners keeps its last decoded value.
        if (drtype.Contains("O"))
        {
            SeparateNumbers(Globals.valTDSpin);
        }
        else if (drtype.Contains("F"))
        {
            SeparateNumbers(Globals.valTDTimer);
        }
        // Shuffle which die shows which result
        int[] array = new int[] { 0, 1, 2 };
        Kimaya.Math.KRandom.Shuffle(array);
        // dieMaterials holds three blocks of six faces (0–5, 6–11, 12–17), and each result slot
        // uses its own block. For example, winners {3,5,1} gives indices 2, 10 and 12. The shuffle
        // only decides which mesh shows which slot. Each digit must be 1 to 6; a 0 would give a
        // negative index.
        dice[array[0]].material = dieMaterials[winners[0] - 1];
        dice[array[1]].material = dieMaterials[winners[1] - 1 + 6];
        dice[array[2]].material = dieMaterials[winners[2] - 1 + 12];
        autoInputfield.interactable=false;
        VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);
        // The integer Range excludes its maximum, so the animation variant is 0 to 6.
        diceAnimator.SetInteger("Animation", UnityEngine.Random.Range(0, 7));
        diceAnimator.SetTrigger("Throw");
        totalLastBet = 0;
        foreach (TDMyCart cart in previousBet)
        {
            totalLastBet += Convert.ToInt32(cart.myQuantity);
        }
        yield return null;
    }

    IEnumerator stopMove()
    {
        // The one-second pause comes before the table is cleared, the draw list is refreshed and
        // the broadcast receiver is restarted.
        yield return new WaitForSeconds(1f);
        print("In StopMove" + System.DateTime.Now + " " + System.DateTime.Now.Millisecond);
        txttranid.text=string.Empty;
        // Zeroes all bets, destroys chip instances and, when auto-spin is idle, re-enables the
        // controls.
        ClearButtonOnclickHandler();
        Globals.boolInteractable = true;
        Globals.GetLastDraw();
        Globals.RestartBroadcastReseiver(false);
    }

    IEnumerator Move()
    {
        
        // With no win or loss objects, or with Globals.ecount non-zero, the animation is skipped
        // and the table is cleared straight away.
        if ((Globals.m_looseObj.Count == 0 && Globals.m_winObj.Count == 0) || Globals.ecount != 0)
        {
            StartCoroutine("stopMove");
        }
        else
        {
            // Waits three seconds before the chips start moving. The loop then runs about every
            // 0.01 seconds until both lists are empty.
            yield return new WaitForSeconds(3f);
            while (Globals.m_looseObj.Count != 0 || Globals.m_winObj.Count != 0)
            {
                float m_width = Screen.currentResolution.width;
                float m_height = Screen.currentResolution.height;
                float FracLastJourney = 0; float FracFirstJourney = 0;
                float enddistance = 0;
                float Firstdistance = 0;
                int i = 0, j = 0; float canFistYVal = m_upObj.transform.position.y; float canEndYVal = m_downObj.transform.position.y;
                float canFirstXval = m_upObj.transform.position.x; float canEndXVAl = m_downObj.transform.position.x;
                float valZ = m_canvas.transform.position.z;
                Vector3 canEnd = new Vector3(canEndXVAl, canEndYVal, valZ); Vector3 canFirst = new Vector3(canFirstXval, canFistYVal, valZ);
                int loos_last = 0; int win_last = 0;
                yield return new WaitForSeconds(.01f);
                // Sets the first child of each win object to follow m_blink on every step of the
                // loop.
                foreach (Globals.WinObjs o in Globals.m_winObj)
                {
                    o.WinObj.transform.GetChild(0).gameObject.SetActive(m_blink);
                }
                // Loss objects move first, toward the m_upObj anchor. Win objects move only after
                // the loss list has been cleared.
                if (Globals.m_looseObj.Count > 0)
                {
                    loos_last = 0; j = 0;
                    while (j < Globals.m_looseObj.Count)
                    {
                        if (Globals.m_looseObj[j].LooseObj != null)
                        {
                            Firstdistance = Vector3.Distance(Globals.m_looseObj[j].LooseObj.transform.position, canFirst);
                            // The Lerp fraction is speed·deltaTime/distance, so each step moves
                            // about speed·deltaTime units. For example, speed 500, deltaTime 0.02
                            // and distance 200 give a fraction of 0.05, which is 10 units.
                            FracFirstJourney = Globals.m_looseObj[j].m_sped * Time.deltaTime / Firstdistance;
                            Globals.m_looseObj[j].LooseObj.transform.position = Vector3.Lerp(Globals.m_looseObj[j].LooseObj.transform.position, canFirst, FracFirstJourney);
                            // A loss object counts as arrived once its y is above the anchor's y
                            // minus 1. Destroyed objects also count, so the list clears when every
                            // entry qualifies in the same pass.
                            if (Globals.m_looseObj[j].LooseObj.transform.position.y > canFistYVal - 1f)
                            {
                                loos_last++;
                            }
                        }
                        else
                        {
                            loos_last++;
                        }
                        if (loos_last == Globals.m_looseObj.Count)
                        {
                            Globals.m_looseObj.Clear();
                            if (Globals.m_winObj.Count == 0)
                            {
                                StartCoroutine("stopMove");
                            }
                        }
                        j++;
                    }
                }
                else if (Globals.m_winObj.Count > 0)
                {
                    i = 0;
                    while (i < Globals.m_winObj.Count)
                    {
                        if (Globals.m_winObj[i].WinObj != null)
                        {
                            enddistance = Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position, canEnd);
                            FracLastJourney = Globals.m_winObj[i].m_sped * Time.deltaTime / enddistance;
                            Globals.m_winObj[i].WinObj.transform.position = Vector3.Lerp(Globals.m_winObj[i].WinObj.transform.position, canEnd, FracLastJourney);
                            // Both x values are rounded to integers before comparing, so a win
                            // object counts as arrived once it reaches or passes the m_downObj
                            // anchor's x.
                            if (Convert.ToInt32(Globals.m_winObj[i].WinObj.transform.position.x) <= Convert.ToInt32(canEndXVAl))
                            {
                                win_last++;
                            }
                        }
                        if (win_last == Globals.m_winObj.Count)
                        {
                            // Clearing the win list ends the outer loop after this pass and stops
                            // the blinking.
                            Globals.m_winObj.Clear();
                            m_blink = false;
                            StartCoroutine("stopMove");
                        }
                        i++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the result list.
    /// </summary>
    public void ResultBar()
    {
        // When the panel holds only its first child, one element is built for every draw in the
        // list. Otherwise only the draws beyond the existing elements are built. For example, 10
        // draws and 7 children (6 rows) build 4 rows, for indices 6 to 9. If the list is shorter
        // than the panel, the count is negative and nothing is built.
        bool flag = false;
        totalWinText.text = (Globals.ConvertToDisplayMoney(Globals.TotalWin));
        int count = Globals.DrawResultList.Count - (objResultPanel.transform.childCount - 1);
        if (objResultPanel.transform.childCount == 1)
        {
            count = Globals.DrawResultList.Count;
        }
        else
        {
            flag = true;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject tempResult = Instantiate(objResultElement);
            tempResult.transform.SetParent(objResultPanel.transform, false);
            // Each new row is inserted right after the panel's first child, so the last draw
            // processed ends up displayed first.
            tempResult.transform.SetSiblingIndex(1);
            string val;
            if (!flag)
            {
                val = System.Text.Encoding.ASCII.GetString(Globals.DrawResultList[i].slno);
            }
            else
            {
                val = System.Text.Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (count - 1) + i].slno);
            }
            // Takes the second to fourth characters of slno as the three-digit draw; a string
            // shorter than four characters throws. For example, characters "352" give dice 3, 5
            // and 2, with total 10.
            val = val.Substring(1, 3);
            int totalWin = Convert.ToInt32(val);
            SeparateNumbers(totalWin);
            int sum = winners[0] + winners[1] + winners[2];
            // resultSprites also comes in blocks of six, but in a different order from the die
            // materials: the first die uses block 12, the second block 0 and the third block 6.
            tempResult.transform.GetChild(0).GetComponent<Image>().sprite = resultSprites[winners[0] - 1 + 12];
            tempResult.transform.GetChild(1).GetComponent<Image>().sprite = resultSprites[winners[1] - 1];
            tempResult.transform.GetChild(2).GetComponent<Image>().sprite = resultSprites[winners[2] - 1 + 6];
            tempResult.transform.GetChild(3).GetComponent<Text>().text = sum.ToString();
        }
    }

    /// <summary>
    /// Checks the win.
    /// </summary>
    public void CheckWin()
    {
        // Reload zeroes the totals, cartList and button bets before judging. Each previousBet
        // entry is then checked by its button's object name against the decoded draw, but only
        // when a bet was placed.
        Reload();
        if (Globals.timerBetPlaced)
        {
            bool flag = false;
            if (previousBet.Count > 0)
            {
                foreach (TDMyCart c in previousBet)
                {
                    flag = false;
                    ThreeDiceButtonMouseEvent dle = betButtons.transform.Find(c.myBet).GetComponent<ThreeDiceButtonMouseEvent>();
                    if (drtype.Contains("O"))
                    {
                        SeparateNumbers(Globals.valTDSpin);
                    }
                    else
                    {
                        SeparateNumbers(Globals.valTDTimer);
                    }

                    // Single-number bets ONE to SIX win when any die shows that face, however many
                    // dice match.
                    if (dle.name == "ONE")
                    {
                        if (winners[0] == 1 || winners[1] == 1 || winners[2] == 1)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "TWO")
                    {
                        if (winners[0] == 2 || winners[1] == 2 || winners[2] == 2)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "THREE")
                    {
                        if (winners[0] == 3 || winners[1] == 3 || winners[2] == 3)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "FOUR")
                    {
                        if (winners[0] == 4 || winners[1] == 4 || winners[2] == 4)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "FIVE")
                    {
                        if (winners[0] == 5 || winners[1] == 5 || winners[2] == 5)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "SIX")
                    {
                        if (winners[0] == 6 || winners[1] == 6 || winners[2] == 6)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "SMALL")
                    {
                        // SMALL (total 3–10), BIG (11–18), ODD and EVEN all lose on a triple. For
                        // example, 2,2,2 makes neither SMALL nor EVEN win.
                        if ((winners[0] == winners[1]) && (winners[1] == winners[2]))
                        {
                        }
                        else if (((winners[0] + winners[1] + winners[2]) >= 3) && ((winners[0] + winners[1] + winners[2]) <= 10))
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "BIG")
                    {
                        if ((winners[0] == winners[1]) && (winners[1] == winners[2]))
                        {
                        }
                        else if (((winners[0] + winners[1] + winners[2]) >= 11) && ((winners[0] + winners[1] + winners[2]) <= 18))
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "ODD")
                    {
                        if ((winners[0] == winners[1]) && (winners[1] == winners[2]))
                        {
                        }
                        else if (((winners[0] + winners[1] + winners[2]) % 2) != 0)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "EVEN")
                    {
                        if ((winners[0] == winners[1]) && (winners[1] == winners[2]))
                        {
                        }
                        else if (((winners[0] + winners[1] + winners[2]) % 2) == 0)
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name == "123456")
                    {
                        // "123456" wins on any triple.
                        if ((winners[0] == winners[1]) && (winners[1] == winners[2]))
                        {
                            flag = true;
                        }
                    }
                    else if (dle.name.Contains("-"))
                    {
                        // Dashes are dropped and the remaining characters are read as digits.
                        // Three digits must match the dice in die order. Two digits win when the
                        // first matches some die and the second matches one of the other two. For
                        // example, "2-5" with dice 5,3,2 wins; "3-3" with 3,1,4 loses, but wins
                        // with 3,3,4.
                        string strval = dle.name;
                        strval = strval.Replace("-", string.Empty);
                        char[] charArr = strval.ToArray();
                        int val = charArr[0] - '0';
                        int val1 = charArr[1] - '0';
                        if (strval.Length == 3)
                        {
                            int val2 = charArr[2] - '0';
                            if (winners[0] == val && winners[1] == val1 && winners[2] == val2)
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            if (val == winners[0])
                            {
                                if (val1 == winners[1])
                                {
                                    flag = true;
                                }
                                else if (val1 == winners[2])
                                {
                                    flag = true;
                                }
                            }
                            else if (val == winners[1])
                            {
                                if (val1 == winners[0])
                                {
                                    flag = true;
                                }
                                else if (val1 == winners[2])
                                {
                                    flag = true;
                                }
                            }
                            else if (val == winners[2])
                            {
                                if (val1 == winners[0])
                                {
                                    flag = true;
                                }
                                else if (val1 == winners[1])
                                {
                                    flag = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other name is parsed as a target total; "10" wins when the three
                        // dice add to 10. A name that is not an integer throws FormatException.
                        Total = int.Parse(dle.name);
                        if (winners[0] + winners[1] + winners[2] == Total)
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        // The button's bet is set back to the stake before the win or loss
                        // instance is made, because Reload zeroed it.
                        dle.currentBet = c.myQuantity;
                        dle.CurrentWinInstance(c.myQuantity);
                        m_blink = true;

                    }
                    else
                    {
                        dle.currentBet = c.myQuantity;
                        dle.CurrentLooseInstance(c.myQuantity);

                    }
                }
            }
        }
    }

    void Update()
    {
        // While m_blink is true, a new ColorCount coroutine is started on every frame.
        if (m_blink)         {             StartCoroutine(Globals.ColorCount(m_blink));         }
    }

    /// <summary>
    /// Separates the numbers.
    /// </summary>
    /// <param name="input">Input.</param>
    private void SeparateNumbers(int input)
    {
        // Splits the last three decimal digits: 452 gives 4, 5 and 2, and 1452 also gives 4, 5 and
        // 2. The digits are not checked to be in the range 1 to 6.
        winners[0] = input / 100 % 10;
        winners[1] = input / 10 % 10;
        winners[2] = input % 10;
    }

    /// <summary>
    /// Spins the button onclick handler.
    /// </summary>
    public void SpinButtonOnclickHandler()
    {
        // Nothing happens when no bet is placed. Only the first Globals.NumberOfButtons buttons
        // are checked, so that value must not exceed the button array's length.
        if (TotalBet > 0) {
            for (i = 0; i < Globals.NumberOfButtons; i++) {
                int TempMybet = betButtonsChilds [i].GetComponent<ThreeDiceButtonMouseEvent> ().currentBet;
                float TemplowerLimti = betButtonsChilds [i].GetComponent<ThreeDiceButtonMouseEvent> ().lowerLimit;
                // A button with zero bet is skipped. A non-zero bet below its lower limit (for
                // example 5 against a limit of 10) resets auto-spin, clears every bet and cancels
                // the spin before anything is submitted.
                if (TempMybet != 0 && TempMybet < TemplowerLimti) {
                    MessageBox.Show ("Lower Limit for " + betButtonsChilds [i].name + " is " + betButtonsChilds [i].lowerLimit);
                    AutoSpinControler.thisObj.reset ();
                    ClearButtonOnclickHandler ();
                    return;
                }
            }
            // Runs before submission so the controls are locked and previousBet holds this round's
            // bets by the time Client sends them.
            PlayButtonPressed ();
            bool another = Client.clientObj.Submit_Data (gameObject);
            // CheckWin judges bets only while this flag is set.
            Globals.timerBetPlaced = true;
        }
	}
    private void PlayButtonPressed()
    {
        EnableDisableControls(false);
        spinButton.interactable = false;
        lastBetButton.interactable = false;
        m_doubleUp.interactable = false;
        clearButton.interactable = false;
        deleteBetToggle.isOn = false;
        deleteBetToggle.interactable = false;
        // Undo history does not survive a spin.
        undoStack.Clear();
        undoButton.interactable = false;
        autoButton.interactable = false;
        infoButton.interactable = false;
		if(!drtype.Contains("O"))
        {
            historyButton.interactable = true;
        }
        // ToList builds a new list, so clearing cartList later does not empty previousBet.
        previousBet = cartList.ToList();
    }

    private void DeleteBetToggleValueChanged(Toggle toggle)
    {
        // Turning the toggle on shows the overlay on every chip and the table overlay; turning it
        // off hides them.
        DeleteBetFlag = toggle.isOn;
        DeleteBetEventHandler(toggle.isOn);
        tableOverlay.enabled = toggle.isOn;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ThreeDiceMainScript"/> delete bet flag.
    /// </summary>
    /// <value><c>true</c> if delete bet flag; otherwise, <c>false</c>.</value>
    public static bool DeleteBetFlag
    {
        get { return deleteBetFlag; }
        set { deleteBetFlag = value; }
    }
    public static float TotalBet
    {
        get { return Globals.TotalBet; }
        set
        {
            // Every total change updates the controls. At zero or below, the delete toggle, clear
            // and spin are disabled, and coinInstances is swapped for an empty list without
            // destroying its objects.
            Globals.TotalBet = value;
            if (Globals.TotalBet <= 0)
            {
                mainScript.deleteBetToggle.isOn = false;
                mainScript.deleteBetToggle.interactable = false;
                coinInstances = new List<GameObject>();
                mainScript.clearButton.interactable = false;
                mainScript.spinButton.interactable = false;
            }
            else
            {
                // Delete and clear stay locked while auto-spin is looping or has spins pending.
                // Spin is enabled only when the auto-spin controller's flag is off.
                mainScript.deleteBetToggle.interactable = !AutoSpinControler.thisObj.loop && AutoSpinControler.thisObj.spin == 0;
                mainScript.clearButton.interactable = !AutoSpinControler.thisObj.loop && AutoSpinControler.thisObj.spin == 0;
                if (AutoSpinControler.thisObj && !AutoSpinControler.thisObj.flag )
                {
                    mainScript.spinButton.interactable = true;
                }
            }
        }
    }
    public static int ChipSelected
    {
        get { return chipSelected; }
        set
        {
            chipSelected = value;
        }
    }
    /// <summary>
    /// Clears the button onclick handler.
    /// </summary>
    public void ClearButtonOnclickHandler()
    {
        // Replacing the win and loss lists empties what Move iterates, and each button's chip
        // instance is destroyed immediately rather than at frame end.
        TotalBet = 0;
        Globals.TotalWin = 0;
        totalWinText.text = (Globals.ConvertToDisplayMoney(Globals.TotalWin));
        Globals.m_winObj = new List<Globals.WinObjs>();
        Globals.m_looseObj = new List<Globals.LooseObjs>();
        cartList.Clear();
        for (i = 0; i < betButtonsChilds.Length; i++)
        {
            betButtonsChilds[i].currentBet = 0;
            DestroyImmediate(betButtonsChilds[i].instance);
        }
        // Controls come back only when auto-spin has no spins pending. The loop flag is cleared
        // whenever a controller exists.
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            EnableDisableControls(true);
            undoStack = new Stack<TDUndo>();
            undoButton.interactable = false;
            lastBetButton.gameObject.SetActive(true);
            m_doubleUp.gameObject.SetActive(false);
            // Last bet is available only when a previous round left bets.
            lastBetButton.interactable = !(previousBet.Count == 0);
            autoButton.interactable = true;
            if (!AutoSpinControler.thisObj.flag)
            {
                infoButton.interactable = historyButton.interactable = true;
            }
            homeButton.interactable = true;
            autoInputfield.interactable = true;
        }
        if (AutoSpinControler.thisObj != null)
        {
            AutoSpinControler.thisObj.loop = false;
        }
    }
    /// <summary>
    /// Reload this instance.
    /// </summary>
    public void Reload()
    {
        // Unlike ClearButtonOnclickHandler, this keeps chip instances, the win and loss lists and
        // the UI state, and gives cartList a new list instead of clearing it.
        TotalBet = 0;
        Globals.TotalWin = 0;
        cartList = new List<TDMyCart>();
        for (i = 0; i < betButtonsChilds.Length; i++)
        {
            betButtonsChilds[i].currentBet = 0;
        }
        for (i = 0; i < coinInstancesContainer.GetComponent<Transform>().childCount; i++)
        {
        }
    }
    /// <summary>
    /// Deletes the bet event handler.
    /// </summary>
    /// <param name="input">If set to <c>true</c> input.</param>
    public void DeleteBetEventHandler(bool input)
    {
        // Each coin instance needs a child named "Overlay"; without one, this throws
        // NullReferenceException.
        for (i = 0; i < coinInstances.Count; i++)
        {
			coinInstances [i].transform.Find ("Overlay").gameObject.SetActive (input);
        }
    }
    /// <summary>
    /// Undone this instance.
    /// </summary>
    public void Undone()
    {
        if (undoStack.Count > 0)
        {
            // Switching the toggle off fires its listener, which hides the delete overlays before
            // the undo is applied.
            if (deleteBetToggle.isOn)
            {
                deleteBetToggle.isOn = false;
            }
            TDUndo last = undoStack.Pop();
            if (undoStack.Count <= 0)
            {
                undoButton.interactable = false;
            }
            if (last.operation == 'A')
            {
                // An 'A' entry subtracts the added quantity from the total, the button's bet and
                // its chip stack. An 'R' entry adds the removed quantity back the same way.
                TotalBet -= last.cartItem.myQuantity;
                betButtons.transform.Find(last.cartItem.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet -= last.cartItem.myQuantity;
                betButtons.transform.Find(last.cartItem.myBet).GetComponent<ThreeDiceButtonMouseEvent>().Instantiate(-last.cartItem.myQuantity);

            }
            else if (last.operation == 'R')
            {
                TotalBet += last.cartItem.myQuantity;
                betButtons.transform.Find(last.cartItem.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet += last.cartItem.myQuantity;
                betButtons.transform.Find(last.cartItem.myBet).GetComponent<ThreeDiceButtonMouseEvent>().Instantiate((last.cartItem.myQuantity));
            }
            else if (last.operation == 'L')
            {
                foreach (TDMyCart cart in previousBet)
                {
                    // Keeps currentBet − currentBet/factor, using integer division. After
                    // double-up (factor 2), 20 drops to 10 and 15 drops to 8. After last-bet
                    // (factor 1), the result is 0, so the bet is removed through the button's
                    // RemoveBet instead.
                    int Lastbetval = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet / last.cartItem.myQuantity;
                    Lastbetval = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet - Lastbetval;
                    if (Lastbetval > 0)
                    {
                        betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet = Lastbetval;
                        betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().Instantiate(Lastbetval);
                        TotalBet -= Lastbetval;
                    }
                    else
                    {
                        betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().RemoveBet();
                    }
                }
                // Once nothing is left on the table, last bet is offered again in place of
                // double-up.
                if (TotalBet == 0)
                {
                    lastBetButton.transform.gameObject.SetActive(true);
                    lastBetButton.interactable = true;
                    m_doubleUp.transform.gameObject.SetActive(false);
                    m_doubleUp.interactable = false;
                }
            }
        }
        else
        {
            undoButton.interactable = false;
        }
    }
    /// <summary>
    /// Enables/disables controls
    /// </summary>
    public void EnableDisableControls(bool value)
    {
        // Every bet button must carry a Button component.
        foreach (ThreeDiceButtonMouseEvent t in betButtonsChilds)
        {
			t.GetComponent<Button>().interactable = value;
        }
    }
    /// <summary>
    /// Adds to through delete bet to cart.
    /// </summary>
    /// <param name="input">Input.</param>
    public void AddToCart(TDMyCart input)
    {
        try
        {
            // When no entry has the same myBet, IndexOf returns −1, the indexer throws
            // ArgumentOutOfRangeException and the catch appends the entry. An existing entry is
            // replaced, so each bet name appears once.
            int index = cartList.IndexOf(cartList.Find((o) => o.myBet == input.myBet));
            cartList[index] = input;
        }
        catch (ArgumentOutOfRangeException e)
        {
            cartList.Add(input);
        }
    }
    /// <summary>
    /// Removes from cart.
    /// </summary>
    /// <param name="input">Input.</param>
    public void RemoveFromCart(TDMyCart input)
    {
        try
        {
            // For an absent bet, RemoveAt(−1) throws and the exception is swallowed, so the list
            // stays unchanged.
            int index = cartList.IndexOf(cartList.Find((o) => o.myBet == input.myBet));
            cartList.RemoveAt(index);
        }
        catch (Exception e)
        {
        }
    }
    /// <summary>
    /// Checks the limit.
    /// </summary>
    /// <returns><c>true</c>, if limit was checked, <c>false</c> otherwise.</returns>
    public bool CheckLimit(out string currentname)
    {
        // The tag chooses the label and the Globals maximum used in the message. The test itself
        // compares twice the button's currentBet with the button's own upperLimit. For example,
        // 300 against 500 passes, since 600 > 500. Each branch assigns currentname, and the method
        // returns at the first previous bet that fails.
        foreach (TDMyCart cart in previousBet)
        {
            ThreeDiceButtonMouseEvent dle = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>();
            switch (dle.gameObject.tag)
            {
                case "ParTrio":
                    currentname = "Trio";
                    m_upperLimit = (int)Globals.TD_MaxParTrioValue;
                    break;
                case "AnyTrio":
                    currentname = "All Trio";
                    m_upperLimit = (int)Globals.TD_MaxAnyTrioValue;
                    break;
                case "SMEO":
                    currentname = "Small / Big / Even / Odd";
                    m_upperLimit = (int)Globals.TD_MaxSMEOValue;
                    break;
                case "ParDouble":
                    currentname = "Double";
                    m_upperLimit = (int)Globals.TD_MaxParDoubleValue;
                    break;
                case "AnyDouble":
                    currentname = "Two Dice";
                    m_upperLimit = (int)Globals.TD_MaxAnyDoubleValue;
                    break;
                case "AnyOne":
                    currentname = "One Dice";
                    m_upperLimit = (int)Globals.TD_MaxAnyOneValue;
                    break;
                case "Total":
                    currentname = "Total";
                    m_upperLimit = (int)Globals.TD_MaxTotalValue;
                    break;
                default:
                    currentname = string.Empty;
                    break;
            }
            if (dle.currentBet + dle.currentBet > dle.upperLimit)
            {
                return true;
            }
        }
        currentname = string.Empty;
        return false;
    }
    public bool isLastBetAvailable()
    {
        // True when a previous round left bets to replay.
        if (previousBet.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Last bet button on click handler.
    /// </summary>
    public void LastBetButtonOnClickHandler()
    {
        // With no previous bets, the button is disabled and nothing else happens.
        if (previousBet.Count <= 0)
        {
            lastBetButton.interactable = false;
            return;
        }
        // The table is cleared first unless auto-spin is looping, so the replay replaces the
        // current bets. A cleared table makes CheckLimit see zero bets.
        if (AutoSpinControler.thisObj != null && ! AutoSpinControler.thisObj.loop )
        {
            ClearButtonOnclickHandler();
        }
        if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
        {
            lastBetButton.gameObject.SetActive(false);
            m_doubleUp.gameObject.SetActive(true);
        }
        Globals.TotalWin = 0;
        string currentname;
        if (CheckLimit(out currentname))
        {
            foreach (TDMyCart cart in previousBet)
            {
                ThreeDiceButtonMouseEvent dle = betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>();
                MessageBox.Show(" Your upper Limit is " + m_upperLimit + " in " + currentname);
            }
        }
        else
        {
            // Each button's bet is set to the stored quantity and added to the total. For example,
            // previous bets of 10 and 5 give TotalBet 15.
            foreach (TDMyCart cart in previousBet)
            {
                betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().currentBet = Convert.ToInt32(cart.myQuantity);
                betButtons.transform.Find(cart.myBet).GetComponent<ThreeDiceButtonMouseEvent>().Instantiate(cart.myQuantity);
                TotalBet += cart.myQuantity;
            }
            // Factor 1 makes Undone remove each replayed bet completely.
            undoStack.Push(new TDUndo() { cartItem = new TDMyCart { myBet = null, myQuantity = 1 }, operation = 'L' });
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0)
            {
                lastBetButton.gameObject.SetActive(false);
                m_doubleUp.gameObject.SetActive(true);
                m_doubleUp.interactable = true;
                undoButton.interactable = true;
            }
            // Reads the first character, so an empty drtype throws. Spin is unlocked here only
            // when the auto-spin window is hidden.
            if ((drtype[0] == 'O') && (AutoSpinControler.thisObj != null) && (!AutoSpinControler.thisObj.window.activeSelf))
            {
                spinButton.interactable = true;
            }
        }
    }
    /// <summary>
    /// Loads the history.
    /// </summary>
    public void LoadHistory(UnityEngine.GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        int i2;
        int g;
        int g1;
        double grandbetTemp;
        double grandWinTemp;
        // Rows are built only while Globals.boolInteractable is true. Rows come from listHistory
        // indices start to end−1, and each new row is inserted at the top, so the highest index
        // shows first.
        if (Globals.boolInteractable)
        {
            grandWinTemp = 0;
            grandbetTemp = 0;
            for (i = startHistoryindex; i < endHistoryindex; i++)
            {
                string s = string.Empty;
                GameObject element = null;
                if (Globals.isrolling == 0)
                {
                    // The template row depends on Globals.isrolling: zero uses HistoryElement,
                    // anything else uses HistoryElementRC.
                    element = Instantiate<GameObject>(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElement").gameObject);
                }
                else
                {
                    element = Instantiate<GameObject>(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElementRC").gameObject);
                }
                element.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
                element.transform.SetSiblingIndex(0);
                element.SetActive(true);
                // The opening balance appears only on the first row of each draw. Draw times are
                // compared as integers after removing the colons, so "10:15" becomes 1015, and
                // rows with equal values belong to the same draw.
                if (i == 0)
                {
                    element.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
                }
                else if (i <= Globals.listHistory.Count - 1)
                {
                    // compares the draw time with the previous entry
                    s = Globals.listHistory[i].play_draw;
                    s = s.Replace(":", string.Empty);
                    i2 = Convert.ToInt32(s);
                    s = Globals.listHistory[i - 1].play_draw;
                    s = s.Replace(":", string.Empty);
                    g = Convert.ToInt32(s);
                    if (i2 == g)
                    {
                        element.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        element.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = (Globals.listHistory[i].open_bal);
                    }
                }
                else
                {
                    element.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                // The closing balance appears only on the last row of each draw; the final list
                // entry always shows it.
                if (i == Globals.listHistory.Count - 1)
                {
                    element.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
                }
                else if (i >= 0)
                {
                    // compares the draw time with the next entry
                    s = Globals.listHistory[i].play_draw;
                    s = s.Replace(":", string.Empty);
                    i2 = Convert.ToInt32(s);
                    s = Globals.listHistory[i + 1].play_draw;
                    s = s.Replace(":", string.Empty);
                    g1 = Convert.ToInt32(s);
                    if (i2 == g1)
                    {
                        element.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                    }
                    else
                    {
                        element.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
                    }
                }
                else
                {
                    element.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
                }
                element.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
                element.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
                element.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
                // total_bet is parsed as a float and scaled by TDMrp. For example, "25" with TDMrp
                // 10 shows 250.
                double temp = float.Parse(Globals.listHistory[i].total_bet) * Globals.TDMrp;
                grandbetTemp += temp;
                element.transform.Find("TotalBet").GetComponentInChildren<Text>().text = temp.ToString();
                element.transform.Find("TotalWin").GetComponentInChildren<Text>().text = (Globals.listHistory[i].total_win);
                element.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = ( Globals.listHistory[i].bal_cr_dr);
                if (element.transform.Find("Rolling") != null)
                {
                    element.transform.Find("Rolling").GetComponentInChildren<Text>().text = (Globals.listHistory[i].rolling_com);
                }
                // The result field parses as a three-digit number whose digits are 1 to 6, or as
                // -1 while the row waits for its draw.
                int ihistory = int.Parse(Globals.listHistory[i].result);
                // For example, 416 gives c=4, c2=1 and c3=6. Dice 1 shows 1 from block 0, Dice 2
                // shows 6 from block 6, Dice 3 shows 4 from block 12, and the text shows 11.
                int c = (ihistory / 100) % 10;
                int c2 = (ihistory / 10) % 10;
                int c3 = ihistory % 10;
                // Dice and win totals are filled only for drawn trantype 128 rows. Other rows keep
                // the template's dice images, and their winnings are left out of grandWinTemp.
                if (Globals.listHistory[i].trantype == 128 && ihistory > 0)
                {
                    element.transform.Find("Result").Find("Result Panel").Find("Dice 1").GetComponent<Image>().sprite = resultSprites[c2 - 1];
                    element.transform.Find("Result").Find("Result Panel").Find("Dice 2").GetComponent<Image>().sprite = resultSprites[c3 - 1 + 6];
                    element.transform.Find("Result").Find("Result Panel").Find("Dice 3").GetComponent<Image>().sprite = resultSprites[c - 1 + 12];
                    element.transform.Find("Result").Find("Result Panel").Find("Text").GetComponent<Text>().text = (c + c2 + c3).ToString();
                    try
                    {
                        // A total_win that is not an integer throws, and the catch leaves that row
                        // out of the running total.
                        grandWinTemp += Convert.ToInt32(Globals.listHistory[i].total_win);
                    }
                    catch (Exception e)
                    {
                        grandWinTemp = grandWinTemp;
                    }
                }
                // trans_id is parsed to int with no catch, so a non-numeric id stops the history
                // build at that row.
                element.transform.Find("TotalBet").GetComponent<DiceHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
                element.transform.Find("TotalWin").GetComponent<DiceHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
            }
            tempHistory.SetActive(true);
            GameObject run = GameObject.Find("TotalTotalBet");
            // The footer totals come from Globals.grandbet (scaled by TDMrp) and Globals.grandwin.
            run.GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.TDMrp).ToString();
            GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
        }
    }

    public void BackToMenu() {
        // Re-enables all ten chip toggles and sets Exit. Bets are cleared before previousBet and
        // the draw and history data are emptied.
        Globals.m_chipON_OFF = new bool[]{ true, true, true, true, true, true, true, true, true, true};
        Exit = true;
        ClearButtonOnclickHandler ();
        previousBet.Clear ();
        Globals.DrawTimeArray = null;
        Globals.DrawResultList.Clear ();
        Globals.listHistory.Clear ();
        TotalBet = 0;
        Globals.TotalWin = 0;
        // Setting both game indices to −1 marks that no game is selected.
        Globals.CurrentGameNumber = -1;
        Globals.currentGameLevel = -1;
        // LoadScene completes on the next frame, so the receiver restart and the ecount reset
        // below still run in this one.
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.RestartBroadcastReseiver(false);
        Globals.ecount = 0;
    }
}
