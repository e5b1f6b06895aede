/*
 * Level-selection screen. Awake fills each level's Min/Max labels from Globals.limit and shows the
 * balance. Start picks the header sprite from the game's dr_type letters and goes straight to
 * level 1 when there is only one level. Each PlayLevelN sets the 1-based currentGameLevel and
 * calls SwitchToGame, which asks the server to set the level, loads the per-slot limits for user
 * type 0 and reads the bet status. When data is available, it hides this screen and shows the game
 * canvases.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Kimaya;


public class SingleJpLevelSelector : MonoBehaviour {

	GameObject objBalance;
	GameObject[] objMin = new GameObject[5];
	GameObject[] objMax = new GameObject[5];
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
		for (int a = 0; a < objMin.Length; a++)
		{
			objMin[a] = GameObject.Find("Min" + (a + 1));
			objMax[a] = GameObject.Find("Max" + (a + 1));
		}
		// Assumes NumberOfLevels is at most five and no larger than m_plays; the first entries of
		// ld0 and ld1 are shown as the level's minimum and maximum.
		for (int b = 0; b < Globals.NumberOfLevels; b++)
		{
			m_plays[b].interactable = true;
			objMin[b].GetComponentInChildren<Text>().text = Globals.limit[b].ld0[0];
			objMax[b].GetComponentInChildren<Text>().text = Globals.limit[b].ld1[0];

		}

		objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);

	}



	void Start()
	{
		string drType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

		// The checks run in order, so a later letter overrides an earlier one: with both T and O
		// the third sprite is used.
		if(drType.Contains("T"))
		{
			gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[0];
		}
		if(drType.Contains("F"))
		{
			gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = arrSprite[1];
		}
		if(drType.Contains("O"))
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

	void SwitchToGame()
	{
		bool isLevelSet = Client.clientObj.Set_Player_Level_Request();
		
		// drtype is stored before the level result is checked, so it is updated even when the
		// request fails.
		SingleJPMainScript.drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
		if (!isLevelSet)
		{
			return;
		}

		if (Globals.UserType == 0)
		{
			// currentGameLevel is 1-based, so level 1 reads limit[0].
			Globals.SingleLowerLimitValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld0[0]);
			Globals.SingleUpperLimitValue = Globals.GetLimit(Globals.limit[Globals.currentGameLevel - 1].ld1[0]);
		}

		bool result = KRDB.objKrdb.Get_Bet_Status();
		if (result)
		{

			Globals.boolCanPlaceBets = true;
		}
		else
		{


			Globals.boolCanPlaceBets = false;
			if (SingleJPMainScript.drtype.Contains("T") || SingleJPMainScript.drtype.Contains("O"))
			{
				Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";
				MessageBox.Show("Table Closed For Bets!!\nNo More Bets!!");
			}
		}
		if (Globals.isDataAvailabel)
		{
			gameObject.SetActive(false);
			foreach (var item in m_canvas)
			{
				item.SetActive(true);
			}
		}

	}

	public void BackToMenu()
	{
		Globals.CurrentGameNumber = -1;
		SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
		Globals.ecount = 0;
	}
}
