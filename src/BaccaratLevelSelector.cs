/*
 * Level selection screen for a baccarat table. Awake fills up to five Min/Max labels from
 * Globals.limit and shows the balance. Start picks a header sprite from the current game's dr_type
 * letters and, when only one level exists, goes straight into level 1. Each PlayLevelN button sets
 * a 1-based level and calls SwitchToGame. SwitchToGame asks the server to set that level, copies
 * the level's limits into Globals, turns on the game canvases, checks bet status for some table
 * types and then hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BaccaratLevelSelector : MonoBehaviour
{
    public Sprite[] arrSprite;

    public GameObject objPlayScheme;
    public GameObject objBalance;
    public GameObject[] canvasArray;
    /// <summary>
    /// These hold five fixed slots, filled by name as Min1..Min5 and Max1..Max5;
    /// Globals.NumberOfLevels must not exceed five, because InitializeValues indexes these arrays
    /// up to it.
    /// </summary>
    GameObject[] objMin = new GameObject[5];
    GameObject[] objMax = new GameObject[5];

    void Awake()
    {
        InitializeValues();
    }
	// Use this for initialization
	void Start ()
    {

        // The checks run in the order T, F, O, and each match overwrites the sprite on child 1, so
        // for dr_type "TO" the last match wins and arrSprite[2] is shown.
        string betTypes = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (betTypes.Contains("T"))
        {
            this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[0];
        }
        if (betTypes.Contains("F"))
        {
            this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[1];
        }
        if (betTypes.Contains("O"))
        {
            this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[2];
        }
        // Start runs after Awake, so the labels are already filled when a single-level table skips
        // the selection screen.
        if (Globals.NumberOfLevels == 1)
        {
            PlayLevel1();
        }
    }

    void InitializeValues ()
    {
        for (int i = 0; i < objMin.Length; i++)
        {
            // GameObject.Find returns null for missing or inactive objects, so these labels must
            // exist and be active when Awake runs.
            objMin[i] = GameObject.Find("Min" + (i + 1));
            objMax[i] = GameObject.Find("Max" + (i + 1));
        }

        for (int i = 0; i < Globals.NumberOfLevels; i++)
        {
            // Index 0 of ld0 and ld1 is the minimum and maximum shown for the level; SwitchToGame
            // uses the same index for the Player limits.
            objMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[0];
            objMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[0];
        }

        objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }

    public void PlayLevel1 ()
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
        Globals.currentGameLevel = 3;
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

    void SwitchToGame ()
    {
        // On failure this returns before any limits or canvases change, but the caller has already
        // set currentGameLevel.
        bool response = Client.clientObj.Set_Player_Level_Request ();
        if(!response)
        {
            MessageBox.Show("Error");
            return;
        }
        if(Globals.UserType == 0)
        {
            // The level is 1-based, so level 1 reads limit[0]; ld0 holds minimums and ld1 maximums
            // at indices 0 to 6. Only UserType 0 gets these copies.
            Globals.MinPlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel-1].ld0[0]);
            Globals.MaxPlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);
            Globals.MinBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
            Globals.MaxBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);
            Globals.MinTieValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
            Globals.MaxTieValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);
            Globals.MinADoublePlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[3]);
            Globals.MaxADoublePlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[3]);
            Globals.MinADoubleBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[4]);
            Globals.MaxADoubleBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[4]);
            Globals.MinPDoublePlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[5]);
            Globals.MaxPDoublePlayerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[5]);
            Globals.MinPDoubleBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[6]);
            Globals.MaxPDoubleBankerValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[6]);
        }
        objPlayScheme.GetComponent<BaccaratPlaySchemeScript>().PlaySchemeUpdate();
        Globals.BaccaratStarted = true;
        for(int i = 0; i < canvasArray.Length; i++)
        {
            canvasArray[i].SetActive(true);
        }
        BaccaratMainScript.drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        // Only T or O tables query bet status; an F-only table leaves boolCanPlaceBets unchanged.
        if (BaccaratMainScript.drtype.Contains("T") || BaccaratMainScript.drtype.Contains("O"))
        {
            bool response2 = KRDB.objKrdb.Get_Bet_Status();
            if (response2)
            {
                Globals.boolCanPlaceBets = true;
            }
            else
            {
                Globals.boolCanPlaceBets = false;
                Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
                MessageBox.Show(Globals.Server_Error);
            }
        }
        // When no data is available, this panel stays visible even though the game canvases are
        // already active.
        if(Globals.isDataAvailabel)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void BackToMenu ()
    {
        Globals.CurrentGameNumber = -1;
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        // SceneManager.LoadScene finishes on the next frame, so this reset still runs before the
        // scene changes.
        Globals.ecount = 0;
    }
}
