/*
 * Drives the level selection panel. Awake fills each level's minimum and maximum labels from
 * Globals.limit and shows the balance. Start chooses the header sprite from the game's draw type
 * and enters level 1 at once when only one level exists. Each PlayLevel button sets
 * Globals.currentGameLevel and calls SwitchToGame, which asks the server for that level. For user
 * type 0 it then loads that level's bet limits and bet status, and it swaps this panel for the
 * game canvases once data is available.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class MatkaLevelSelector : MonoBehaviour
{
	private GameObject objBalance;
	/// <summary>
	/// Five label slots, so Globals.NumberOfLevels must not exceed 5.
	/// </summary>
	private GameObject[] objMin=new GameObject[5];
	private GameObject[] objMax=new GameObject[5];

	public Sprite[] arrSprite;
	public GameObject[] m_canvas;
	public AudioSource btnaudio;

	private void Awake()
	{
		objBalance=GameObject.Find("LSBalance");
		InitializeValues();
	}

	private void InitializeValues()
	{
		for(int i=0;i<objMin.Length;i++)
		{
			objMin[i]=GameObject.Find("Min"+(i+1));
			objMax[i]=GameObject.Find("Max"+(i+1));
		}

		for(int i=0;i<Globals.NumberOfLevels;i++)
		{
			// ld0 holds the minimums and ld1 the maximums; index 0 is the limit that SwitchToGame
			// loads as the Akda range.
			objMin[i].GetComponentInChildren<Text>().text=Globals.limit[i].ld0[0];
			objMax[i].GetComponentInChildren<Text>().text=Globals.limit[i].ld1[0];
		}

		objBalance.GetComponent<Text>().text=Globals.ConvertToDisplayMoney(Globals.UserMoney);
	}

	// Use this for initialization
	void Start ()
	{
		var drType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
		// These checks are not exclusive, so a later match replaces the sprite; a type containing
		// both T and O shows arrSprite[2].
		if (drType.Contains("T"))
		{
			gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite= arrSprite[0];
		}
		if (drType.Contains("F"))
		{
			gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite= arrSprite[1];
		}
		if (drType.Contains("O"))
		{
			gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite= arrSprite[2];
		}

		// With a single level there is nothing to choose, so the game starts directly.
		if (Globals.NumberOfLevels == 1)
		{
			PlayLevel1();
		}
	}

	public void PlayLevel1 ()
	{
		Globals.currentGameLevel = 1;
		SwitchToGame ();
        // The click sound plays even when SwitchToGame returned early.
        btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

	public void PlayLevel2 ()
	{
		Globals.currentGameLevel = 2;
		SwitchToGame ();
        btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

	public void PlayLevel3 ()
	{
		Globals.currentGameLevel = 3;
		SwitchToGame ();
        btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

	public void PlayLevel4 ()
	{
		Globals.currentGameLevel = 4;
		SwitchToGame ();
        btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

	public void PlayLevel5 ()
	{
		Globals.currentGameLevel = 5;
		SwitchToGame ();
        btnaudio.PlayOneShot(ButtonsoundScript.objButtonsoundScript.btnSound);
    }

	void SwitchToGame ()
	{

		//calling client function for sending level request
		bool levelflag = Client.clientObj.Set_Player_Level_Request ();
		// When the server refuses, the panel stays open but currentGameLevel already holds the new
		// level.
		if (!levelflag)
			return;

		if (Globals.UserType == 0) {
			// Level N reads limit row N-1, and entries 0 to 3 hold the Akda, SP, DP and Triple
			// limits in turn.
			Globals.MTK_Akda_MinValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [0].Trim ());
			Globals.MTK_Akda_MaxValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [0].Trim ());
			Globals.MTK_SP_MinValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [1].Trim ());
			Globals.MTK_SP_MaxValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [1].Trim ());
			Globals.MTK_DP_MinValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [2].Trim ());
			Globals.MTK_DP_MaxValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [2].Trim ());
			Globals.MTK_Triple_MinValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [3].Trim ());
			Globals.MTK_Triple_MaxValue = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [3].Trim ());
		}
			
		bool flag=KRDB.objKrdb.Get_Bet_Status();
		if(flag)
		{
			Globals.boolCanPlaceBets=true;
		}
		else
		{
			Globals.boolCanPlaceBets=false;
			// Only draw types containing F show the closed-table message; other types just block
			// betting.
			if (MatkaMainScript.drtype.Contains ("F")) {
				Globals.Server_Error="Table Closed For Bets!!\nNo More Bets!!";
				MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
			}
		}

		// Without data the selector stays visible and the game canvases stay hidden.
		if(Globals.isDataAvailabel)
		{
			gameObject.SetActive (false);
			foreach(var item in m_canvas){
				item.SetActive (true);
			}
			// GameObject.Find only finds active objects, so this lookup must follow the canvas
			// activation.
			var obj = GameObject.Find ("PlaySchemePanel");
			obj.GetComponent<MatkaPlaySchemeScript> ().PlaySchemeUpdate ();
		}
	}

    public void BackToMenu()
    {
        // Clearing the current game number before loading the menu scene means no game is selected
        // on return.
        Globals.CurrentGameNumber = -1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
		Globals.ecount = 0;
	}	
}
