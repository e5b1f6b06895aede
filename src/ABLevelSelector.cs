/*
 * Drives the level selection screen. On load it fills each level's min and max labels and the
 * balance, picks a header sprite from the current game's dr_type, and goes straight into level 1
 * when only one level exists. Each PlayLevel button stores a 1-based level in
 * Globals.currentGameLevel and calls SwitchToGame. SwitchToGame sends the level to the server,
 * copies that level's bet limits into Globals, and checks bet status for some draw types. Once
 * data is available, it hides this panel and shows the game canvases.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ABLevelSelector : MonoBehaviour
{
    GameObject objCanvasPlay;
    GameObject objBalance;
    GameObject objPlayScheme;
    /// <summary>
    /// Five slots, found by the names Min1..Min5 and Max1..Max5; Globals.NumberOfLevels must not
    /// exceed five, or InitializeValues indexes past the end.
    /// </summary>
    GameObject[] objMin = new GameObject[5];
    GameObject[] objMax = new GameObject[5];
    bool boolPlayPressed;
    public static string massage;
    public GameObject[] m_canvas;
    public GameObject massageBox;
    public GameObject main;
    public Sprite[] arrSprite;
    bool check;

    void Awake()
    {
        objBalance = GameObject.Find("RLSBalance");
        objCanvasPlay = GameObject.Find("Canvas");
        // Runs in Awake so the labels are filled before Start, which may switch straight into the
        // game.
        InitializeValues();
    }
    void InitializeValues()
    {
        for (int i = 0; i < objMin.Length; i++)
        {
            objMin[i] = GameObject.Find("Min"+(i+1));
            objMax[i] = GameObject.Find("Max"+(i+1));
        }
        // Only the first ld0 and ld1 entry of each level is shown; for example, level 2 shows
        // limit[1].ld0[0] and limit[1].ld1[0].
        for (int i = 0; i < Globals.NumberOfLevels; i++)
        {
            objMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[0];
            objMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[0];
        }
        objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
    }
    void Start()
    {
        // dr_type holds raw bytes decoded as UTF-8. The checks below run in order, so a later
        // match replaces an earlier sprite; a string with both T and O ends on arrSprite[2].
        string temp = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        print("sdsdsdsdsdsdsd"+Globals.CurrentGameNumber);
        if (temp.Contains("T"))
        {
            gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[0];
        }
        if (temp.Contains("F"))
        {
            gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[1];
        }
        if (temp.Contains("O"))
        {
            gameObject.transform.GetChild(1).GetComponent<Image>().sprite = arrSprite[2];
        }
		// With a single level there is nothing to choose, so the game starts at once.
		if (Globals.NumberOfLevels == 1) 
		{
			PlayLevel1 ();
		}
    }
    public void PlayLevel1()
    {
        boolPlayPressed = true;
        // Levels are 1-based here, and SwitchToGame subtracts one to index Globals.limit.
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
    public void DispalyMessage(string msg)
    {
        GameObject obj =  Instantiate(massageBox);
        obj.GetComponent<ABMassageBoxScript>().massage.text = msg;
        // Parented with worldPositionStays false, then centred on this selector.
        obj.transform.SetParent(transform,false);
        obj.transform.localPosition = new Vector2(0, 0);
    }
    void SwitchToGame()
    {
        // A false result from the level request stops the switch before any limit or game state
        // changes.
        check = Client.clientObj.Set_Player_Level_Request();
        if (!check)
        {
            MessageBox.Show(Globals.Server_Error);
            return;
        }
        if (Globals.UserType == 0)
        {
            // For user type 0, each bet category takes its min from ld0 and its max from ld1 at
            // the same index, 0 through 4, parsed by Globals.GetLimit.
            Globals.AB_MinABValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);//accroding to level
            Globals.AB_MaxABValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);

            Globals.AB_MinSevenCardValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[1]);
            Globals.AB_MaxSevenCardValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[1]);

            Globals.AB_MinCardTypeValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[2]);
            Globals.AB_MaxCardTypeValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[2]);

            Globals.AB_MinColorValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[3]);
            Globals.AB_MaxColorValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[3]);

            Globals.AB_MinPCardValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[4]);
            Globals.AB_MaxPCardValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[4]);
        }

        ABMainScript.drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        Globals.ABStarted = true;
        // Only draw types containing T or O ask the server whether bets are open; other types
        // leave boolCanPlaceBets as it was.
        if (ABMainScript.drtype.Contains("T") || ABMainScript.drtype.Contains("O"))
        {
            bool Status = KRDB.objKrdb.Get_Bet_Status();
            if (Status == true)
            {
                Globals.boolCanPlaceBets = true;
            }
            else
            {
                Globals.boolCanPlaceBets = false;
                Globals.Server_Error = "Table Closed For Bets!!" + "\n"
                                    + "No More Bets!!";
                MessageBox.Show(Globals.Server_Error);
            }
        }
        // Without available data the selector stays visible and no game canvas is activated.
        if (Globals.isDataAvailabel)
        {
            this.gameObject.SetActive(false);
            foreach (GameObject obj in m_canvas)
            {
                obj.SetActive(true);
            }

            GameObject obj1 = GameObject.Find("PlaySchemePanel");
            if (FileReader.m_fileReader.m_id != 2)
            {
                obj1.GetComponent<ABPlaySchemeScript>().PlaySchemeUpdate();
            }
        }

    }
    public void BackToMenu()
    {
        Globals.CurrentGameNumber = -1;
        // SceneManager.LoadScene finishes on the next frame, so the ecount reset below still runs.
        SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
        Globals.ecount = 0;
    }
}
