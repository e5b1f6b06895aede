/*
 * Drives a roulette screen's top-left panel: every frame it shows the server time, and for timed
 * draws it runs a countdown that recolours the clock, plays warning sounds and, in the last five
 * seconds, locks the bet controls and submits any stake. Other scripts push in a result by setting
 * the static FinalResult and boolShowResulTopLeft. The next Update then shows the number with its
 * dozen, half, parity and colour, and adds it to per-number and red/black/odd/even tallies.
 * Outside the mobile European layout it also refreshes occurrence percentages and hot and cold
 * lists. Start seeds those tallies from Globals.DrawResultList, so it must run before the first
 * result arrives. The remaining methods reset shared Globals and return to the menu, open and
 * close the info window, fill a history panel and play sounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TopLeftCamera : MonoBehaviour
{

    #region PUBIC_DECLARATIONS
    /// <summary>
    /// Set from outside to ask the next Update to render FinalResult once; Update clears it
    /// straight away. It starts true so the first frame also runs the statistics block.
    /// </summary>
    public static bool boolShowResulTopLeft = true;
    /// <summary>
    /// Winning number of the latest draw, or -1 for none. Update uses it as an index into clip and
    /// numbersCount, so it must stay within both arrays.
    /// </summary>
    public static int FinalResult = -1;
    public static bool boolUpdateTime = true;

    public UnityEngine.GameObject[] m_rouleteGameObjs;
    public GameObject objServerTime;
    public GameObject objRemainingTime, objRemainingTimeBackgroundImage;
    public Text txtplayerid;
    /// <summary>
    /// Index 0 is shown while table draws accept bets and index 1 while they do not.
    /// </summary>
    public Sprite[] spBetStatus = new Sprite[2];
    GameObject objClock, objClocker;
    public static bool PlaySound = true;
    bool Exit;
    GameObject objBetStatusImage;
    /// <summary>
    /// Result panel and its label objects are looked up by name in Start rather than assigned in
    /// the inspector.
    /// </summary>
    public GameObject objResult;
    GameObject objResultColor, objResultTextValue, objIn12, objIn18, objInEO, objInRB;
    public GameObject m_headingBg;
    public GameObject m_historyBox;
    /// <summary>
    /// Seconds left in the current timed draw, recomputed every frame from Globals.timeRemaining
    /// and public static so other scripts can read it.
    /// </summary>
    public static int counter;

    /// <summary>
    /// numbersCount counts how often each pocket number has come up and is sized in Awake.
    /// hotNumbers and coldNumbers hold the five most and least frequent numbers for display.
    /// RedNumbers and BlackNumbers are scanned in parallel with one index, so both must keep 18
    /// entries.
    /// </summary>
    int[] numbersCount,
      hotNumbers = new int[5],
      coldNumbers = new int[5],
      RedNumbers = new int[18] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 },
      BlackNumbers = new int[18] { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };
    /// <summary>
    /// Back sprites colour the large result display; block sprites colour the hot and cold tiles.
    /// </summary>
    public Sprite ImgRedBack, ImgBlackBack, ImgGreenBack;
    public Sprite imgBlackBlock, imgRedBlock, imgGreenBlock;
    public UnityEngine.UI.Button exitGameButton;

    /// <summary>
    /// Clock sprites: green above ten seconds, yellow at six to ten, red at five or fewer.
    /// </summary>
    public Sprite objRedTimer, objGreenTimer, objYellowTimer;
    GameObject objOccurRed, objOccurBlack, objOccurOdd, objOccurEven;
    /// <summary>
    /// Kept as floats so that dividing by the draw count in Update gives a fractional percentage
    /// instead of integer division.
    /// </summary>
    float countRed, countBlack, countOdd, countEven;
    public GameObject objSupport;
    public GameObject infoWindow;
    public AudioClip clipUnder15;
    public AudioClip clipNoMoreBets;
    public AudioClip clipUnder5;
    /// <summary>
    /// Hot and cold lists refresh only when DrawResultList.Count exceeds this value; at -1 they
    /// refresh even for an empty list.
    /// </summary>
    int minspin = -1;
    /// <summary>
    /// One announcer clip per result number, indexed by FinalResult.
    /// </summary>
    public AudioClip[] clip = new AudioClip[37];
    public RouletteMainScript objRouletteMainScript;
    /// <summary>
    /// Latches that let each countdown warning start only once per draw. They are re-armed at the
    /// fifteen-second and zero-second marks.
    /// </summary>
    bool boolclipUnder15 = true;
    bool boolclipUnder5 = true;
    /// <summary>
    /// Draw length in seconds, read once in Start and used every frame as the divisor for the clock
    /// fill.
    /// </summary>
    float DrawTime;
    public AudioClip clipWin;
    /// <summary>
    /// Set from outside; the next Update clears it and plays clipWin only when Globals.TotalWin is
    /// positive.
    /// </summary>
    public static bool boolPlayWinSound;

    public GameObject mainGameObject;
    public GameObject[] m_canvasTableObjects;
    public GameObject[] m_rouletteScreenObects;
    public bool M_boolShowRes;

    #endregion PUBIC_DECLARATIONS

    /// <summary>
    /// Holds the most recent instance to wake or start, giving other scripts static access to this
    /// component.
    /// </summary>
    public static TopLeftCamera topLeftCameraObject;


    #region START 
    /// <summary>
    /// Sizes numbersCount before any Start runs: 37 slots (0 to 36) in general, and one extra slot
    /// in the scene named "ARoulette". Start and Update both index the array by result number.
    /// </summary>
    void Awake()
    {
        topLeftCameraObject = this;

        if ("ARoulette" != SceneManager.GetActiveScene().name)
        {
            numbersCount = new int[37];
        }
        else
        {
            numbersCount = new int[38];
        }
    }


    void Start()
    {
        topLeftCameraObject = this;
        // Static fields outlive a scene reload, so they are reset here to give a fresh first
        // render with no stale result.
        boolShowResulTopLeft = true;
        FinalResult = -1;
        objClock = GameObject.Find("RemainingTimeClock");
        // Exit is cleared before the draw-type checks below, which all require it to be false;
        // only ClearAllGlobals sets it again.
        Exit = false;
        objBetStatusImage = GameObject.Find("BetStatusImage");
        objResult = GameObject.Find("ResultBG");
        objResultColor = GameObject.Find("ResultColor");
        objResultTextValue = GameObject.Find("ResultTextValue");
        objIn12 = GameObject.Find("In12");
        objIn18 = GameObject.Find("In18");
        objInEO = GameObject.Find("InEO");
        objInRB = GameObject.Find("InRB");
        // The result panel stays hidden until Update renders the first result.
        objResult.SetActive(false);

        // closing info
        if (infoWindow != null) {
            infoWindow.SetActive(false);
        }


        // find objects
        if (!Globals.isMobile || Globals.isAmericanRoullete)
        {
            // These objects exist only in the desktop or American layout. In the mobile European
            // layout these fields stay null, and every later use is guarded by the same condition.
            objClocker = GameObject.Find("Clocker");
            objOccurRed = GameObject.Find("OccurRed");
            objOccurBlack = GameObject.Find("OccurBlack");
            objOccurOdd = GameObject.Find("OccurOdd");
            objOccurEven = GameObject.Find("OccurEven");
        }

        // close some screen in case of mobile
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            // close camera
            foreach (GameObject go in m_canvasTableObjects)
            {
                // Enables the camera on each table canvas object. Every element must carry a
                // Camera component, or GetComponent returns null and this line throws.
                go.GetComponent<Camera>().enabled = true ;
            }

            // close screen 
            foreach (GameObject go in m_rouletteScreenObects)
            {
                // Screen objects with a Camera have it disabled. The two wheel objects stay active
                // but hide one named child mesh each. Every other object is deactivated.
                if (go.GetComponent<Camera>())
                    go.GetComponent<Camera>().enabled = false;
                else
                {
                    if (go.gameObject.name == "inner_wheel2")
                    {
                        go.transform.Find("polySurface8766").GetComponent<MeshRenderer>().enabled = false;
                    }
                    else if (go.gameObject.name == "outer_wheel2")
                    {
                        go.transform.Find("polySurface8840").GetComponent<MeshRenderer>().enabled = false;
                    }
                    else
                    {
                        go.gameObject.SetActive(false);
                    }
                }
            }
        }


        // view of mobile and desktop
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            // The UI root depends on the layout; ClearAllGlobals later calls Reset on the
            // RouletteMainScript attached to it.
            mainGameObject = GameObject.Find("CanvasMainUI");
        }
        else
        {
            mainGameObject = GameObject.Find("CanvasTableUI");
        }

        // Letters in drtype select the draw mode. "F" is a timed draw with a countdown clock. "T"
        // hides the clock and relies on the bet-status image. "O" hides both.
        if (RouletteMainScript.drtype.Contains("F") && !Exit)
        {
            objBetStatusImage.SetActive(false);
            objClock.SetActive(true);
        }
        else if (RouletteMainScript.drtype.Contains("T") && !Exit)
        {
            objClock.SetActive(false);
            objRemainingTime.SetActive(false);
            if ("ARoulette" == SceneManager.GetActiveScene().name)
            {
                objRemainingTimeBackgroundImage.SetActive(false);
            }
        }
        else if (RouletteMainScript.drtype.Contains("O") && !Exit)
        {
            objBetStatusImage.SetActive(false);
            objClock.SetActive(false);
            objRemainingTime.SetActive(false);
            if ("ARoulette" == SceneManager.GetActiveScene().name)
            {
                objRemainingTimeBackgroundImage.gameObject.SetActive(false);
            }
        }

        Globals.GetLastDrawForTime();
        // A DrawTime of zero would make the clock fill in Update non-finite.
        DrawTime = Globals.GetDrawTime();
        Globals.GetLastDraw();

        if (!Globals.isMobile || Globals.isAmericanRoullete)
        {
            // The player id label is filled only in the desktop or American layout, where it
            // exists.
            txtplayerid.text = Globals.machine.ToString();
        }

        countRed = 0f;
        countBlack = 0f;
        countOdd = 0f;
        countEven = 0f;
        if (Globals.DrawResultList.Count > 0)
        {
            for (int i = 0; i < Globals.DrawResultList.Count; i++)
            {
                // Each stored draw's slno bytes are ASCII digits parsed to the result number; a
                // non-numeric value throws FormatException and ends Start early. Example: "17"
                // gives 17, which is odd, is matched at BlackNumbers[8], and so counts as black.
                int number = System.Convert.ToInt32(System.Text.Encoding.ASCII.GetString(Globals.DrawResultList[i].slno));

                // Zero counts towards neither parity nor colour but still gets its slot in
                // numbersCount below.
                if (number != 0)
                {
                    if (number % 2 == 0)
                    {
                        countEven++;
                    }
                    else
                    {
                        countOdd++;
                    }

                    // Both colour tables are checked at the same index, and the loop stops at the
                    // first match.
                    for (int j = 0; j < RedNumbers.Length; j++)
                    {
                        if (RedNumbers[j] == number)
                        {
                            countRed++;
                            break;
                        }
                        else if (BlackNumbers[j] == number)
                        {
                            countBlack++;
                            break;
                        }
                    }
                }
                // In the 37-slot case, a parsed number above 36 throws IndexOutOfRangeException
                // here.
                numbersCount[number]++;
            }
        }
        else if (Globals.DrawResultList.Count <= 0)
        {
            // With no stored draws the percentage labels read 0%, matching Update, which skips the
            // percentage block when the list is empty.
            if (!Globals.isMobile || Globals.isAmericanRoullete)
            {
                objOccurRed.GetComponent<Text>().text = "0%";
                objOccurBlack.GetComponent<Text>().text = "0%";
                objOccurOdd.GetComponent<Text>().text = "0%";
                objOccurEven.GetComponent<Text>().text = "0%";
            }
        }
    }
    #endregion START

    #region UPDATE
    /// <summary>
    /// Runs once per frame in three parts: clock handling by draw type, a one-shot result render
    /// while boolShowResulTopLeft is set, and a one-shot win sound.
    /// </summary>
    void Update()
    {
        objServerTime.GetComponent<Text>().text = Globals.GetServerTime().ToString("dd-MM-yyyy  HH:mm:ss");

        float OccurrenceValue = 0;
        if (RouletteMainScript.drtype.Contains("F") && !Exit && !Globals.boolAnimRunnig)
        {
            {
                objRemainingTime.GetComponent<Text>().text = Globals.GetRemainingTime();
                // Example: 0 h 1 m 7 s gives 67, which replaces the formatted text written on the
                // line above.
                counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
                objRemainingTime.GetComponent<Text>().text = counter.ToString();

                // At exactly 0:15 both warning latches re-arm for this draw.
                if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 15)
                {
                    boolclipUnder15 = true;
                    boolclipUnder5 = true;
                }

                // Between ten and six seconds, the latch lets PlayClipUnder10 start only once per
                // draw.
                if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 10 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15 == true)
                {
                    boolclipUnder15 = false;
                    StartCoroutine("PlayClipUnder10");
                }
                // Runs once per draw in the final five seconds, but not at zero. It closes zoom,
                // the info window and history views, and disables delete-bet and exit. It then
                // submits through Play if a stake exists, otherwise clears timerBetPlaced, and
                // starts the no-more-bets countdown.
                if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5 == true)
                {
                    if (Globals.IsZoomArRoulette)
                    {
                        if ("ARoulette" == SceneManager.GetActiveScene().name)
                        {
                            RouletteMainScript.m_roulMainScript.ZoomOutTabelARoulette();
                        }
                    }
                    infoWindow.SetActive(false);
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        RouletteMainScript.m_roulMainScript.zoomOutTier();
                    }
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        RouletteMainScript.m_roulMainScript.m_autoButton.GetComponent<Image>().enabled = true;
                    }
                    if (GameObject.Find("HistoryDetail(Clone)") != null)
                    {
                        Destroy(GameObject.Find("HistoryDetail(Clone)"));
                    }
                    History.m_history.CloseButtonClick();
                    // Re-arms the ten-second warning latch for the next draw.
                    boolclipUnder15 = true;
                    if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        if ("ARoulette" == SceneManager.GetActiveScene().name)
                        {
                            RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                            exitGameButton.interactable = false;
                            RouletteMainScript.DeleteBetFlag = false;
                        }
                        else
                        {
                            RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                            exitGameButton.interactable = false;
                            RouletteMainScript.DeleteBetFlag = false;

                            RouletteMainScript.m_roulMainScript.deleteBetToggle.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.m_lastbeButtont.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.m_doubleUp.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.m_undo.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.m_reset.gameObject.SetActive(false);
                            RouletteMainScript.m_roulMainScript.deleteBetToggle.gameObject.SetActive(false);
                        }

                        // With no braces, only the next statement depends on this check: objPlay
                        // hides only when drtype starts with 'O', while the chip panel hides in
                        // every case on this branch.
                        if (RouletteMainScript.drtype[0] == 'O')

                            RouletteMainScript.m_roulMainScript.objPlay.gameObject.SetActive(false);

                        RouletteMainScript.m_roulMainScript.m_Chippanel.SetActive(false);
                    }
                    else
                    {
                        RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                        RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = false;
                        exitGameButton.interactable = false;
                        RouletteMainScript.DeleteBetFlag = false;

                        // Disables every Button under the canvas named CanvasMain; if that object
                        // is absent, GameObject.Find returns null and this line throws.
                        Canvas objCanvas = GameObject.Find("CanvasMain").GetComponent<Canvas>();
                        Button[] objButton = objCanvas.GetComponentsInChildren<Button>();
                        for (int i = 0; i < objButton.Length; ++i)
                        {
                            objButton[i].interactable = false;
                        }

                    }


                    // Bets are submitted only when a stake has been placed.
                    if (Globals.TotalBet > 0)
                        objRouletteMainScript.Play();
                    else
                        Globals.timerBetPlaced = false;

                    boolclipUnder5 = false;
                    StartCoroutine("PlayClipUnder5");
                }
                // At zero the five-second latch re-arms, so the next draw's final seconds run the
                // lock-and-submit block again.
                if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
                {
                    boolclipUnder5 = true;
                }

                // Unlike the once-per-draw block above, this repeats every frame from five seconds
                // down to zero once RouletteStarted is set. It checks only minutes and seconds,
                // not hours.
                if (Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0 && Globals.RouletteStarted)
                {
                    if (RouletteMainScript.m_roulMainScript.BetButtons != null)
                    {
                        // Clears selection highlighting on every LineRendering component under the
                        // bet buttons.
                        LineRendering[] linerenderings = RouletteMainScript.m_roulMainScript.BetButtons.GetComponentsInChildren<LineRendering>();
                        foreach (LineRendering line_render in linerenderings)
                        {
                            line_render.isSelecting = false;
                            line_render.GetComponent<LineRendering>().enabled = false;
                        }
                    }

                    if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        RouletteMainScript.m_roulMainScript.deleteBetToggle.isOn = false;
                        RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = false;
                        exitGameButton.interactable = false;
                        RouletteMainScript.DeleteBetFlag = false;

                        Canvas objCanvas = GameObject.Find("CanvasMain").GetComponent<Canvas>();
                        Button[] objButton = objCanvas.GetComponentsInChildren<Button>();
                        for (int i = 0; i < objButton.Length; ++i)
                        {
                            objButton[i].interactable = false;
                        }
                    }
                    if (GameObject.Find("HistoryBox(Clone)") != null)
                    {
                        Destroy(GameObject.Find("HistoryBox(Clone)"));
                    }
                    if (GameObject.Find("HistoryDetail(Clone)") != null)
                    {
                        Destroy(GameObject.Find("HistoryDetail(Clone)"));
                    }

                    // OpenSupport and LoadHistory both check Globals.boolInteractable, so neither
                    // does anything while it is false.
                    Globals.boolInteractable = false;
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        objRemainingTime.GetComponent<Text>().color = Color.red;
                    }

                    if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        Canvas objCanvas = GameObject.Find("CanvasMain").GetComponent<Canvas>();
                        objClocker.GetComponent<Image>().sprite = objRedTimer;
                        Button[] objButton = objCanvas.GetComponentsInChildren<Button>();
                        for (int i = 0; i < objButton.Length; ++i)
                        {
                            objButton[i].interactable = false;
                        }
                        RouletteMainScript.m_roulMainScript.deleteBetToggle.interactable = false;
                    }
                }
                else if (Globals.timeRemaining.Seconds <= 10 && Globals.timeRemaining.Minutes == 0)
                {
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        objRemainingTime.GetComponent<Text>().color = Color.yellow;
                    }
                    if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        objClocker.GetComponent<Image>().sprite = objYellowTimer;
                    }
                }
                else
                {
                    // More than ten seconds left: interaction is re-allowed and the clock returns
                    // to white and green.
                    Globals.boolInteractable = true;
                    objRemainingTime.GetComponent<Text>().color = Color.white;
                    if (!Globals.isMobile || Globals.isAmericanRoullete)
                    {
                        objClocker.GetComponent<Image>().sprite = objGreenTimer;
                    }
                }
                if (!Globals.isMobile || Globals.isAmericanRoullete)
                {
                    // Fill is remaining seconds over DrawTime, so 30 seconds of a 60-second draw
                    // gives 0.5. The integer sum becomes a float through division by DrawTime.
                    objClocker.GetComponent<Image>().fillAmount =
                        (Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds) / DrawTime;
                }
            }
        }
        else if (RouletteMainScript.drtype.Contains("T") && !Exit)
        {

            // Table draws take the interaction flag straight from Globals.boolCanPlaceBets and
            // show it through the status sprite.
            Globals.boolInteractable = Globals.boolCanPlaceBets;
            if (Globals.boolInteractable)
            {
                objBetStatusImage.GetComponent<Image>().sprite = spBetStatus[0];
            }
            else
            {
                objBetStatusImage.GetComponent<Image>().sprite = spBetStatus[1];
            }
        }
        

        // Runs once per setting of the flag, because the flag is cleared first.
        if (boolShowResulTopLeft)
        {
            boolShowResulTopLeft = false;
            M_boolShowRes = false;
            if (PlaySound == true)
            {
                PlaySound = false;

                if (Globals.RouletteStarted && FinalResult != -1)
                {
                    // The announcer plays only once per setting of PlaySound, and only after the
                    // roulette has started.
                    GetComponent<AudioSource>().PlayOneShot(clip[FinalResult]);
                }
            }
            {
                if (FinalResult != -1)
                {
                    objResult.SetActive(true);
                    objResultTextValue.GetComponent<Text>().text = FinalResult.ToString();
                    // Adds the new result to the same array that Start seeded from stored draws.
                    numbersCount[FinalResult]++;

                    if (FinalResult != 0)
                    {
                        // Dozens are 1 to 12, 13 to 24, and 25 and above. Example: 19 gives "2nd
                        // 12", "19 to 36", "Odd", and is matched at RedNumbers[9], so it shows as
                        // red.
                        if (FinalResult <= 12)
                        {
                            objIn12.GetComponent<Text>().text = "1st 12";
                        }
                        else if (FinalResult > 12 && FinalResult <= 24)
                        {
                            objIn12.GetComponent<Text>().text = "2nd 12";
                        }
                        else
                        {
                            objIn12.GetComponent<Text>().text = "3rd 12";
                        }

                        if (FinalResult <= 18)
                        {
                            objIn18.GetComponent<Text>().text = "1 to 18";
                        }
                        else
                        {
                            objIn18.GetComponent<Text>().text = "19 to 36";
                        }

                        if (FinalResult % 2 == 0)
                        {
                            objInEO.GetComponent<Text>().text = "Even";
                            countEven++;
                        }
                        else
                        {
                            objInEO.GetComponent<Text>().text = "Odd";
                            countOdd++;
                        }
                        for (int j = 0; j < RedNumbers.Length; j++)
                        {
                            if (RedNumbers[j] == FinalResult)
                            {
                                objInRB.GetComponent<Text>().text = "Red";
                                objResultColor.GetComponent<Image>().sprite = ImgRedBack;
                                countRed++;
                                break;
                            }
                            else if (BlackNumbers[j] == FinalResult)
                            {
                                objInRB.GetComponent<Text>().text = "Black";
                                objResultColor.GetComponent<Image>().sprite = ImgBlackBack;
                                countBlack++;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Zero shows the green back and blanks all four category labels.
                        objResultColor.GetComponent<Image>().sprite = ImgGreenBack;

                        objIn12.GetComponent<Text>().text = string.Empty;
                        objIn18.GetComponent<Text>().text = string.Empty;
                        objInRB.GetComponent<Text>().text = string.Empty;
                        objInEO.GetComponent<Text>().text = string.Empty;
                    }
                }

                if (!Globals.isMobile || Globals.isAmericanRoullete)
                {
                    if (Globals.DrawResultList.Count > 0)
                    {
                        // Signals the TopRightCamera component through its static flag whenever
                        // draw history exists.
                        TopRightCamera.boolShowList = true;

                        // Percentages divide the running counts by the number of stored draws; 9
                        // red out of 20 draws shows "45.00%".
                        OccurrenceValue = (countRed / Globals.DrawResultList.Count * 100);
                        objOccurRed.GetComponent<Text>().text = string.Format("{0:0.00}", OccurrenceValue) + "%";
                        OccurrenceValue = countBlack / Globals.DrawResultList.Count * 100;
                        objOccurBlack.GetComponent<Text>().text = string.Format("{0:0.00}", OccurrenceValue) + "%";
                        OccurrenceValue = countOdd / Globals.DrawResultList.Count * 100;
                        objOccurOdd.GetComponent<Text>().text = string.Format("{0:0.00}", OccurrenceValue) + "%";
                        OccurrenceValue = countEven / Globals.DrawResultList.Count * 100;
                        objOccurEven.GetComponent<Text>().text = string.Format("{0:0.00}", OccurrenceValue) + "%";
                    }

                    if (Globals.DrawResultList.Count > minspin)
                    {
                        // Each outer pass fills one hot slot and one cold slot, with k and j2
                        // moving together. Each pass scans every number j and keeps the highest
                        // count (hot) or lowest count (cold) not already taken by an earlier slot.
                        // Ties go to the later number because the comparisons use <= and >=.
                        int k = 0, j2 = 0;

                        int M =  numbersCount.Length ;

                        for (int i = 0 ; i < M ; i++)
                        {
                            bool breaking = false;
                            coldNumbers[j2] = hotNumbers[k] = -1;
                            for (int j = 0; j < M ;j++)
                            {
                                if (hotNumbers[k] == -1 || numbersCount[hotNumbers[k]] <= numbersCount[j])
                                {
                                    // When the slot index exceeds the draw count, the slot gets a
                                    // pseudo-random number instead. Setting the seed resets
                                    // Unity's shared random state, so a slot always gets the same
                                    // value; hot slot 3 always seeds with -100. Range(0, 36) with
                                    // ints returns 0 to 35.
                                    if (k > Globals.DrawResultList.Count)
                                    {
                                        UnityEngine.Random.seed = (k + 1) * (-25);
                                        hotNumbers[k] = UnityEngine.Random.Range(0, 36);
                                    }
                                    else
                                    {
                                        int y = 0;
                                        // The inner loop ends with y == k when no earlier slot
                                        // holds j, so the check below then compares against the
                                        // current candidate.
                                        for (y = 0; y < k; y++)
                                        {
                                            if (hotNumbers[y] == j)
                                            {
                                                breaking = true;
                                                break;
                                            }
                                        }
                                        if (hotNumbers[y] != j)
                                        {
                                            hotNumbers[k] = j;
                                            breaking = true;
                                        }
                                    }
                                }

                                if (coldNumbers[j2] == -1 || numbersCount[coldNumbers[j2]] >= numbersCount[j])
                                {
                                    // Cold slots switch to seeded random values from j2 equal to
                                    // the draw count; for example, cold slot 2 seeds with 75.
                                    if (j2 >= Globals.DrawResultList.Count)
                                    {
                                        UnityEngine.Random.seed = (j2 + 1) * 25;
                                        coldNumbers[j2] = UnityEngine.Random.Range(0, 36);
                                    }
                                    else
                                    {
                                        int y = 0;
                                        for (y = 0; y < j2; y++)
                                        {
                                            if (coldNumbers[y] == j)
                                            {
                                                break;
                                            }
                                        }

                                        if (coldNumbers[y] != j)
                                        {
                                            coldNumbers[j2] = j;
                                        }
                                    }
                                }
                            }

                            k++;
                            j2++;
                            // Tiles are found by the names Hot1 to Hot5 and Cold1 to Cold5 after
                            // the increment, so slot k - 1 fills tile k. A missing tile throws.
                            GameObject objHotNum = GameObject.Find("Hot" + k);
                            GameObject objColdNum = GameObject.Find("Cold" + j2);
                            objHotNum.transform.GetChild(0).GetComponent<Text>().text = hotNumbers[k - 1].ToString();
                            objColdNum.transform.GetChild(0).GetComponent<Text>().text = coldNumbers[j2 - 1].ToString();

                            // Zero gets the green tile and other numbers get red or black by table
                            // lookup; a number in neither table keeps its previous sprite.
                            if (hotNumbers[k - 1] == 0)
                                objHotNum.GetComponent<Image>().sprite = imgGreenBlock;
                            else
                            {
                                for (int j = 0; j < RedNumbers.Length; j++)
                                {
                                    if (RedNumbers[j] == hotNumbers[k - 1])
                                    {
                                        objHotNum.GetComponent<Image>().sprite = imgRedBlock;
                                        break;
                                    }
                                    else if (BlackNumbers[j] == hotNumbers[k - 1])
                                    {
                                        objHotNum.GetComponent<Image>().sprite = imgBlackBlock;
                                        break;
                                    }
                                }
                            }

                            if (coldNumbers[j2 - 1] == 0)
                                objColdNum.GetComponent<Image>().sprite = imgGreenBlock;
                            else
                            {
                                for (int j = 0; j < RedNumbers.Length; j++)
                                {
                                    if (RedNumbers[j] == coldNumbers[j2 - 1])
                                    {
                                        objColdNum.GetComponent<Image>().sprite = imgRedBlock;

                                        break;
                                    }
                                    else if (BlackNumbers[j] == coldNumbers[j2 - 1])
                                    {
                                        objColdNum.GetComponent<Image>().sprite = imgBlackBlock;
                                        break;
                                    }
                                }
                            }

                            // hotNumbers and coldNumbers have only five slots, so the loop must
                            // stop after the fifth pass; M only bounds the outer loop.
                            if (k == 5)
                                break;
                        }
                    }
                }
                else if (Globals.isMobile && !Globals.isAmericanRoullete && Globals.DrawResultList.Count > 0)
                {
                    // The mobile European layout skips all statistics and only signals the list
                    // when history exists.
                    TopRightCamera.boolShowList = true;
                }
            }
        }
    
        if (boolPlayWinSound)
        {
            boolPlayWinSound = false;
            if (Globals.TotalWin  > 0)
            {
                PlayWinSound();
            }
        }
    }
#endregion UPDATE
    // functions
    public void BackToMenu()
    {
        // Clears shared state and re-arms the static result fields for the next load. The menu
        // scene loads at the next frame, so the lines after LoadScene still run in this scene.
        Globals.RouletteStarted = false;
        ClearAllGlobals();
        boolShowResulTopLeft = true;
        FinalResult = -1;
        string scenename = string.Empty;

        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);

        Globals.RestartBroadcastReseiver(false);
        Globals.totalBettext = null;
        Globals.balanceText = null;
        Globals.totalWinText = null;

    }

    
    /// <summary>
    /// Setting Exit stops Update's timed and table branches. RouletteMainScript is reset if
    /// mainGameObject was found, and Globals collections and totals are emptied. LoadHistory
    /// indexes GameList by CurrentGameNumber, so it must not run after this sets the number to -1.
    /// </summary>
    public void ClearAllGlobals()
    {
        Exit = true;
        if (mainGameObject != null)
            mainGameObject.GetComponent<RouletteMainScript>().Reset();
        Globals.DrawTimeArray = null;
        Globals.limit = null;
        Globals.DrawResultList.Clear();
        Globals.listHistory.Clear();
        Globals.listTimeSelected.Clear();
        Globals.StackTag.Clear();
        Globals.stackUndo.Clear();
        Globals.stackUndoVal.Clear();
        Globals.objLastBet = new Globals.lastbet_struct();
        Globals.TotalBet = 0f;
        Globals.TotalWin = 0f;
        Globals.CurrentGameNumber = -1;
        Globals.ecount = 0;
    }


    /// <summary>
    /// The info window opens only while boolInteractable is true, so it is refused during the final
    /// countdown lock. On mobile European it also plays a click and hides the auto-spin window.
    /// </summary>
    public void OpenSupport()
    {
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();

            if (AutoSpinControler.thisObj != null)
                AutoSpinControler.thisObj.window.SetActive(false);
        }

        if (Globals.boolInteractable)
        {
            infoWindow.SetActive(true);
            if (Globals.isMobile && !Globals.isAmericanRoullete)
            {
                RouletteMainScript.m_roulMainScript.m_autoButton.GetComponent<Image>().enabled = false;
            }
        }
    }
    /// <summary>
    /// On mobile European, the auto-spin window comes back only while auto spins remain. The info
    /// window always closes.
    /// </summary>
    public void CloseSupport()
    {
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin > 0)
            {
                AutoSpinControler.thisObj.window.SetActive(true);
            }

            ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
        }

        infoWindow.SetActive(false);
        if (Globals.isMobile && !Globals.isAmericanRoullete)
        {
            RouletteMainScript.m_roulMainScript.m_autoButton.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Only while boolInteractable is true, this shows tempHistory and clones a row template for
    /// each index in [startHistoryindex, endHistoryindex) of Globals.listHistory. Each clone is
    /// inserted at sibling index 0, so the last index ends up at the top. Both bounds must lie
    /// within listHistory.
    /// </summary>
    public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
    {
        double TotalBet = 0, TotalWin = 0;
        if (Globals.boolInteractable)
        {
            tempHistory.SetActive(true);

            List<Globals.history_struct> listHistory = new List<Globals.history_struct>();
            // Assigning the shared Globals list replaces the new list, so rows read
            // Globals.listHistory directly with no copy.
            listHistory = Globals.listHistory;

            TotalWin = 0; TotalBet = 0;

            // The heading uses the current game's dr_type bytes, read with the same letters as
            // drtype in Update.
            string drtype = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
            if (m_headingBg != null)
            {
                if (drtype.Contains("F"))
                {
                    m_headingBg.GetComponentInChildren<Text>().text = "ROULETTE TIMER PLAY HISTORY";
                }
                else if (drtype.Contains("T"))
                {
                    m_headingBg.GetComponentInChildren<Text>().text = "ROULETTE TABLE PLAY HISTORY";
                }
                else if (drtype.Contains("O"))
                {
                    m_headingBg.GetComponentInChildren<Text>().text = "ROULETTE SPIN PLAY HISTORY";
                }
            }

            if ("ARoulette" == SceneManager.GetActiveScene().name)
            {
                // In the ARoulette scene, while ZoomOutButton is hidden, the top-middle camera is
                // turned off behind the history panel.
                if (!RouletteMainScript.m_roulMainScript.ZoomOutButton.gameObject.activeSelf)
                    CameraScript.cameraScriptObj.objTopMiddleCamera.GetComponent<Camera>().enabled = false;
            }
            
            for (int i = startHistoryindex; i < endHistoryindex; i++)
            {
                drtype = string.Empty;
                GameObject History = null;
                // Globals.isrolling chooses the template: 0 uses HistoryElement and anything else
                // uses HistoryElementRC; only a template with Rollingommision gets that field
                // filled.
                if (Globals.isrolling == 0)
                {
                    History = Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElement").gameObject);
                }
                else
                {
                    History = Instantiate(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElementRC").gameObject);
                }

                History.transform.SetParent(tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
                History.transform.SetSiblingIndex(0);

                History.SetActive(true);
                History.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = listHistory[i].open_bal;
                History.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = listHistory[i].close_bal;
                History.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = listHistory[i].bal_cr_dr;
                if (History.transform.Find("Rollingommision") != null)
                {
                    History.transform.Find("Rollingommision").GetComponentInChildren<Text>().text = listHistory[i].rolling_com;
                }
                History.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = listHistory[i].play_draw;
                History.transform.Find("TransactionID").GetComponentInChildren<Text>().text = listHistory[i].trans_id;
                History.transform.Find("Date").GetComponentInChildren<Text>().text = listHistory[i].date;

                // A non-numeric amount makes Convert throw, and the exception is ignored, so that
                // row stops at whatever text was set before the throw and adds nothing further to
                // the local sums.
                try
                {
                    History.transform.Find("TotalBet").GetComponentInChildren<Text>().text = listHistory[i].total_bet;
                    History.transform.Find("TotalWin").GetComponentInChildren<Text>().text = listHistory[i].total_win;
                    TotalBet += Convert.ToInt32(listHistory[i].total_bet);
                    TotalWin += Convert.ToInt32(listHistory[i].total_win);
                }
                catch (Exception)
                {

                }

                // Only rows with trantype 128 pass their transaction id to the HistoryDetailScript
                // on both amount cells; a non-numeric trans_id throws here.
                if (listHistory[i].trantype == 128)
                {
                    History.transform.Find("TotalBet").GetComponent<HistoryDetailScript>().TransactionID = Convert.ToInt32(listHistory[i].trans_id);
                    History.transform.Find("TotalWin").GetComponent<HistoryDetailScript>().TransactionID = Convert.ToInt32(listHistory[i].trans_id);
                }
                // Result sprites load from Resources with a zero-padded name, so result "7" loads
                // ".../07" and "23" loads ".../23". A negative result clears the sprite.
                if (Convert.ToInt32(listHistory[i].result) >= 0)
                {
                    Sprite sp; 
                    if ("ARoulette" == SceneManager.GetActiveScene().name)
                    {
                        if (Convert.ToInt32(listHistory[i].result) < 10)
                        {
                            sp = Resources.Load<Sprite>("Roulette/HistoryAmerican/0" + listHistory[i].result);
                        }
                        else
                        {
                            sp = Resources.Load<Sprite>("Roulette/HistoryAmerican/" + listHistory[i].result);
                        }
                    }
                    else
                    if (Convert.ToInt32(listHistory[i].result) < 10)
                    {
                        sp = Resources.Load<Sprite>("Roulette/History/0" + listHistory[i].result);
                    }
                    else
                    {
                        sp = Resources.Load<Sprite>("Roulette/History/" + listHistory[i].result);
                    }
                    History.transform.Find("Result").GetComponentInChildren<Image>().sprite = sp;
                }
                else
                {
                    History.transform.Find("Result").GetComponentInChildren<Image>().sprite = null;
                }
            }



            // Grand totals come from Globals, not from the local sums, and are written only when
            // the label objects exist.
            if (GameObject.Find("TotalTotalBet") != null)
                GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
            if (GameObject.Find("TotalTotalWin") != null)
                GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();

        }
    }

    /// <summary>
    /// Started by name from Update; plays clipUnder15 four times, one second apart, skipping any
    /// play while RouletteStarted is false.
    /// </summary>
    IEnumerator PlayClipUnder10()
    {
        int countUner15 = 0;
        while (countUner15 < 4)
        {
            if (Globals.RouletteStarted)
            {
                GetComponent<AudioSource>().PlayOneShot(clipUnder15);
            }
            countUner15++;
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// Plays clipNoMoreBets once, then clipUnder5 five times one second apart, matching the last
    /// five seconds of the countdown.
    /// </summary>
    IEnumerator PlayClipUnder5()
    {
        int countUner5 = 0;
        if (Globals.RouletteStarted)
        {
            GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
        }
        while (countUner5 < 5)
        {
            if (Globals.RouletteStarted)
            {
                GetComponent<AudioSource>().PlayOneShot(clipUnder5);
            }
            countUner5++;
            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// Plays through the AudioSource on this object; if none is attached, GetComponent returns null
    /// and the call throws.
    /// </summary>
    public void PlayNoMoreBets()
    {
        GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
    }
    public void PlayWinSound()
    {
        GetComponent<AudioSource>().PlayOneShot(clipWin);
    }
}
