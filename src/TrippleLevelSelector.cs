/*
 * Level-selection screen for the triple game. Awake finds the balance label and per-level min/max
 * labels by name and fills them from Globals.limit and the user's money. Start picks a header
 * sprite from the current game's draw-type string and enters level 1 at once when only one level
 * exists. Each PlayLevelN sets the 1-based level and calls SwitchToGame, which asks the server to
 * set the level, copies guest limits, records whether bets are open, and swaps this panel for the
 * game canvases. BackToMenu returns to the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class TrippleLevelSelector : MonoBehaviour {
	
	/// <summary>
	/// Balance label, found by name in Awake and filled with the user's money.
	/// </summary>
	private GameObject objBalance;
	/// <summary>
	/// Header sprites chosen in Start: index 0 for a draw type containing T, 1 for F and 2 for O.
	/// </summary>
	public Sprite [] arrSprite;
	/// <summary>
	/// Five fixed slots per limit label. InitializeValues fills them from objects whose names end
	/// in 1 to 5.
	/// </summary>
	private GameObject[] objSingleMin = new GameObject[5];
	private GameObject[] objSingleMax = new GameObject[5];
	private GameObject[] objDoubleMin = new GameObject[5];
	private GameObject[] objDoubleMax = new GameObject[5];
	private GameObject[] objTrippleMin = new GameObject[5];
	private GameObject[] objTrippleMax = new GameObject[5];
	/// <summary>
	/// Game canvases that are turned on when SwitchToGame hides this selector.
	/// </summary>
	public GameObject[] m_canvas;
	public Button[] m_plays;
	
	void Awake()
	{
		objBalance = GameObject.Find("RLSBalance");
		InitializeValues();
	}
	
	void InitializeValues()
	{
		for(int i=0; i<objSingleMin.Length; i++)
		{
			objSingleMin[i] = GameObject.Find("SingleMin"+(i+1));
			objSingleMax[i] = GameObject.Find("SingleMax"+(i+1));
			objDoubleMin[i] = GameObject.Find("DoubleMin"+(i+1));
			objDoubleMax[i] = GameObject.Find("DoubleMax"+(i+1));
			objTrippleMin[i] = GameObject.Find("TrippleMin"+(i+1));
			objTrippleMax[i] = GameObject.Find("TrippleMax"+(i+1));
		}
		// Only the first NumberOfLevels slots get text. ld0 holds minimums and ld1 maximums, with
		// index 0, 1 and 2 for single, double and triple.
		for(int i=0; i<Globals.NumberOfLevels; i++)
		{
			objSingleMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[0];
			objSingleMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[0];
			objDoubleMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[1];
			objDoubleMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[1];
			objTrippleMin[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld0[2];
			objTrippleMax[i].GetComponentInChildren<Text>().text = Globals.limit[i].ld1[2];
		}
		objBalance.GetComponent<Text>().text = Globals.ConvertToDisplayMoney(Globals.UserMoney);
	}
	void Start()
	{
		// The checks are not exclusive, so when several letters are present the last match wins: a
		// draw type of "TF" ends on arrSprite[1].
		String s= System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
		if(s.Contains("T"))
		{
			this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite=arrSprite[0];
		}
		if(s.Contains("F"))
		{
			this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite=arrSprite[1];
		}
		if(s.Contains("O"))
		{
			this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite=arrSprite[2];
		}
		// With a single level, the selector is skipped by entering level 1 at once.
		if(Globals.NumberOfLevels == 1)
		{
			PlayLevel1();
		}
	}
	
	/// <summary>
	/// Levels are 1-based. SwitchToGame subtracts one to index Globals.limit, so level 1 reads
	/// limit[0].
	/// </summary>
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
	
	private void SwitchToGame()
	{
		// If the server request fails, the method returns early and the selector stays open, while
		// currentGameLevel keeps the new value.
		bool p = Client.clientObj.Set_Player_Level_Request ();
		if (!p) {
			return;
		}
		// Guests take all six triple limits from the chosen level's strings through GetLimit.
		if (Globals.UserType == Globals.USERTYPE.GUEST) {
			Globals.m_trippleSingleMinLimit = Globals.GetLimit(Globals.limit [Globals.currentGameLevel - 1].ld0 [0]);
			Globals.m_trippleSingleMaxLimit = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [0]);
			Globals.m_trippleDoubleMinLimit = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [1]);
			Globals.m_trippleDoubleMaxLimit = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [1]);
			Globals.m_trippleMinLimit = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld0 [2]);
			Globals.m_trippleMaxLimit = Globals.GetLimit (Globals.limit [Globals.currentGameLevel - 1].ld1 [2]);	
		}
		// Both game scripts receive the same draw-type string through their static drtype fields.
		TripleMainScript.drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
		TrippleJPMainScript.drtype = System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

		// When bets are closed, the closed-table message is stored and shown only for draw types
		// containing T or O.
		bool b = KRDB.objKrdb.Get_Bet_Status ();
		if (b) {
			Globals.boolCanPlaceBets = true;
		} else {
			Globals.boolCanPlaceBets = false;
			if (TripleMainScript.drtype.Contains ("T") || TripleMainScript.drtype.Contains ("O")) {
				Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";

				MessageBox.Show ("Table Closed For Bets!!\nNo More Bets!!");
			}
			if (TrippleJPMainScript.drtype.Contains ("T") || TrippleJPMainScript.drtype.Contains ("O")) {
				Globals.Server_Error = "Table Closed For Bets!!\nNo More Bets!!";	
				MessageBox.Show ("Table Closed For Bets!!\nNo More Bets!!");
			}
		}
		// The panel swap happens only once data is available; otherwise this selector stays
		// visible.
		if(Globals.isDataAvailabel)
		{
			this.gameObject.SetActive(false);
			foreach(GameObject g in m_canvas)
			{
				g.SetActive(true);
			}
		}
	}
	
	public void BackToMenu()
	{
		// Clears the current game before leaving. LoadScene finishes on a later frame, so the
		// ecount reset below still runs.
		Globals.CurrentGameNumber = -1;
		SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
		Globals.ecount = 0;
	}
}
