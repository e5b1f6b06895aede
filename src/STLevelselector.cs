/*
 * Runs the level-selection screen. Awake finds the min/max label objects by name, fills them from
 * Globals.limit for each configured level, enables those play buttons and shows the balance. Start
 * picks a header sprite from letters in the current game's dr_type and jumps straight into level 1
 * when only one level exists. Each PlayLevelN sets the 1-based currentGameLevel, then SwitchToGame
 * requests that level from the server. If the request is accepted, SwitchToGame stores the limits,
 * records whether bets are open, and swaps this screen for the game canvases once data is
 * available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using UnityEngine.UI;

public class STLevelselector : MonoBehaviour
{
    private GameObject objBalance;
    
    /// <summary>
    /// Five slots matched to objects named Min1 to Min5 and Max1 to Max5; a NumberOfLevels above 5,
    /// or above m_plays' length, would index past the arrays.
    /// </summary>
    private GameObject[] objMin = new GameObject[5];
    
    private GameObject[] objMax = new GameObject[5];

    public Sprite[] arrSprite;

    public GameObject[] m_canvas;

    public Button[] m_plays;

    void Awake()
    {
        objBalance = GameObject.Find("LSBalance");
        InitializeValues();
    }

    void InitializeValues()
    {
        for (int i = 0; i < objMin.Length; i++)
        {
            objMin[i] = GameObject.Find("Min" + (i + 1));
            objMax[i] = GameObject.Find("Max" + (i + 1));
        }

        // Buttons for levels beyond NumberOfLevels are not touched here and keep their scene
        // state.
        for (int j = 0; j < Globals.NumberOfLevels; j++)
        {
            m_plays[j].interactable = true;
            objMin[j].GetComponentInChildren<Text>().text = Globals.limit[j].ld0[0];
            objMax[j].GetComponentInChildren<Text>().text = Globals.limit[j].ld1[0];
        }

        objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }

    private void Start()
    {
        string gameSymbol = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        // The checks are independent, so when several letters appear the last match wins: O over F
        // over T.
        if(gameSymbol.Contains("T"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[0];
        }
        if (gameSymbol.Contains("F"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[1];
        }
        if (gameSymbol.Contains("O"))
        {
            gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[2];
        }

        // With a single level there is nothing to choose, so selection is skipped.
        if((Globals.NumberOfLevels) == 1)
        {
            PlayLevel1();
        }
    }

    public void PlayLevel1()
    {
        Globals.currentGameLevel = 1;
        SwitchToGame();
    }

    public void PlayLevel2()
    {
        Globals.currentGameLevel = 2;
        SwitchToGame();
    }

    public void PlayLevel3()
    {
        Globals.currentGameLevel =3;
        SwitchToGame();
    }

    public void PlayLevel4()
    {
        Globals.currentGameLevel = 4;
        SwitchToGame();
    }

    public void PlayLevel5()
    {
        Globals.currentGameLevel = 5;
        SwitchToGame();
    }

    void SwitchToGame()
    {
        bool result = Client.clientObj.Set_Player_Level_Request();
        // A rejected request leaves currentGameLevel set but changes nothing else.
        if (!result) return;
        if (Globals.UserType == 0)
        {
            // currentGameLevel is 1-based, so level 3 reads limit[2].
            Globals.SingleLowerLimitValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
            Globals.SingleUpperLimitValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);
        }

        STMainScript.drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

        bool bstatus = KRDB.objKrdb.Get_Bet_Status();

        if (bstatus)
        {
            Globals.boolCanPlaceBets = true;
        }
        else
        {
            Globals.boolCanPlaceBets = false;
            // Only T and O game types show the closed message; other types just disable betting.
            if (STMainScript.drtype.Contains("T") || STMainScript.drtype.Contains("O"))
            {
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
            }
        }
        // Without data this screen stays visible even though the level was set.
        if (Globals.isDataAvailabel)
        {
            gameObject.SetActive(false);

            foreach(GameObject canvas in m_canvas)
                canvas.SetActive(true);
        }
    }

    public void BackToMenu()
    {
        // -1 marks that no game is selected; the scene load completes later, so the counter reset
        // below still runs now.
        Globals.CurrentGameNumber = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.ecount = 0;
    }
}
