/*
 * Fills the level-selection screen with each level's first minimum and maximum limit and the
 * user's balance, and picks a header sprite from the game's draw type. A level button records its
 * 1-based number and asks the server to set the player level. For user type 0 it then copies each
 * bet type's limits into Globals and checks whether the table accepts bets. When data is
 * available, it swaps this panel for the game canvases and rebuilds the chip bar. With exactly one
 * level, level 1 is chosen at Start without waiting for a click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TDLevelSelector : MonoBehaviour
{
    /// <summary>
    /// These five slots are matched by name to the scene objects Min1 to Min5 and Max1 to Max5.
    /// </summary>
    private GameObject[] objMin = new GameObject[5];
    private GameObject[] objMax = new GameObject[5];
    private GameObject objBalance;

    public Sprite[] arrSprite;

    /// <summary>
    /// These canvases are activated in place of this panel once a level has been entered.
    /// </summary>
    public GameObject[] m_canvas;
    // Use this for initialization
    void Awake()
    {
        objBalance = GameObject.Find("LSBalance");

        InitializeValues();
    }

    void InitializeValues()
    {
        for (int i = 0; i < objMin.Length; i++)
        {
            // GameObject.Find only returns active objects, so these labels must be active when
            // Awake runs.
            objMin[i] = GameObject.Find("Min" + (i + 1));
            objMax[i] = GameObject.Find("Max" + (i + 1));
        }

        // Only the first NumberOfLevels slots are filled, and a count above five would index past
        // the arrays. Index 0 of ld0 and ld1 supplies the shown minimum and maximum.
        for (int i = 0; i < Globals.NumberOfLevels; i++)
        {
            objMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[0];
            objMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[0];
        }
        objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }



    void Start()
    {
        // The draw type bytes are decoded as UTF-8. The three checks run in order, so if several
        // letters are present the last match wins: O over F, and F over T.
        string str = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (str.Contains("T"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[0];
        }
        if (str.Contains("F"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[1];
        }
        if (str.Contains("O"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[2];
        }

        if (Globals.NumberOfLevels == 1)
        {
            PlayLevel1();
        }

    }

    public void PlayLevel1()
    {
        // SwitchToGame subtracts one from this level number to index Globals.limit, so level 1
        // reads limit[0].
        Globals.currentGameLevel = 1;
        SwitchToGame();
        ButtonsoundScript.btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

    public void PlayLevel2()
    {
        Globals.currentGameLevel = 2;
        SwitchToGame();
        ButtonsoundScript.btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

    public void PlayLevel3()
    {
        Globals.currentGameLevel = 3;
        SwitchToGame();
        ButtonsoundScript.btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

    public void PlayLevel4()
    {
        Globals.currentGameLevel = 4;
        SwitchToGame();
        ButtonsoundScript.btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

    public void PlayLevel5()
    {
        Globals.currentGameLevel = 5;
        SwitchToGame();
        ButtonsoundScript.btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }
    void SwitchToGame()
    {
        // If the server request fails, the method returns with the level already stored but the
        // screen, TDStarted and the limits unchanged.
        bool game_level = Client.clientObj.Set_Player_Level_Request();
        if (game_level == false)
        {
            return;
        }
        // Only user type 0 loads limits here. The mapping is ld[5] ParTrio, ld[4] AnyTrio, ld[3]
        // ParDouble, ld[2] AnyDouble, ld[1] Total, and ld[0] for both SMEO and AnyOne.
        if (Globals.UserType == 0)
        {
            Globals.TD_MinParTrioValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[5]);
            Globals.TD_MaxParTrioValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[5]);

            Globals.TD_MinAnyTrioValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[4]);
            Globals.TD_MaxAnyTrioValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[4]);

            Globals.TD_MinParDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[3]);
            Globals.TD_MaxParDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[3]);
            Globals.TD_MinAnyDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
            Globals.TD_MaxAnyDoubleValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);
            Globals.TD_MinTotalValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
            Globals.TD_MaxTotalValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);
            Globals.TD_MinSMEOValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
            Globals.TD_MaxSMEOValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);
            Globals.TD_MinAnyOneValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
            Globals.TD_MaxAnyOneValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);

        }
        Globals.TDStarted = true;
        // The bet status sets boolCanPlaceBets. A closed table shows a message, and stores it in
        // Server_Error, only for draw types containing "F".
        bool bet_status = KRDB.objKrdb.Get_Bet_Status();
        if (bet_status)
        {
            Globals.boolCanPlaceBets = true;
        }
        else
        {
            Globals.boolCanPlaceBets = false;
            if (ThreeDiceMainScript.drtype.Contains("F"))
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
            }
        }
        // When no data is available, TDStarted is already true but this panel stays visible.
        if (Globals.isDataAvailabel)
        {
            gameObject.SetActive(false);

            foreach (GameObject canvasEach in m_canvas)
            {
                canvasEach.SetActive(true);
            }

            // This lookup runs after the canvases are activated, because Find only returns active
            // objects. PlaySchemeUpdate then rebuilds the chip toggles for the chosen level.
            GameObject objPlaySchemePanel = GameObject.Find("PlaySchemePanel");
            objPlaySchemePanel.GetComponent<TDPlaySchemeScript>().PlaySchemeUpdate();
        }
    }

    public void BackToMenu()
    {
        // A value of -1 marks that no game is selected. LoadScene takes effect later in the frame,
        // so the ecount reset after it still runs.
        Globals.CurrentGameNumber = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.ecount = 0;
    }
}
