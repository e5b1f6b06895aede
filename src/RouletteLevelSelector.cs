/*
 * Lets the player pick a roulette stake level and hands control to the game once its data arrives.
 * Awake shows the balance and, for regular users, the inner and outer limits of each level, while
 * demo users go straight to SwitchToGame. Start sets a badge for the draw type and plays level 1
 * at once when only one level exists. Each PlayLevel button stores a 1-based level in Globals and
 * calls SwitchToGame, which registers the level with the server, copies that level's bet limits
 * into Globals and checks whether the table takes bets. Update then waits for
 * Globals.isDataAvailabel before showing the game canvases and deactivating this selector.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using System.Text;
using UnityEngine.SceneManagement;


#pragma warning disable

public class RouletteLevelSelector : MonoBehaviour
{
    private GameObject objCamera;
    private GameObject objCanvasPlay;
    /// <summary>
    /// Found by name in Awake, and its Text is shared through Globals.balanceText.
    /// </summary>
    private GameObject objBalance;
    public GameObject[] m_canvas;
    public GameObject messageBox;
    public GameObject m_mobilerouleteObj;
    /// <summary>
    /// Set by every PlayLevel method before SwitchToGame; while it is false, Update keeps calling
    /// SwitchToGame whenever a level is already set.
    /// </summary>
    private bool boolPlayPressed;
    public Sprite[] arrSprite;

    /// <summary>
    /// One slot per level, filled by name in InitializeValues; with a size of 5,
    /// Globals.NumberOfLevels must not exceed 5 for the label loop to stay in range.
    /// </summary>
    GameObject[] objInnerMin = new GameObject[5];
    GameObject[] objInnerMax = new GameObject[5];
    GameObject[] objOuterMin = new GameObject[5];
    GameObject[] objOuterMax = new GameObject[5];


    // Use this for initialization
    void Awake()
    {

        // GameObject.Find returns null when no active object has this name, so the balance label
        // must be present and active when Awake runs.
        objBalance = GameObject.Find("RLSBalance");
        Globals.balanceText = objBalance.GetComponent<Text>();

        // American roulette activates its game canvases already during level selection; for the
        // other variants Update activates them at hand-off.
        if (Globals.m_gameIndex == (int)GameTypeIndex.RoulleteAmerican)
        {
            foreach (GameObject oneContainer in this.m_canvas)
            {
                oneContainer.SetActive(true);
            }
        }

        // Only UserType 0 sees the limit labels; UserType 1 skips selection and sends the request
        // with whatever Globals.currentGameLevel already holds.
        if (Globals.UserType == 0) //user
        {
            InitializeValues();
        }
        else if (Globals.UserType == 1 && !boolPlayPressed) //its demo
        {
            SwitchToGame();
        }
        // Cleared after the demo request, so Update repeats SwitchToGame on later frames while a
        // level is set and no button has been pressed.
        boolPlayPressed = false;
    }

    /// <summary>
    /// Looks up five name-numbered label objects per column, then writes the limit strings of each
    /// available level into them.
    /// </summary>
    void InitializeValues()
    {
        for (int index = 0; index < objInnerMin.Length; index++)
        {
            // Names are 1-based, so index 0 finds InnerMin1.
            objInnerMin[index] = GameObject.Find("InnerMin" + (index + 1));

            objInnerMax[index] = GameObject.Find("InnerMax" + (index + 1));
            objOuterMin[index] = GameObject.Find("OuterMin" + (index + 1));
            objOuterMax[index] = GameObject.Find("OuterMax" + (index + 1));
        }

        // Inner labels show column 0 of the level's limits and outer labels show column 6, with
        // ld0 as the minimum and ld1 as the maximum; SwitchToGame reads columns 0 to 6 of the same
        // rows.
        for (int index = 0; index < Globals.NumberOfLevels; index++)
        {
            objInnerMin[index].GetComponentInChildren<Text>().text = Globals.limit[index].ld0[0];
            objInnerMax[index].GetComponentInChildren<Text>().text = Globals.limit[index].ld1[0];
            objOuterMin[index].GetComponentInChildren<Text>().text = Globals.limit[index].ld0[6];
            objOuterMax[index].GetComponentInChildren<Text>().text = Globals.limit[index].ld1[6];
        }

        // Writes through the same Text that Awake stored in Globals.balanceText.
        this.objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney); //reference from top bar

    }

    // Use this for initialization
    void Start()
    {
        // dr_type holds bytes; decoding them as UTF-8 lets plain Contains checks look for the T, F
        // and O letters.
        string drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (drtype.Contains("T"))
        {
            // Later checks overwrite earlier ones, so when several letters are present O beats F
            // and F beats T; for "TO" the badge ends up as arrSprite[2].
            this.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[0];
        }
        if (drtype.Contains("F"))
        {
            this.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[1];
        }
        if (drtype.Contains("O"))
        {
            this.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[2];
        }
        // With a single level there is nothing to choose, so level 1 is played straight away.
        if (Globals.NumberOfLevels == 1)
        {
            PlayLevel1();
        }
    }

    /// <summary>
    /// The level number is 1-based and SwitchToGame subtracts one to index Globals.limit, so level
    /// 3 reads Globals.limit[2].
    /// </summary>
    public void PlayLevel1()
    {
        boolPlayPressed = true;
        Globals.currentGameLevel = 1;
        SwitchToGame();
    }

    public void PlayLevel2()
    {
        boolPlayPressed = true;
        Globals.currentGameLevel = 2;
        SwitchToGame();
    }

    public void PlayLevel3()
    {
        boolPlayPressed = true;
        Globals.currentGameLevel = 3;
        SwitchToGame();
    }

    public void PlayLevel4()
    {
        boolPlayPressed = true;
        Globals.currentGameLevel = 4;
        SwitchToGame();
    }

    public void PlayLevel5()
    {
        boolPlayPressed = true;
        Globals.currentGameLevel = 5;
        SwitchToGame();
    }

    void SwitchToGame()
    {
        // The server must accept the chosen level before any limits are loaded; on failure only
        // Globals.Server_Error is shown and the limits keep their previous values.
        bool boolSetLevelResponse = Client.clientObj.Set_Player_Level_Request();

        if (!boolSetLevelResponse)
        {
            MessageBox.Show(Globals.Server_Error);
        }
        else
        {
            // Limits are loaded only for regular users; columns 0 to 6 of the level's row each
            // feed one Min/Max pair, ld0 for the minimum and ld1 for the maximum, converted by
            // Globals.GetLimit.
            if (Globals.UserType == 0)
            {
                Debug.Log("Curent level " + Globals.currentGameLevel);
                Globals.MinSingleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
                Globals.MaxSingleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);

                Globals.MinDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
                Globals.MaxDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);

                Globals.MinTripleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
                Globals.MaxTripleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);

                Globals.MinQuadrupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[3]);
                Globals.MaxQuadrupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[3]);

                Globals.MinHextupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[4]);
                Globals.MaxHextupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[4]);

                Globals.MinDuoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[5]);
                Globals.MaxDuoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[5]);

                Globals.MinOctoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[6]);
                Globals.MaxOctoDecupleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[6]);
            }
            string drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
            // Only the T and O draw types ask whether the table is open; for F, boolCanPlaceBets
            // keeps its current value.
            if ((drtype.Contains("T") || drtype.Contains("O")))
            {
                bool b = KRDB.objKrdb.Get_Bet_Status();
                if (b)
                {
                    Globals.boolCanPlaceBets = true;
                }
                else
                {
                    Globals.boolCanPlaceBets = false;
                    // The closed-table text is also stored in Globals.Server_Error, the same field
                    // that is shown when the level request fails.
                    Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                    if (Globals.isMobile && !Globals.isAmericanRoullete)
                    {
                        MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
                    }
                    else
                    {
                        MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
                    }
                }
            }
        }
    }

    void Update()
    {
        // Until a PlayLevel button sets boolPlayPressed, a preset level is sent to the server
        // again on every frame.
        if (Globals.currentGameLevel != -1 && !boolPlayPressed)
        {
            SwitchToGame();
        }
        // Hand-off needs both the data and a chosen level; the selector then deactivates itself,
        // which stops these Update calls.
        if (Globals.isDataAvailabel && Globals.currentGameLevel != -1)
        {
            // American roulette with a mobile prefab assigned gets a new instance of that prefab,
            // and every other case shows the canvases in m_canvas.
            if(m_mobilerouleteObj != null && Globals.m_gameIndex == (int)GameTypeIndex.RoulleteAmerican)
            {
                Instantiate(this.m_mobilerouleteObj);
                Globals.RouletteStarted = true;
                this.gameObject.SetActive(false);
            }
            else
            {
                Globals.RouletteStarted = true;
                foreach (GameObject oneContainer in this.m_canvas)
                {
                    oneContainer.SetActive(true);
                }
                this.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Clears the game selection before reloading the menu scene chosen by Globals.m_gameIndex;
    /// LoadScene completes on a later frame, so the ecount reset after it still runs.
    /// </summary>
    public void BackToMenu()
    {
        Globals.RouletteStarted = false;
        Globals.CurrentGameNumber = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.ecount = 0;
    }
}
