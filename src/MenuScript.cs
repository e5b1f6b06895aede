/*
 * Runs the game-selection menu. Start looks up the balance text, the loader and every game button
 * by name, then hides the game area. Each frame the balance and machine id are redrawn, and when a
 * static flag is raised the left panel is filled with one entry per menu category. Clicking an
 * entry hides every game button, requests that category's games from the KRDB component, then
 * shows and renames the buttons whose dr_type and lt_type characters match each game. A game
 * button's handler passes its name to LevelValuesInitFunc, which fills shared Globals values;
 * timer handlers also build the draw-time table; the scene then loads asynchronously while the
 * loader image fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Located by the name "Balance" in Start; its Text component is rewritten with the formatted
    /// balance on every frame by ShowBalance.
    /// </summary>
    private GameObject objBalanceBar;
    /// <summary>
    /// Image used as a progress bar. Start hides it and LoadLevelRoutine shows it, setting its
    /// fillAmount from the load progress.
    /// </summary>
    private GameObject objLoader;
    /// <summary>
    /// Shown and hidden in turn by OpenIdOptions.
    /// </summary>
    public GameObject m_topBar;
    /// <summary>
    /// Overlay hidden in Start and activated by each game handler before the scene load starts.
    /// Handlers from Keno onward call SetActive on it without a null check, so they need it
    /// assigned.
    /// </summary>
    public GameObject raycastimg;
    /// <summary>
    /// These button references are static, so they are shared by every instance of the script.
    /// Start assigns them again each time it runs. MenuItemClick hides them all and then shows only
    /// those that match the chosen category.
    /// </summary>
    private static GameObject objRouletteTable = null;
    private static GameObject objRouletteTimer = null;
    private static GameObject objRouletteSpin = null;
    private static GameObject objRouletteAmericanTimer = null;
    private static GameObject objRouletteAmericanSpin = null;
    private static GameObject objMini12RouletteTable = null;
    private static GameObject objMini12RouletteTimer = null;
    private static GameObject objMini12RouletteSpin = null;
    private static GameObject objelsalixRouletteTimer = null;
    private static GameObject objelsalixRouletteSpin = null;
    private static GameObject objTargetTimer = null;
    private static GameObject objTargetSpin = null;
    private static GameObject objKenoTimer = null;
    private static GameObject objKenoSpin = null;
    private static GameObject objDerbyTimer = null;
    private static GameObject objDerbySpin = null;
    private static GameObject objBaccaratTimer = null;
    private static GameObject objBaccaratSpin = null;
    private static GameObject objABTimer = null;
    private static GameObject objABSpin = null;
    private static GameObject objFunABTimer = null;
    private static GameObject objFunABSpin = null;
    private static GameObject obj3DiceTimer = null;
    private static GameObject obj3DiceSpin = null;
    private static GameObject objMatkaTimer = null;
    private static GameObject objMatkaSpin = null;
    private static GameObject objSingleTargetJPTimer = null;
    private static GameObject objSingleTargetJPSpin = null;
    private static GameObject objFunSingleTimer = null;
    private static GameObject objFunSingleSpin = null;
    private static GameObject objSingleTargetTimer = null;
    private static GameObject objSingleTargetSpin = null;
    private static GameObject objTrippleJackpotTimer = null;
    private static GameObject objTrippleJackpotSpin = null;
    private static GameObject objDoubleJackpotTimer = null;
    private static GameObject objDoubleJackpotSpin = null;
    private static GameObject objScratch = null;
    /// <summary>
    /// The Text on its first child receives Globals.machine in ShowBalance, so that child must
    /// carry a Text component.
    /// </summary>
    public GameObject m_userIdLogout = null;
    public Text objServerTime = null;
    /// <summary>
    /// Scene names passed to SceneManager.LoadSceneAsync by the handlers. Only the roulette and
    /// triple games have separate mobile scene names; each other game loads the same scene on every
    /// platform.
    /// </summary>
    public string strLevelRoulette = string.Empty;
    public string strLevelRouletteMobile = string.Empty;
    public string strLevelTriple = string.Empty;
    public string strLevelTripleMobile = string.Empty;
    public string strLevelKeno = string.Empty;
    public string strLevelDerby = string.Empty;
    public string strLevelBaccarat = string.Empty;
    public string strLevelAB = string.Empty;
    public string strLevel3Dice = string.Empty;
    public string strLevelMatka = string.Empty;
    public string strLevelSingleTargetjp = string.Empty;
    public string strLevelSingleTarget = string.Empty;
    public string strLevelFunTarget = string.Empty;
    public string strLevelTrippleJP = string.Empty;
    public string strLevelDoubleJP = string.Empty;
    public string strLevelAmericanRoulette = string.Empty;
    public string strLevelScratch = string.Empty;
    public string strLevelElsalixRoulette = string.Empty;
    public string strLevelFunAB = string.Empty;
    /// <summary>
    /// Prefab cloned once per menu category for the left panel. Its child Text gets menu_name, and
    /// MenuItemClick later matches that text against menu_name, so the two must stay identical.
    /// </summary>
    public GameObject objPanelElement = null;
    /// <summary>
    /// When true, the next Update builds the left panel and clears the flag. Entries are appended
    /// without clearing old ones, so each raise adds another full set.
    /// </summary>
    public static bool boolSetupLeftPanel = false;
    void Start()
    {
        // Cleared on entering the menu so the flag does not carry over from a roulette scene
        // loaded earlier.
        Globals.RouletteStarted = false;
        objBalanceBar = GameObject.Find("Balance");
        objLoader = GameObject.Find("Loader");
        // GameObject.Find returns only active objects, so the loader is looked up first and hidden
        // afterwards. Once hidden it could no longer be found by name.
        objLoader.SetActive(false);
        
        // Each button must be active when Start runs, or Find returns null and later SetActive
        // calls on that field fail.
        objRouletteTable = GameObject.Find("RouletteTable");
        objRouletteTimer = GameObject.Find("RouletteTimer");
        objRouletteSpin = GameObject.Find("RouletteSpin");

        objRouletteAmericanTimer = GameObject.Find("AmericanRouletteTimer");
        objRouletteAmericanSpin = GameObject.Find("AmericanRouletteSpin");

        objelsalixRouletteTimer = GameObject.Find("elsalixRouletteTimer");
        objelsalixRouletteSpin = GameObject.Find("elsalixRouletteSpin");

        objFunABSpin = GameObject.Find("FunABSpin");
        objFunABTimer = GameObject.Find("FunABTimer");

        objMini12RouletteTable = GameObject.Find("Mini12RouletteTable");
        objMini12RouletteTimer = GameObject.Find("Mini12RouletteTimer");
        objMini12RouletteSpin = GameObject.Find("Mini12RouletteSpin");

        objTargetTimer = GameObject.Find("TargetTimer");
        objTargetSpin = GameObject.Find("TargetSpin");

        objKenoTimer = GameObject.Find("KenoTimer");
        objKenoSpin = GameObject.Find("KenoSpin");

        objDerbyTimer = GameObject.Find("DerbyTimer");
        objDerbySpin = GameObject.Find("DerbySpin");


        objBaccaratTimer = GameObject.Find("BaccaratTimer");
        objBaccaratSpin = GameObject.Find("BaccaratSpin");

        objABTimer = GameObject.Find("AndarBaharTimer");
        objABSpin = GameObject.Find("AndarBaharSpin");

        obj3DiceTimer = GameObject.Find("3DiceTimer");
        obj3DiceSpin = GameObject.Find("3DiceSpin");

        // Matka lookups are guarded, so when the objects are absent the static fields keep
        // whatever value they held before rather than being set to null.
        if (GameObject.Find("MatkaTimer") != null)
        {
            objMatkaTimer = GameObject.Find("MatkaTimer");
        }

        if (GameObject.Find("MatkaSpin") != null)
        {
            objMatkaSpin = GameObject.Find("MatkaSpin");
        }

        objSingleTargetJPTimer = GameObject.Find("JPSingleTargetTimer");
        objSingleTargetJPSpin = GameObject.Find("JPSingleTargetSpin");

        objSingleTargetTimer = GameObject.Find("SingleTargetTimer");
        objSingleTargetSpin = GameObject.Find("SingleTargetSpin");

        objFunSingleTimer = GameObject.Find("FunSingleTimer");
        objFunSingleSpin = GameObject.Find("FunSingleSpin");

        objTrippleJackpotTimer = GameObject.Find("TrippleJPTimer");
        objTrippleJackpotSpin = GameObject.Find("TrippleJPSpin");

        objDoubleJackpotTimer = GameObject.Find("DoubleJPTimer");
        objDoubleJackpotSpin = GameObject.Find("DoubleJPSpin");

        objScratch = GameObject.Find("Scratch");

        // Looked up while still active and then hidden. The static field keeps the reference
        // because Find could not locate it after deactivation. MenuItemClick shows it again.
        objGamesMain = GameObject.Find("GamesMain");
        objGamesMain.SetActive(false);
        // The overlay starts hidden; game handlers turn it on just before loading a scene.
        if (raycastimg != null)
        {
            raycastimg.SetActive(false);
        }
        // Fills the balance and machine id before the first frame, so the first Update is not the
        // first draw.
        ShowBalance();
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame, so the displayed balance follows Globals.UserMoney within one frame
        // of any change.
        ShowBalance();
        if (boolSetupLeftPanel)
        {
            boolSetupLeftPanel = false;
            // One entry per element of Globals.MenuItems, in list order; an empty list adds
            // nothing.
            for (int i = 0; i < Globals.MenuItems.Count; i++)
            {
                GameObject _objPanelElement = Instantiate(objPanelElement);
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position under the new parent. PanelList is looked up by name on every
                // iteration.
                _objPanelElement.transform.SetParent(GameObject.Find("PanelList").transform, false);
                _objPanelElement.GetComponentInChildren<Text>().text = Globals.MenuItems[i].menu_name;
            }
        }
    }

    public void ShowBalance()
    {
        // Writes the machine id into the first child of the logout object and the formatted
        // balance into the Balance text. Globals.balanceText is reassigned each call, so other
        // code reading it gets this scene's Text.
        m_userIdLogout.transform.GetChild(0).GetComponent<Text>().text = Globals.machine.ToString();
        // Stores the current balance Text in Globals so code outside this class can write to the
        // same label.
        Globals.balanceText = objBalanceBar.GetComponent<Text>();
        objBalanceBar.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }
    //Callback from UnityEvents added on Logout Button
    public void LogOutSelected()
    {
        // Application.Quit does nothing inside the Unity editor, so there the flag below is still
        // cleared and the menu keeps running.
        Application.Quit();
        Globals.isLoggedIn = false;
    }

    public void OpenIdOptions()
    {
        // Toggles the top bar: each click flips its active state.
        if (!m_topBar.activeSelf)
        {
            m_topBar.SetActive(true);
        }
        else
        {
            m_topBar.SetActive(false);
        }
    }

    /// <summary>
    /// Handles a click on a left-panel entry. It plays the entry's sound, hides every game button,
    /// then for each category whose menu_name equals the entry's text it fetches the games and
    /// shows the matching buttons. Each shown button is renamed to its game's lt_code, which the
    /// game handlers later read back through btn.name.
    /// </summary>
    public void MenuItemClick(GameObject obj)
    {
        // The clicked object must carry an AudioSource, or GetComponent returns null and Play
        // throws.
        AudioSource _audio = obj.GetComponent<AudioSource>();
        _audio.Play();
        // The elsalix roulette buttons are used only on non-mobile builds. On mobile they are
        // neither hidden nor shown here.
        if (!Globals.isMobile)
        {
            objelsalixRouletteTimer.SetActive(false);
            objelsalixRouletteSpin.SetActive(false);
        }
        // All buttons are hidden first, so only those re-enabled by the category loop below stay
        // visible after the click.
        objRouletteTable.SetActive(false);
        objRouletteTimer.SetActive(false);
        objRouletteSpin.SetActive(false);


        objRouletteAmericanTimer.SetActive(false);
        objRouletteAmericanSpin.SetActive(false);


        objMini12RouletteTable.SetActive(false);
        objMini12RouletteTimer.SetActive(false);
        objMini12RouletteSpin.SetActive(false);


        objFunSingleSpin.SetActive(false);
        objFunSingleTimer.SetActive(false);

        objFunABSpin.SetActive(false);
        objFunABTimer.SetActive(false);

        objTargetTimer.SetActive(false);
        objTargetSpin.SetActive(false);

        objKenoTimer.SetActive(false);
        objKenoSpin.SetActive(false);

        objDerbyTimer.SetActive(false);
        objDerbySpin.SetActive(false);


        objBaccaratTimer.SetActive(false);
        objBaccaratSpin.SetActive(false);

        objABTimer.SetActive(false);
        objABSpin.SetActive(false);

        objDoubleJackpotSpin.SetActive(false);
        objDoubleJackpotTimer.SetActive(false);

        obj3DiceTimer.SetActive(false);
        obj3DiceSpin.SetActive(false);

        // These fields may be null, because the Matka lookups are guarded and the other Find calls
        // may return nothing, so they are only hidden when present.
        if (objMatkaTimer != null)
        {
            objMatkaTimer.SetActive(false);
        }

        if (objMatkaSpin != null)
        {
            objMatkaSpin.SetActive(false);
        }

        if (objSingleTargetJPTimer != null)
        {
            objSingleTargetJPTimer.SetActive(false);
        }

        if (objSingleTargetJPSpin != null)
        {
            objSingleTargetJPSpin.SetActive(false);
        }

        if (objSingleTargetTimer != null)
        {
            objSingleTargetTimer.SetActive(false);
        }

        if (objSingleTargetSpin != null)
        {
            objSingleTargetSpin.SetActive(false);
        }

        if (objTrippleJackpotTimer != null)
        {
            objTrippleJackpotTimer.SetActive(false);
        }

        if (objTrippleJackpotSpin != null)
        {
            objTrippleJackpotSpin.SetActive(false);
        }
        if (objScratch != null)
        {
            objScratch.SetActive(false);
        }


        // Every category whose name matches is processed in turn. With duplicate names a later
        // match can rename buttons again.
        for (int i = 0; i < Globals.MenuItems.Count; i++)
        {
            // Text of the clicked entry, as set from menu_name when the left panel was built.
            String tempcmp = obj.GetComponentInChildren<Text>().text;
            if (Globals.MenuItems[i].menu_name == tempcmp)
            {
                int j = 0;
                // The game area is revealed before the buttons are re-enabled inside it.
                objGamesMain.SetActive(true);                
                // Get_Games receives the matched category, and the loop below reads
                // Globals.GameList right after, so the list must already be filled when this call
                // returns.
                GameObject.Find("Connectivity").GetComponent<KRDB>().Get_Games(Globals.MenuItems[i]);
                // j indexes both Globals.GameList and this category's menuitems, so menuitems must
                // run parallel to GameList and be at least as long.
                for (; j < Globals.GameList.Length; j++)
                {
                    // dr_type and lt_type are byte arrays decoded as UTF-8 and tested for single
                    // letters; the tests below only look for a letter's presence.
                    string tempdr = Encoding.UTF8.GetString(Globals.GameList[j].dr_type);
                    string templt = Encoding.UTF8.GetString(Globals.GameList[j].lt_type);
                    // Roulette rows are split by totalno. Example: dr "F", lt "R", totalno 38
                    // skips the 37 branches and reaches the American timer branch. Each match ends
                    // the iteration with continue so no later test can also fire.
                    if (tempdr.Contains("T") && templt.Contains("R"))
                    {
                        if (Globals.MenuItems[i].menuitems[j].totalno == 37)
                        {
                            objRouletteTable.SetActive(true);
                            // The button name carries the game's full lt_code; LevelValuesInitFunc
                            // later compares it with GameList codes.
                            objRouletteTable.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    if (tempdr.Contains("F") && templt.Contains("R"))
                    {
                        if (Globals.MenuItems[i].menuitems[j].totalno == 37)
                        {
                            objRouletteTimer.SetActive(true);
                            // On non-mobile builds the elsalix timer is shown alongside the
                            // standard one and given the same code.
                            if (!Globals.isMobile)
                            {
                                objelsalixRouletteTimer.SetActive(true);
                                objelsalixRouletteTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            }
                            objRouletteTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    if (tempdr.Contains("O") && templt.Contains("R"))
                    {
                        if (Globals.MenuItems[i].menuitems[j].totalno == 37)
                        {
                            objRouletteSpin.SetActive(true);
                            if (!Globals.isMobile)
                            {
                                objelsalixRouletteSpin.SetActive(true);
                                objelsalixRouletteSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            }
                            objRouletteSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    if (tempdr.Contains("F") && templt.Contains("R"))
                    {
                        if (Globals.MenuItems[i].menuitems[j].totalno == 38)
                        {
                            objRouletteAmericanTimer.SetActive(true);
                            objRouletteAmericanTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    if (tempdr.Contains("O") && templt.Contains("R"))
                    {
                        if (Globals.MenuItems[i].menuitems[j].totalno == 38)
                        {
                            objRouletteAmericanSpin.SetActive(true);
                            objRouletteAmericanSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    // Any lt_type containing 'C' shows the target button, whatever other letters
                    // it has. An 'R' row whose totalno is neither 37 nor 38 also falls through to
                    // these tests.
                    if (tempdr.Contains("F"))
                    {
                        if (templt.Contains('C'.ToString()))
                        {
                            objTargetTimer.SetActive(true);
                            objTargetTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    if (tempdr.Contains("O"))
                    {
                        if (templt.Contains('C'.ToString()))
                        {
                            objTargetSpin.SetActive(true);
                            objTargetSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            continue;
                        }
                    }
                    // Unlike the tests above, this is one if/else-if chain, so only its first
                    // matching pair fires. An lt_type holding both K and D therefore shows only
                    // Keno.
                    if (tempdr.Contains("F") && templt.Contains("K"))
                    {
                        objKenoTimer.SetActive(true);
                        objKenoTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("K"))
                    {
                        objKenoSpin.SetActive(true);
                        objKenoSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }

                    else if (tempdr.Contains("F") && templt.Contains("D"))
                    {
                        objDerbyTimer.SetActive(true);
                        objDerbyTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("D"))
                    {
                        objDerbySpin.SetActive(true);
                        objDerbySpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }


                    else if (tempdr.Contains("F") && templt.Contains("T"))
                    {
                        objBaccaratTimer.SetActive(true);
                        objBaccaratTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("T"))
                    {
                        objBaccaratSpin.SetActive(true);
                        objBaccaratSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }

                    else if (tempdr.Contains("F") && templt.Contains("N"))
                    {
                        // Both the normal and the fun Andar Bahar buttons are shown and given the
                        // same code.
                        objABTimer.SetActive(true);
                        objFunABTimer.SetActive(true);
                        objFunABTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objABTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("N"))
                    {
                        objABSpin.SetActive(true);
                        objFunABSpin.SetActive(true);
                        objFunABSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                        objABSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("F") && templt.Contains("I"))
                    {
                        obj3DiceTimer.SetActive(true);
                        obj3DiceTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("I"))
                    {
                        obj3DiceSpin.SetActive(true);
                        obj3DiceSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("F") && templt.Contains("M"))
                    {
                        objMatkaTimer.SetActive(true);
                        objMatkaTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else if (tempdr.Contains("O") && templt.Contains("M"))
                    {
                        objMatkaSpin.SetActive(true);
                        objMatkaSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                    }
                    else
                    {
                        if (tempdr.Contains("F"))
                        {
                            if (templt.Contains('O'.ToString())) //JP tyype   includes 'O'
                            {
                                print("JP TIMER");
                                objSingleTargetJPTimer.SetActive(true);
                                // A timer match on 'O' lights both the JP single target button and
                                // the fun single button with the same code.
                                objFunSingleTimer.SetActive(true);
                                objSingleTargetJPTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                objFunSingleTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("O"))
                        {
                            if (templt.Contains('O'.ToString())) //JP tyype   includes 'O'
                            {
                                print("JP SPIN");
                                objSingleTargetJPSpin.SetActive(true);
                                objFunSingleSpin.SetActive(true);
                                objSingleTargetJPSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                objFunSingleSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("F"))
                        {
                            if (templt.Contains('A'.ToString())) //No JP tyype   includes 'A'
                            {
                                print("NO JP");
                                objSingleTargetTimer.SetActive(true);
                                objSingleTargetTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("O"))
                        {
                            if (templt.Contains('A'.ToString()))
                            {
                                objSingleTargetSpin.SetActive(true);
                                objSingleTargetSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("F"))
                        {
                            if (templt.Contains('P'.ToString()))
                            {
                                objTrippleJackpotTimer.SetActive(true);
                                objTrippleJackpotTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("O"))
                        {
                            if (templt.Contains('P'.ToString()))
                            {
                                objTrippleJackpotSpin.SetActive(true);
                                objTrippleJackpotSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("F"))
                        {
                            // 'X' is tested only with 'F'; there is no spin button for this case.
                            if (templt.Contains('X'.ToString()))
                            {
                                objScratch.SetActive(true);
                                objScratch.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("F"))
                        {
                            if (templt.Contains('E'.ToString()))
                            {
                                objDoubleJackpotTimer.SetActive(true);
                                objDoubleJackpotTimer.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                                continue;
                            }
                        }
                        if (tempdr.Contains("O"))
                        {
                            if (templt.Contains('E'.ToString()))
                            {
                                // The last test in the body needs no continue.
                                objDoubleJackpotSpin.SetActive(true);
                                objDoubleJackpotSpin.name = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
                            }
                        }
                    }
                }
            }
        }
    }
    //Callback from UnityEvents added on RouletteTable sub Menu Button
    public void RouletteTableSelected(Button btn)
    {
        // Unlike the other handlers, the table handler leaves Globals.isAmericanRoullete as it was
        // and builds no draw-time table.
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        // Must run before the scene load so Globals.CurrentGameNumber and the related values are
        // set when the new scene starts.
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelRouletteMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelRoulette);
        }
    }
    //Callback from UnityEvents added on Roulette Timer Button
    public void RouletteTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        // Called after LevelValuesInitFunc so that CurrentGameNumber already refers to the game
        // behind this button.
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelRouletteMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelRoulette);
        }
    }

    //Callback from UnityEvents added on Roulette Spin Button
    public void RouletteSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelRouletteMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelRoulette);
        }
    }
    //Callback from UnityEvents added on Elsalix Roulette Timer Button

    public void ElsalixRouletteTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelRouletteMobile);
        }
        else
        {
            // On mobile, elsalix roulette loads the standard mobile roulette scene.
            StartCoroutine("LoadLevelRoutine", strLevelElsalixRoulette);
        }
    }

    //Callback from UnityEvents added on Elsalix Roulette Spin Button
    public void ElsalixRouletteSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelRouletteMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelElsalixRoulette);
        }
    }

    //Callback from UnityEvents added on American Roulette Spin Button
    public void RouletteAmericanSpinSelected(Button btn)
    {
        // American roulette sets the flag to true and uses the same scene on both platforms.
        Globals.isAmericanRoullete = true;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelAmericanRoulette);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelAmericanRoulette);
        }
    }

    //Callback from UnityEvents added on American Roulette Timer Button
    public void RouletteAmericanTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = true;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelAmericanRoulette);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelAmericanRoulette);
        }
    }

    //Callback from UnityEvents added on Triple Timer Button
    public void TripleTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelTripleMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelTriple);
        }
    }

    //Callback from UnityEvents added on Triple spin Button
    public void TripleSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        if (raycastimg != null)
        {
            raycastimg.SetActive(true);
        }
        LevelValuesInitFunc(btn.name);
        if (Globals.isMobile)
        {
            StartCoroutine("LoadLevelRoutine", strLevelTripleMobile);
        }
        else
        {
            StartCoroutine("LoadLevelRoutine", strLevelTriple);
        }
    }

    //Callback from UnityEvents added on Keno Timer Button
    public void KenoTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        // No null check here, so raycastimg must be assigned for this and each later handler.
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        // LoadLevelRoutine is started by its string name, so renaming that method stops every
        // handler from loading a scene.
        StartCoroutine("LoadLevelRoutine", strLevelKeno);
    }

    //Callback from UnityEvents added on Keno spin Button
    public void KenoSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelKeno);
    }

    //Callback from UnityEvents added on Derby Timer Button
    public void DerbyTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelDerby);
    }

    //Callback from UnityEvents added on Derby spin Button
    public void DerbySpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelDerby);
    }

    //Callback from UnityEvents added on Baccarat Timer Button
    public void BaccaratTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelBaccarat);
    }

    //Callback from UnityEvents added on Baccarat spin Button
    public void BaccaratSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelBaccarat);
    }

    //Callback from UnityEvents added on AB Timer Button
    public void ABTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelAB);
    }

    //Callback from UnityEvents added on AB spin Button
    public void ABSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelAB);
    }


    //Callback from UnityEvents added on Fun AB Timer Button
    public void ABFunTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelFunAB);
    }

    //Callback from UnityEvents added on Fun AB spin Button
    public void ABFunSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelFunAB);
    }


    //Callback from UnityEvents added on 3 Dice Timer Button
    public void ThreeDiceTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevel3Dice);
    }

    //Callback from UnityEvents added on 3 Dice spin Button
    public void ThreeDiceSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevel3Dice);
    }


    //Callback from UnityEvents added on Matka Timer Button
    public void MatkaTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelMatka);
    }

    //Callback from UnityEvents added on Matka spin Button
    public void MatkaSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelMatka);
    }


    //Callback from UnityEvents added on Single JP Target Timer Button
    public void SingleJPTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelSingleTargetjp);
    }

    //Callback from UnityEvents added on Single JP Target spin Button
    public void SingleJPTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelSingleTargetjp);
    }

    //Callback from UnityEvents added on Fun Target Timer Button
    public void FunTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelFunTarget);
    }

    //Callback from UnityEvents added on Fun Target spin Button
    public void FunTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelFunTarget);
    }


    //Callback from UnityEvents added on Single Target Timer Button
    public void SingleTargetTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelSingleTarget);
    }

    //Callback from UnityEvents added on Single Target spin Button
    public void SingleTargetSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelSingleTarget);
    }


    //Callback from UnityEvents added on Tripple JP Timer Button

    public void TrippleJPTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelTrippleJP);
    }

    //Callback from UnityEvents added on Tripple JP spin Button
    public void TrippleJPSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelTrippleJP);
    }


    //Callback from UnityEvents added on Double JP Timer Button
    public void DoubleJPTimerSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        CreateDrawTimeArray(Globals.CurrentGameNumber);
        StartCoroutine("LoadLevelRoutine", strLevelDoubleJP);
    }

    //Callback from UnityEvents added on Double JP spin Button
    public void DoubleJPSpinSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelDoubleJP);
    }
    //Callback from UnityEvents added on Scratch Button
    public void ScratchSelected(Button btn)
    {
        Globals.isAmericanRoullete = false;
        raycastimg.SetActive(true);
        LevelValuesInitFunc(btn.name);
        StartCoroutine("LoadLevelRoutine", strLevelScratch);
    }
    /// <summary>
    /// Resolves the button name dt to an index into Globals.GameList, requests level and sale data
    /// depending on user type, copies the button count and rolling flag from the matching menu
    /// item, and requests payouts and results. It writes Globals.CurrentGameNumber,
    /// NumberOfButtons, isrolling and possibly currentGameLevel.
    /// </summary>
    private void LevelValuesInitFunc(String dt)
    {
        int j;
        // When no code matches, the index stays 0 and the first game's data is used.
        Globals.CurrentGameNumber = 0;
        for (j = 0; j < Globals.GameList.Length; j++)
        {
            string tempCode = Encoding.UTF8.GetString(Globals.GameList[j].lt_code);
            // A game matches when its decoded lt_code, with the last character dropped and both
            // sides trimmed, equals the trimmed name. The first match wins.
            if (tempCode.Substring(0, tempCode.Length - 1).Trim().Equals(dt.Trim()))
            {
                Globals.CurrentGameNumber = j;
                break;
            }
        }
        // tempDrawType holds the lt_type text and subStrTemp the dr_type text.
        string tempDrawType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        string subStrTemp = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        // Only the first character of lt_type is tested here. K and D are not in the list, so
        // Keno- and Derby-type games skip these requests.
        if (tempDrawType[0] == 'R' || tempDrawType[0] == 'T' || tempDrawType[0] == 'N' || tempDrawType[0] == 'I' || tempDrawType[0] == 'M'
            || tempDrawType[0] == 'X' || tempDrawType[0] == 'A' || tempDrawType[0] == 'O' || tempDrawType[0] == 'C' || tempDrawType[0] == 'P'
             || tempDrawType[0] == 'E')
        {
            // User type 0 issues three KRDB requests; type 1 only fixes the level at 1; any other
            // value does neither.
            if (Globals.UserType == 0)
            {
                KRDB.objKrdb.Get_Sale();// both
                KRDB.objKrdb.Get_Level_Limit();//for level only
                KRDB.objKrdb.Get_Player_Level();//for agent level
                print("BBB");
            }
            else if (Globals.UserType == 1)
            {
                print("AAA");
                Globals.currentGameLevel = 1;
            }
        }
        // Scans every category for an item at the selected index whose code matches the button, so
        // a category with fewer items is skipped by the bounds check.
        j = 0;
        for (; j < Globals.MenuItems.Count; j++)
        {
            if (Globals.CurrentGameNumber < Globals.MenuItems[j].menuitems.Count)
            {
                // The substring length comes from the lt_code byte array length minus one, while
                // the cut is applied to the decoded string.
                if (Encoding.UTF8.GetString(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_code).
                    Substring(0, Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_code.Length - 1).Trim().
                    Equals(dt.Trim()))
                {
                    // Every branch below requires the category item's code to match the button,
                    // so another category's item at this index cannot overwrite the values.
                    if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("R") && tempDrawType.Contains("R"))
                    {
                        Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                        Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                    }
                // Each branch copies the item's combination into NumberOfButtons and its isrolling
                // value into Globals.isrolling, except where a fixed count is used.
                if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("T") && tempDrawType.Contains("T"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("N") && tempDrawType.Contains("N"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("I") && tempDrawType.Contains("I"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("K") && tempDrawType.Contains("K"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('C'.ToString()) && tempDrawType.Contains('C'.ToString()))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("D") && tempDrawType.Contains("D"))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains("M") && tempDrawType.Contains("M"))
                {
                    // M-type games always get 230 buttons rather than the item's combination.
                    Globals.NumberOfButtons = 230;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('O'.ToString()) && tempDrawType.Contains('O'.ToString()))
                {
                    // O and A types use a fixed count of 10.
                    Globals.NumberOfButtons = 10;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('A'.ToString()) && tempDrawType.Contains('A'.ToString()))
                {
                    Globals.NumberOfButtons = 10;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('P'.ToString()) && tempDrawType.Contains('P'.ToString()))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('X'.ToString()) && tempDrawType.Contains('X'.ToString()))
                {
                    // X-type games use a single button.
                    Globals.NumberOfButtons = 1;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                else if (Convert.ToChar(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].lt_type).ToString().Contains('E'.ToString()) && tempDrawType.Contains('E'.ToString()))
                {
                    Globals.NumberOfButtons = Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].combination;
                    Globals.isrolling = Convert.ToInt32(Globals.MenuItems[j].menuitems[Globals.CurrentGameNumber].isrolling);
                }
                }
            }
        }
        // Requested for every selection. Results are requested only when dr_type contains 'F' and
        // lt_type has no 'X'.
        KRDB.objKrdb.Get_Payout_Scheme();
        if (subStrTemp.Contains("F"))
        {
            if (!tempDrawType.Contains('X'.ToString()))
            {
                KRDB.objKrdb.Get_Results();
            }            
        }
    }
    /// <summary>
    /// Copies the draw-time rows for game num out of the 3D table into a new [rows, 6]
    /// Globals.DrawTimeArray. Rows are taken up to, but not including, the first whose element 0 is
    /// 0. Example: rows 0 to 2 non-zero and row 3 zero gives a 3 by 6 array; a zero first row gives
    /// 0 by 6.
    /// </summary>
    private void CreateDrawTimeArray(int num)
    {
        int i;
        // If no row is zero the loop runs to the end, and i equals the full second dimension.
        for (i = 0; i < Globals.DrawTimeArray3D.GetLength(1); i++)//Finding proper 2nd dimension limit
        {
            if (Globals.DrawTimeArray3D[num, i, 0] == 0)
            {
                break;
            }
        }
        Globals.DrawTimeArray = new byte[i, 6];

        for (int k = 0; k < i; k++)
        {
            // Six bytes are copied per row, so the table's third dimension must be at least 6.
            for (int m = 0; m < 6; m++)
            {
                Globals.DrawTimeArray[k, m] = Globals.DrawTimeArray3D[num, k, m];
            }
        }
    }

    /// <summary>
    /// Loads the named scene asynchronously and, each frame until it finishes, shows the loader and
    /// sets its fill to the load progress. If the load is already done on the first check, the
    /// loader is never shown.
    /// </summary>
    IEnumerator LoadLevelRoutine(string levelName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        while (!async.isDone)
        {
            objLoader.SetActive(true);
            objLoader.GetComponent<Image>().fillAmount = async.progress;
            yield return null;
        }
    }
    private static GameObject objGamesMain = null;
}
