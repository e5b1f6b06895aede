/*
 * Runs a single-digit betting table in Unity. It keeps static stake arrays for the current round
 * and the last submitted round, sends every stake change through the shared TotalBet in Globals,
 * and submits bets through Client. Start decodes the draw type. A type containing "F" runs the
 * Countdown coroutine, which locks betting at five seconds and submits any pending bet through
 * Play; a type containing "O" leaves the Play button to the player. After a result, ShoWin marks
 * the winning digit and starts StartBlink, which hands off to Move or OffWin; OffWin clears the
 * board and, for timed draws, restarts Countdown. Undo, last-bet, double-up and clear each push an
 * entry onto Globals.tripleUndoStack, which Undone pops and reverses, while TripleTimerHistory and
 * LoadHistory build history rows from Globals.listHistory.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Sprites;
using UnityEngine.EventSystems;
using TMPro;

public class STMainScript : MonoBehaviour
{
	/// <summary>
	/// One-shot guard for the fifteen-second warning in Countdown. It goes false when the warning
	/// starts and back to true when the five-second lock runs, so the warning fires once per draw.
	/// While it is false, Countdown also skips re-enabling the UI.
	/// </summary>
	private bool boolclipUnder15 = true;
	/// <summary>
	/// Guard for the five-second lock block in Countdown. The block clears it when it runs, and the
	/// zero-second branch sets it again, so the lock runs once per draw.
	/// </summary>
	private bool boolclipUnder5 = true;

	public Color[] resultColors;

	public string messageTriple;

	/// <summary>
	/// ClearBets zeroes the three bet totals together with the rest of the board.
	/// </summary>
	public static int totalSingleBet = 0, totalDoubleBet = 0, totalTripleBet = 0, totalSingleBetWin = 0, totalDoubleBetWin = 0, totalTripleBetWin = 0;

	public int m_bets;

	public bool ShowTripleWin {get; private set;}

	/// <summary>
	/// Read-only view of Globals.UserMoney; nothing is stored here.
	/// </summary>
	public static double Balance
	{
		get { return Globals.UserMoney; }
	}

	//Global Chip values
	public static int chipSelected = 0; //triple
	/// <summary>
	/// Countdown rewrites this every frame as minutes * 60 + seconds remaining, e.g. 1:07 left
	/// gives 67.
	/// </summary>
	public static int counter = 1000;

	public GameObject objServerTime, objServerDate;
	public GameObject m_screenBlock;
	public GameObject InfoWindowPrefab, exitMsgPrefab;
	public GameObject eventSystemGameObject;
	public GameObject objHistoryToggle, objPayoutToggle, objRulesToggle, arrow, messageBox, objPrefabElement, objPlay, objCountdownTimer;
	public GameObject m_upObj;
	public GameObject m_downObj;
	public GameObject objElement, tempHistory;
	public GameObject m_objElementRc;
	public GameObject m_objElementMob;
	public GameObject m_objElementRcMob;

	public GameObject[] singleBetButtons;

	public WheelRotationScript wheelRotationScript;

	//UI Elements
	public Text balanceText;
	public Text totalPlayText, totalWinText;
	public Text countDownText;
	//Global Bet Values
	public static int[] singleBet = new int[10];
	/// <summary>
	/// Current-round stakes indexed by number: 10 singles, 100 doubles and 1000 triples. They are
	/// static, so they outlive this component and a scene load unless ClearBets or SingleBetReset
	/// zeroes them.
	/// </summary>
	public static int[] doubleBet = new int[100];
	public static int[] trippleBet = new int[1000];

	/// <summary>
	/// Snapshot of the last submitted round. Play copies singles into lsingleBet, OnClickLastBet
	/// restores from it, and DoubleBet doubles only those slots whose snapshot entry is nonzero.
	/// </summary>
	public static int[] lsingleBet = new int[10];
	public static int[] ldoubleBet = new int[100];
	public static int[] ltrippleBet = new int[1000];

	public Toggle[] m_toglesDesktop;
	public Toggle[] m_toglesMobile;

	public Toggle[] triplePaneToggles;

	//Buttons
	public Button m_doubleUpButton, m_lastBetButton, undoButton, info, history, clearButton, autoButton, homeButton;

	public AudioClip m_clip;

	public AudioClip clipUnder15, clipNoMoreBets, clipUnder5, win;

	/// <summary>
	/// Blink phase shown on the winning markers; ColorCount flips it using the two frame counters
	/// below.
	/// </summary>
	private bool m_blink = false;
	static public UnityEngine.EventSystems.EventSystem eventSystem;
	bool Exit = false;
	bool templastbet = false;

	/// <summary>
	/// m_timerOff and m_timeron count frames for ColorCount's blink. winno is the winning number
	/// ShoWin reads for the current draw type, or -1 when neither type letter matches.
	/// </summary>
	int m_timerOff, m_timeron, winno;
	/// <summary>
	/// These hold play_draw times with the colons removed, used to tell whether neighbouring
	/// history rows belong to the same draw.
	/// </summary>
	int timeNow;
	int timeBefore;
	int timeAfter;
	int countUner15 = 0;
	int countUner5 = 0;

	/// <summary>
	/// Set by Play once a round with stakes is submitted; it gates the last-bet button and
	/// OnClickLastBet.
	/// </summary>
	public static bool isLastBetPresent = false;
	/// <summary>
	/// Sum of the singles saved by Play, checked against the balance before a last bet is restored.
	/// </summary>
	public static int totalLastBet = 0;
	float DrawTime;
	public static bool GUIUpadteFlag = true, removeFlag = false;
	public static string message;
	public static GameObject previousGameObject;
	public static GameObject[] doubleBetButtons, trippleBetButtons;

	/// <summary>
	/// Draw type decoded in Start. "F" means timed draws and "O" means on-demand play; several
	/// methods read its first character, so it must hold at least one character whenever those
	/// paths run.
	/// </summary>
	public static string drtype = string.Empty;
	public static bool boolTripleUIInteractable = true;

	public static bool boolAnimover = false;
	public static bool boolSubmitVal = false;

	public static bool boolShowTripleResultList =true;
	/// <summary>
	/// Static handle to the running instance, set in Start. The static TotalBet setter dereferences
	/// it whenever AutoSpinControler.thisObj exists with spin 0.
	/// </summary>
	public static STMainScript mainScript;
	public Toggle m_removeToggle;

	GameObject infoWindow;

	GameObject objListParent;

	string textspace;
	string textspace2;
	bool m_remove, m_removeActive;
	public Text txtplayerid,txttranid;

	public Button m_autoButton;

	/// <summary>
	/// Start allocates 100 slots; Undone picks a slot by triple index modulo 100, so index 347
	/// refreshes slot 47.
	/// </summary>
	public static STBetButtons[] m_trippleBUtScript;

	/// <summary>
	/// Single Text element ref.
	/// </summary>
	[HideInInspector] public Text singleText, doubleText, trippleText, singlePlayText, doublePlayText, tripplePlayText, singleWinText, doubleWinText, trippleWinText;
	public Text Winnostxt;
	public GameObject timerimg;
	int Flag;
	[HideInInspector]
	public Vector3 winPos = new Vector3 ();

	/// <summary>
	/// ColorCount stores each win object's blink child here; its index wraps at 2, so only the
	/// first two slots are written.
	/// </summary>
	public GameObject[] m_winresetPos = new GameObject[3];
	int winNumber;
	public void SetFlag(int input)
	{
		Flag = input;
	}
	public int GetFlag()
	{
		return Flag;
	}
	public int GetWinningNo()
	{
		return winNumber;
	}
	// Use this for initialization
	void Start()
	{
		// mainScript is assigned before TotalBet is set further down, because the TotalBet setter
		// may dereference it.
		Client.clientObj.trans_id = 0;
		VirtualKeybourdScript.current = EventSystem.current;

		// Chained assignment: all four end up false, including the static isLastBetPresent.
		clearButton.interactable = isLastBetPresent = undoButton.interactable = objPlay.GetComponent<Button>().interactable = false;
		m_trippleBUtScript = new STBetButtons[100];
		txtplayerid.text = Globals.machine + "";
		mainScript = this;
		Globals.grandbet = 0;
		Globals.grandwin = 0;
		Globals.totalBettext = totalPlayText;
		Globals.balanceText = balanceText;
		Globals.UserMoney = Globals.UserMoney;
		// The draw type is taken from the UTF-8 bytes of the current game entry, so
		// Globals.CurrentGameNumber must already index a valid GameList element.
		drtype = Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);
		m_sped = 5f * Time.fixedDeltaTime;

		// Goes through the TotalBet setter, which also brings the clear, undo, remove and play
		// controls into their zero-stake state.
		TotalBet = 0;
		Globals.ecount = 0;

		totalWinText.text = Globals.ConvertToDisplayMoney (0);

		Exit = isLastBetPresent = templastbet = false;


		eventSystem = EventSystem.current;

		m_lastBetButton.interactable = false;

		// Listeners are added in Start only; running Start again on the same buttons would attach
		// them twice.
		m_lastBetButton.onClick.AddListener(() => { OnClickLastBet();});
		undoButton.onClick.AddListener(() => {  Undone();});
		info.onClick.AddListener(() => {InfoWindowShow(info);});


		boolShowTripleResultList = true;

		//Show current results

		if (drtype!= "ST")
		{
			// Any type other than exactly "ST" loads the last draw data and finds ResultList,
			// which ShowSingletargetResult needs as its parent.
			Globals.GetLastDrawForTime ();
			print("Start:" + Globals.timeLastDraw);
			Globals.GetLastDraw ();
			objListParent = GameObject.Find ("ResultList");

			// "F" is tested before "O", so a type containing both letters is treated as timed.
			// Timed draws start Countdown, fill the result list and show the timer; a user type of
			// 0 hides the Play button because Countdown submits on its own.
			if (drtype.Contains ("F")) {
				if (Globals.UserType == 0)
					objPlay.SetActive (false);
				StartCoroutine (Countdown ());
				ShowSingletargetResult (true);
				objCountdownTimer.SetActive (true);
				
			} else if (drtype.Contains ("O")) {
				
				// On-demand draws unlock the board at once. The last-bet button follows
				// isLastBetPresent, which Start has already set to false.
				objPlay.SetActive (true);
				objCountdownTimer.SetActive (false);
				UIInteractable = true;
				timerimg.SetActive(false);
				m_lastBetButton.interactable = isLastBetPresent;
			
			}


		}
		autoButton.gameObject.SetActive(true);
		m_removeToggle.interactable = false;
		// The chip value is set after all setup; ClearAllGlobals puts it back to 0.
		chipSelected = 5;
	}

	/// <summary>
	/// When nothing is staked, only turns the remove toggle off. Otherwise it asks every single-bet
	/// button to run GuiUpdateSingleTimerTriple.
	/// </summary>
	public void RemoveBet()
	{
		if (TotalBet == 0) 
		{
			if (m_removeToggle.isOn) 
			{
				m_removeToggle.isOn = false;
			}
		}
		else
		{
			for (int i = 0; i < singleBetButtons.Length; i++) 
			{
				singleBetButtons [i].GetComponent<STBetButtons> ().GuiUpdateSingleTimerTriple ();
			}
		}
	}

	public bool UIInteractable
	{
		get{ return boolTripleUIInteractable; }
		// Writes the shared static flag. On desktop it also shows the screen-blocking object
		// whenever interaction is off; mobile never changes the blocker.
		set
		{
			boolTripleUIInteractable = value;
			if(!Globals.isMobile)
				m_screenBlock.gameObject.SetActive (!boolTripleUIInteractable);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Server time and date are reformatted every frame and copied into textspace and
		// textspace2 as well.
		objServerTime.GetComponent<Text>().text = textspace = Globals.GetServerTime().ToString("HH:mm:ss tt");
		objServerDate.GetComponent<Text>().text = textspace2 = Globals.GetServerTime().ToString("dd-MM-yyyy");

	}





	void Undone()		   // to undone last bet
	{
		// Blocked while Globals.boolInteractable is false, i.e. from the five-second lock until
		// OffWin runs.
		if (!Globals.boolInteractable)
		
			return;
		
		
		// Pops one entry and subtracts each recorded amount from its slot. SingleBetReset records
		// negative amounts, so undoing a clear restores the stakes, e.g. a cleared stake of 20 is
		// stored as -20 and 0 - (-20) gives 20.
		if (Globals.tripleUndoStack.Count > 0) 
		{
			Globals.TripleUndo tempundo = Globals.tripleUndoStack.Pop ();
			// Once the stack is empty the controls go back to the no-bet layout: undo, remove and
			// double-up off, and the last-bet button shown again.
			if (Globals.tripleUndoStack.Count <= 0) 
			{
				undoButton.interactable = false;
				m_removeToggle.interactable = false;
				m_removeToggle.isOn = false;
				m_doubleUpButton.interactable = false;
				m_doubleUpButton.gameObject.SetActive(false);
				m_lastBetButton.gameObject.SetActive(true);
				m_lastBetButton.interactable = isLastBetAvailable();


			}
			for (int i = 0; i < tempundo.prevButtonIndices.Length; i++) 
			{
				switch (tempundo.prevButtonTag[i]) 
				{
				case "SingleBetButton":
					// betCount is bumped when the slot was empty before and dropped when it is
					// empty after. So 0→20 counts +1, 20→0 counts -1, and 20→10 leaves it
					// unchanged.
					if (singleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount++;
					singleBet [tempundo.prevButtonIndices [i]] = singleBet [tempundo.prevButtonIndices [i]] - tempundo.prevBets [i];
					TotalBet -= tempundo.prevBets [i];
					STBetButtons.m_singleBUtScript [tempundo.prevButtonIndices [i]].GuiUpdateSingleTimerTriple ();
					if (singleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount--;
					break;

				case "DoubleBetButton":
					if (doubleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount++;
					doubleBet [tempundo.prevButtonIndices [i]] = doubleBet [tempundo.prevButtonIndices [i]] - tempundo.prevBets [i];
					TotalBet -= tempundo.prevBets [i];
					DoubleBetButtonsScript.m_doubleButtonScript [tempundo.prevButtonIndices [i]].GUIUpdate ();
					if (doubleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount--;
					break;

				case "TrippleBetButton":
					if (trippleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount++;
					trippleBet [tempundo.prevButtonIndices [i]] = trippleBet [tempundo.prevButtonIndices [i]] - tempundo.prevBets [i];
					TotalBet -= tempundo.prevBets [i];
					// Triple slots share 100 button scripts, picked by index modulo 100.
					m_trippleBUtScript [tempundo.prevButtonIndices [i] % 100].GUIUpdate ();
					if (trippleBet [tempundo.prevButtonIndices [i]] == 0)
						Globals.betCount--;
					break;
				}
			}
		}
	}

	/// <summary>
	/// The three arrays are parallel and of equal length: item i names the slot's tag, its index
	/// and the amount Undone subtracts. They are stored as given, not copied, so callers must not
	/// reuse them afterwards.
	/// </summary>
	public static void AddToTripleUndo(string[] prevButtonTags, int[] currentButton, int[] bet)
	{
		Globals.TripleUndo tempundo = new Globals.TripleUndo();
		tempundo.prevButtonTag = prevButtonTags;
		tempundo.prevButtonIndices = currentButton;
		tempundo.prevBets = bet;
		Globals.tripleUndoStack.Push(tempundo);
	}

	/// <summary>
	/// Adds a row for each result not yet shown. The first child of ResultList is not counted as a
	/// row.
	/// </summary>
	public void ShowSingletargetResult(bool lastres)
	{
		bool drop = false;

		if (Globals.DrawResultList.Count > 0) {
			boolShowTripleResultList = false;
			int[] lastResult = new int[3];

			// Example: 12 results and 9 children (8 rows) give count 4 with drop true, so the loop
			// reads results 8 to 11, the four newest.
			int count = Globals.DrawResultList.Count - (objListParent.transform.childCount - 1);


			if (count == -1)
				count = 1;
			// With only the first child present, every result gets a row, read from the start of
			// the list.
			if (objListParent.transform.childCount == 1) {
				count = Globals.DrawResultList.Count;
			} else
				drop = true;
			for (int i = 0; i < count; i++) {
				GameObject source = GameObject.Instantiate (objPrefabElement);
				source.transform.SetParent(objListParent.transform,false);
				// Each new row is inserted at sibling index 1, so the last one added ends up on
				// top. The row pushed to index 2 gets resSprite.
				source.transform.SetSiblingIndex (1);
				string temp = Encoding.ASCII.GetString (drop ? Globals.DrawResultList [(Globals.DrawResultList.Count - 1) - (count - 1) + i].slno : Globals.DrawResultList [i].slno);
				// Only the first character of the result serial is shown.
				temp = temp.Substring (0, 1);
				source.transform.GetChild (0).GetComponentInChildren<Text> ().text = temp;

				if (objListParent.transform.childCount > 2) {
					objListParent.transform.GetChild (2).GetComponentInChildren<Image> ().sprite = resSprite;
				}
			}

			// When lastres is set, the wheel is positioned on the newest result, parsed as an
			// integer from the ASCII serial.
			if (lastres && STRotateWheelScript.objRatatewheescript != null && Globals.DrawResultList != null) {
				if (Globals.DrawResultList.Count > 1) 
					STRotateWheelScript.objRatatewheescript.SetWheelNumbers (int.Parse (Encoding.ASCII.GetString (Globals.DrawResultList [Globals.DrawResultList.Count - 1].slno)));
					else
					STRotateWheelScript.objRatatewheescript.SetWheelNumbers (int.Parse (Encoding.ASCII.GetString (Globals.DrawResultList [Globals.DrawResultList.Count - 1].slno)));
				
			}
		}
	}

	public Sprite resSprite;
	float m_sped;
	private IEnumerator ColorCount()
	{
		if (winno == -1)
			yield return null;
		// Works on the wheel's winning digit. It first writes that button's stake onto child 3,
		// leaving it blank and hidden when nothing was staked.
		int num1 = STRotateWheelScript.winno;
		int WinIndex = 3;

		print (STBetButtons.m_singleBUtScript [num1].transform.GetChild (WinIndex).gameObject.name + " butn");
		STBetButtons.m_singleBUtScript [num1].transform.GetChild (WinIndex).Find ("BetValue").GetComponent<Text> ().text = singleBet [num1] > 0 ? singleBet [num1].ToString () : string.Empty;
		STBetButtons.m_singleBUtScript [num1].transform.GetChild (WinIndex).GetComponent<Image> ().enabled = singleBet [num1] > 0;

		yield return null;
		// Runs until StartBlink stops it by name after three seconds.
		while(true)
		{

			yield return new WaitForEndOfFrame();
			int index = 0;
			foreach (Globals.WinObjs obj in Globals.m_winObj) 
			{
				// Every win object's child 1 follows the current blink phase.
				obj.WinObj.transform.GetChild(1).GetComponent<Image>().gameObject.SetActive(m_blink);
				m_winresetPos[index] = obj.WinObj.transform.GetChild(1).gameObject;
				index++;
				if(index==2)
					index=0;
			}

			STBetButtons.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
			STBetButtons.m_singleBUtScript[num1].m_win.GetChild(1).gameObject.SetActive(m_blink);
		
			// The phase flips after more than ten frames in one state. From m_blink true,
			// m_timerOff climbs to 11, then the next frame resets it and turns the blink off, and
			// the same happens on the other side.
			if (m_timeron > 10) {
				m_timeron = 0;
				m_blink = true;
			} else if (m_timerOff > 10) {
				m_timerOff = 0;
				m_blink = false;
			} 

			if (m_blink) {
				m_timerOff +=1;
			} else {
				m_timeron +=1;

			}
		}
	}



	public void InfoWindowShow(Button btName)
	{
		// The info window opens only while betting is interactable.
		if (UIInteractable)
			InfoWindowPrefab.SetActive(true);
	}

	IEnumerator Move()
	{
		// A nonzero Globals.ecount skips the animation and goes straight to OffWin.
		if (Globals.ecount != 0) {
			StartCoroutine ("OffWin");
		} else {
			if (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
				yield return new WaitForSeconds (0.0f);
			while (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0) {
				yield return new WaitForEndOfFrame ();
				int count = 0, Wincount = 0, i = 0;
				if (Globals.m_winObj.Count > 0) 
				{
					for (i = 0; i < Globals.m_winObj.Count; i++) 
					{
						// The lerp fraction is speed * deltaTime / distance, so each object moves
						// about speed * deltaTime units per frame; lerp clamps the fraction to 1,
						// so it lands exactly on m_downObj once the remaining distance is shorter
						// than one step.
						float distance = Vector2.Distance (Globals.m_winObj [i].WinObj.transform.position, m_downObj.transform.position);
						float fracJourney = Globals.m_winObj [i].m_sped * Time.deltaTime / distance;
						Globals.m_winObj [i].WinObj.transform.position = Vector2.Lerp (Globals.m_winObj [i].WinObj.transform.position, m_downObj.transform.position, fracJourney);

						if (Vector2.Distance (Globals.m_winObj [i].WinObj.transform.position, m_downObj.transform.position) <= 0) 
						{
							count++;
						}
						// When every win object is counted as arrived, the list is emptied and
						// OffWin finishes the round.
						if (count == Globals.m_winObj.Count) 
						{
							Globals.m_winObj.Clear ();

							foreach (Globals.WinObjs ob in Globals.m_winObj)
								ob.WinObj.transform.GetChild (3).GetComponent<Image> ().gameObject.SetActive (true);

							StartCoroutine ("OffWin");
							break;
						}
					}
				}
			}
		}
	}



	// To Separate 3 digitnumber into 3 single digit ex(123->1, 2, 3)
	private void SeparateNumbers(out int num1, out int num2, out int num3, int input)
	{
		// Integer division then modulo keeps one digit each. Inputs above 999 keep only their last
		// three digits, e.g. 4567 gives 5, 6 and 7.
		num1 = (input / 100) % 10;
		num2 = (input / 10) % 10;
		num3 = input % 10;
	}



	public static float TotalBet
	{
		// The value lives in Globals.TotalBet. Controls are synced only when an AutoSpinControler
		// exists with spin 0, i.e. manual play.
		set
		{
			Globals.TotalBet = value;
			if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) 
			{
				// At zero or below, clear and remove turn off, undo follows whether the stack has
				// entries, and on-demand draws disable Play.
				if (Globals.TotalBet <=0) 
				{
				
					mainScript.clearButton.interactable = false;
					mainScript.undoButton.interactable = Globals.tripleUndoStack.Count > 0 ? true : false;
					mainScript.m_removeToggle.interactable = false;
					mainScript.m_removeToggle.isOn = false;
					if (drtype [0] == 'O')
						mainScript.objPlay.GetComponent<Button> ().interactable = false;
				
				} 
				else 
				{
					// With a stake, clear, undo and remove turn on, and Play turns on unless the
					// auto-spin flag is set.
					mainScript.clearButton.interactable = true;
					mainScript.undoButton.interactable = true;
					mainScript.m_removeToggle.interactable = true;
					if(!AutoSpinControler.thisObj.flag)
						mainScript.objPlay.GetComponent<Button>().interactable =true;
				}
			}
		}
		get
		{
			return Globals.TotalBet;
		}
	}

	//Triple
	public void Play()
	{
		print ("Play()");
		// Every nonzero single bet is checked against the lower and upper single limits; a bet
		// outside them shows a message and stops Play, leaving the board and the UI as they are.
		for (int index = 0; index < singleBet.Length; index++) {
			if (singleBet [index] != 0) {
				if (singleBet [index] < Globals.SingleLowerLimitValue) {
					MessageBox.Show ("Minimum BetLimit " + Globals.SingleLowerLimitValue);
					return;

				} else if (singleBet [index] > Globals.SingleUpperLimitValue) {
					MessageBox.Show ("Maximum BetLimit " + Globals.SingleUpperLimitValue);
					return;
				}
			}
		}
		// From here on the round is committed: the board locks, and any open input field is hidden
		// and forgotten so it cannot edit stakes during submission.
		templastbet=UIInteractable = false;
		clearButton.interactable = undoButton.interactable = false;
		m_removeToggle.interactable = false;
		m_removeToggle.isOn = false;
		if (Globals.currentInputField != null) 
		{
			Globals.currentInputField.gameObject.SetActive (false);
			Globals.currentInputField = null;
		}
		// Only a round with stakes is submitted; templastbet records that a submission happened in
		// this draw, which ShoWin and Countdown read.
		if (TotalBet > 0) 
		{
			templastbet=true;
			Client.clientObj.Submit_Data (this.gameObject);
		}
		// to isable all button before play
		m_lastBetButton.interactable =objPlay.GetComponent<Button>().interactable = false;
		history.interactable = info.interactable = false;
		m_lastBetButton.gameObject.SetActive(true);
		m_doubleUpButton.gameObject.SetActive(false);
		autoButton.interactable = false;
		if (m_removeToggle.isOn)
			m_removeToggle.isOn = false;
		// Saves the submitted singles as the last bet. Stakes of 10 on 3 and 20 on 7 give
		// totalLastBet 30; the double and triple snapshots are not touched here.
		if (templastbet) 
		{
			totalLastBet = 0;
			isLastBetPresent = templastbet;
			for (int i = 0; i < singleBet.Length; i++) {
				lsingleBet [i] = singleBet [i];
				totalLastBet += singleBet [i];
			}
		}
	}

	public IEnumerator OffWin()	   // coroutien for off win numbers  after win
	{

		// Blink state is reset first, and interaction is re-enabled before ClearBets, which
		// returns early while Globals.boolInteractable is false.
		m_blink = false;
		m_timerOff = m_timeron = 0;
		Globals.boolInteractable = true;
		Globals.RestartBroadcastReseiver (false);
		// Leaves the win markers visible for one second before hiding them.
		yield return new WaitForSeconds (1.0f);
		for (int i = 0; i < STBetButtons.m_singleBUtScript.Length; i++) 
		{
			if (STBetButtons.m_singleBUtScript [i].m_win != null)
				STBetButtons.m_singleBUtScript [i].m_win.gameObject.SetActive (false);
		}
		ClearBets ();

		STRotateWheelScript.objRatatewheescript.ResetAnim ();
		// Timed draws restart Countdown by name for the next draw.
		if (drtype [0] == 'F')
			StartCoroutine ("Countdown");
		yield return null;
	}

	public void OnClickLastBet()
	{   //triple
		// Checks in order: interaction allowed, enough balance for the saved total, and a saved
		// bet present.
		if (!Globals.boolInteractable)
			return;
		if(totalLastBet > Globals.UserMoney)
		{
			MessageBox.Show ("Low Balance");
			return;
		}
		List<int> prevButtonIndexList = new List<int>();
		List<int> prevBetList = new List<int>();	// to add total bet with last bet
		List<string> prevButtonTagList = new List<string>();
		bool dropDownUpDater = false;

		if (!isLastBetPresent)
		{
			Globals.Server_Error = "No last bet is available.";
			MessageBox.Show (Globals.Server_Error);
			return;
		}
		else
			ClearBets ();
		// Button swapping happens only in manual play (spin 0).
		if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) 
		{
			undoButton.interactable = true;
			m_removeToggle.interactable = true;
			m_doubleUpButton.gameObject.SetActive (true);
			m_lastBetButton.gameObject.SetActive (false);
		}
		// Each saved single is written back and added through TotalBet, so the setter also updates
		// the controls; a saved stake of 15 raises TotalBet by 15.
		for (int i = 0; i < lsingleBet.Length; i++)
		{
			if (lsingleBet[i] != 0)
			{
				singleBet[i] =lsingleBet[i];
				TotalBet += lsingleBet[i];
				Globals.betCount++;
				singleBetButtons[i].GetComponent<STBetButtons>().GuiUpdateSingleTimerTriple();
				prevButtonIndexList.Add(i);
				prevBetList.Add(lsingleBet[i]);
				prevButtonTagList.Add("SingleBetButton");
				dropDownUpDater = true;
			}
		}
		// One undo entry covers the whole restore, and only in manual play when at least one stake
		// came back.
		if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) 
		{
			if (dropDownUpDater) 
			{
				dropDownUpDater = false;
				m_doubleUpButton.gameObject.SetActive(true);
				m_doubleUpButton.interactable = true;
				m_lastBetButton.interactable =false;
				m_lastBetButton.gameObject.SetActive(false);
				AddToTripleUndo(prevButtonTagList.ToArray(), prevButtonIndexList.ToArray(), prevBetList.ToArray());
			}
		}

	}

	public bool isLastBetAvailable() //triple
	{
		return isLastBetPresent;
	}

	public void ClearBets() //triple
	{
		// Ignored during the locked phase of a draw.
		if (!Globals.boolInteractable)
			return;
		// SingleBetReset removes the stakes and pushes an undo entry; in manual play the stack is
		// then emptied below, so a clear cannot be undone there.
		SingleBetReset ();

		int clear = 0;
		totalSingleBet = totalDoubleBet = totalTripleBet = 0;
		Globals.betCount = 0;
		TotalBet = 0;
		Globals.TotalWin = 0;
		totalWinText.text = Globals.ConvertToDisplayMoney (0);

		Globals.m_winObj.Clear ();
		// Manual play returns every control to its pre-bet state, including re-enabling the
		// single-bet buttons that Countdown disabled.
		if (AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0) 
		{
			m_doubleUpButton.gameObject.SetActive (false);
			m_lastBetButton.gameObject.SetActive (true);
			m_lastBetButton.interactable = isLastBetPresent;
			if (!AutoSpinControler.thisObj.flag) {

				history.interactable = info.interactable = true;
			}
			homeButton.interactable = true;
			m_autoButton.interactable = true;
			undoButton.interactable = false;
			for (int i = 0; i < singleBetButtons.Length; i++)
				singleBetButtons [i].GetComponent<Button> ().interactable = true;

			Globals.tripleUndoStack.Clear ();
			UIInteractable = true;


			m_removeToggle.interactable = false;
			m_removeToggle.isOn = false;


		}

		// Dereferences AutoSpinControler.thisObj without a check, so one must exist whenever
		// ClearBets runs.
		AutoSpinControler.thisObj.loop = false;

	}

	public void SingleBetReset(Button button = null)
	{
		// A non-null button marks a call from the UI, which is ignored while auto spin is running.
		if (!Globals.boolInteractable || (button != null && AutoSpinControler.thisObj.spin != 0))
			return;
		List<int> prevButtonIndexList = new List<int>();
		List<int> prevBetList = new List<int>();	// to add total bet with last bet

		// Each positive stake is recorded with its negated amount, so Undone can add it back.
		// Stakes of 10 on 2 and 5 on 8 record indices [2, 8] and amounts [-10, -5], and TotalBet
		// falls by 15.
		for (int btnNo = 0; btnNo < singleBetButtons.Length; btnNo++) {
			if (singleBet [btnNo] > 0) {
				prevButtonIndexList.Add (btnNo);
				prevBetList.Add (-singleBet [btnNo]);
				TotalBet -= singleBet [btnNo];
				singleBet [btnNo] = 0;
				Globals.betCount--;
				singleBetButtons [btnNo].GetComponent<STBetButtons> ().GuiUpdateSingleTimerTriple ();
			}
		}


		// With nothing left and double-up showing, the last-bet button takes its place again.
		if (TotalBet == 0 && m_doubleUpButton.IsActive()) {
			m_doubleUpButton.interactable = false;
			m_doubleUpButton.gameObject.SetActive(false);
			m_lastBetButton.gameObject.SetActive(true);
			m_lastBetButton.interactable = true;
		}
		IEnumerable<string> tempItems = Enumerable.Repeat("SingleBetButton", prevButtonIndexList.Count);
		// An entry is pushed even when no stake existed; it then holds empty arrays.
		AddToTripleUndo(tempItems.ToArray(), prevButtonIndexList.ToArray(), prevBetList.ToArray());


		print(STRotateWheelScript.winno + "SetPos");
		// The winning button's marker is returned to winPos and hidden so the next round starts
		// without a win mark.
		STBetButtons.m_singleBUtScript [STRotateWheelScript.winno].m_win.transform.localPosition = winPos;
		STBetButtons.m_singleBUtScript [STRotateWheelScript.winno].m_win.gameObject.SetActive(false);
		STBetButtons.m_singleBUtScript[winno%10].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);


	}


	public void DoubleBet()
	{
		if (!Globals.boolInteractable)
			return;
		
		if (drtype [0] == 'F' && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes < 0) {

			MessageBox.Show ("No More Bets Please");
			return;
		}

		List<int> prevButtonIndexList = new List<int>();

		List<int> prevBetList = new List<int>();	// to add total bet with last bet

		List<string> prevButtonTagList = new List<string>();


		bool dropDownUpDater = false;
	
		// Doubling needs an interactable board, a balance of at least twice the current total (a
		// total of 40 needs 80), and the largest stake on any array, doubled, within the single
		// upper limit.
		if (UIInteractable)
		{
			int[] maxBetArray = new int[3];
			int max = 0;

			maxBetArray [0] = singleBet.Max ();
			maxBetArray [1] = doubleBet.Max ();
			maxBetArray [2] = trippleBet.Max ();
			max = maxBetArray.Max ();

			if (Globals.UserMoney >= TotalBet * 2) 
			{
			if (max * 2 <= Globals.SingleUpperLimitValue) // for single bet to add
			{
				for (int i = 0; i < singleBet.Length; i++) 
				{
					// Only stakes that were also in the last submitted round are doubled. A stake
					// of 25 becomes 50, TotalBet rises by 25, and 25 is recorded so undo halves it
					// again.
					if (singleBet [i] != 0 && lsingleBet [i] != 0) 
					{
						TotalBet += singleBet [i];
						prevButtonIndexList.Add (i);
						prevBetList.Add (singleBet [i]);
						prevButtonTagList.Add ("SingleBetButton");
						dropDownUpDater = true;
						singleBet [i] = singleBet [i] + singleBet [i];
						singleBetButtons [i].GetComponent<STBetButtons> ().GuiUpdateSingleTimerTriple ();
					}
				}

				for (int i = 0; i < doubleBet.Length; i++)  // for double bet to add
				{
					if (doubleBet [i] != 0 && ldoubleBet [i] != 0)
					{
						TotalBet += doubleBet [i];
						prevButtonIndexList.Add (i);
						prevBetList.Add (doubleBet [i]);
						prevButtonTagList.Add ("DoubleBetButton");
						dropDownUpDater = true;
						doubleBet [i] = doubleBet [i] + doubleBet [i];
						doubleBetButtons [i].GetComponent<DoubleBetButtonsScript> ().GUIUpdate ();
					}
				}

				for (int i = 0; i < trippleBet.Length; i++)  // for tripple bet to add
				{
					if (trippleBet [i] != 0 && ltrippleBet [i] != 0) 
					{
						TotalBet += trippleBet [i];
						prevButtonIndexList.Add (i);
						prevBetList.Add (trippleBet [i]);
						prevButtonTagList.Add ("TrippleBetButton");
						dropDownUpDater = true;
						trippleBet [i] = trippleBet [i] + trippleBet [i];
					}
				}
				// The whole double-up goes into one undo entry, and only when something was
				// doubled.
				if (dropDownUpDater) {
					dropDownUpDater = false;
					AddToTripleUndo (prevButtonTagList.ToArray (), prevButtonIndexList.ToArray (), prevBetList.ToArray ());

				}

			}
			else
			{
				Globals.Server_Error = "Upper Limit Reached ";
				MessageBox.Show (Globals.Server_Error);
			}
			} 
			else 
			{
				Globals.Server_Error = ("Low Balance");
				MessageBox.Show (Globals.Server_Error = ("Low Balance"));
			}
		}

	}
		
	public void InfoWindowClose()   //triple
	{
		InfoWindowPrefab.SetActive(false);
	}

	/// <summary>
	/// Returns tagged objects sorted by their names read as integers, so "2" sorts before "10".
	/// Every name must parse as an integer, or int.Parse throws.
	/// </summary>
	GameObject[] FindGameObjectsWithTagAdv(string tag)  		//triple
	{
		GameObject[] ObjArray = GameObject.FindGameObjectsWithTag(tag);
		Array.Sort(ObjArray, CompareGameObjectsNames);
		return ObjArray;
	}
	private int CompareGameObjectsNames(GameObject x, GameObject y)
	{
		return int.Parse(x.name).CompareTo(int.Parse(y.name));
	}

	public static int GetWinningNumber()
	{
		// "F" is checked before "O"; -1 means the draw type matched neither.
		if (drtype.Contains ("F"))
			return Globals.valSTTimer;
		if (drtype.Contains ("O"))
			return Globals.valSTSpin;
		Debug.Log ("Triple Result is -1");
		return -1;
	}

	public static void SetWinningNumber(int winno)
	{
		// Mirrors GetWinningNumber: the value goes to the slot for the current draw type, and
		// nothing is stored for other types.
		if (drtype.Contains ("F"))
			Globals.valSTTimer = winno;
		else if (drtype.Contains ("O"))
			Globals.valSTSpin = winno;
	}

	public void ShoWin()
	{
		// The win total is shown even when there is no winning number.
		totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);

		if (GetWinningNumber () >= 0)
		{
			winno = -1;
			if (drtype.Contains ("F")) 
			{
				winno = Globals.valSTTimer;
			} else if (drtype.Contains ("O")) 
			{
				winno = Globals.valSTSpin;
			}


			int houseNumber = winno % 1000;
			int twoDigitNumber = winno % 100;
			// The winning single is the last digit, e.g. 347 gives 7.
			int unitSDigit = winno % 10;

			// Child index of the stake overlay: 3 on desktop, 2 on mobile.
			int WinIndex = !Globals.isMobile ? 3 : 2;
			if (singleBet [unitSDigit] > 0)
			{
				STBetButtons.m_singleBUtScript [unitSDigit].ButtonImageTransform.gameObject.SetActive(false);
				// The win marker appears only if this draw's bets were submitted.
				if (templastbet) {
					STBetButtons.m_singleBUtScript [unitSDigit].m_win.gameObject.SetActive (true);
					STBetButtons.m_singleBUtScript [unitSDigit].m_win.GetChild (3).gameObject.SetActive (true);
				}
				STBetButtons.m_singleBUtScript [unitSDigit].transform.GetChild (WinIndex).Find ("BetValue").GetComponent<Text> ().text = singleBet [unitSDigit].ToString ();
				// Only desktop starts the blink sequence, so only desktop goes on to Move or
				// OffWin from here.
				if (!Globals.isMobile)
				{
					m_blink = true;
					StartCoroutine ("StartBlink");
				}

			}

			Toggle[] tempToggles = !Globals.isMobile ? m_toglesDesktop : m_toglesMobile;

		}
	}


	public IEnumerator StartBlink()
	{
		// Started by name so it can be stopped by name after three seconds.
		StartCoroutine ("ColorCount");
		yield return new WaitForSeconds (3);
		StopCoroutine ("ColorCount");
		// With no win objects left, the round closes directly; otherwise Move animates them first.
		if (Globals.m_winObj.Count == 0) {
			StartCoroutine ("OffWin");
			yield return null;
		} else {
			StartCoroutine ("Move");
		}
	}




	public void TripleTimerHistory(GameObject objHistory)  // to show history details
	{
		double resremarktotalbet = 0;
		double resremarktotalwin = 0;

		tempHistory = objHistory;

		String timeString;

		GameObject newResultElement = null;

		// isrolling chooses between the plain and rolling-commission row layouts, and isMobile
		// chooses the desktop or mobile variant.
		if (Globals.isrolling == 0) {
			
			if (!Globals.isMobile) {
				tempHistory.transform.Find ("HistoryElement").gameObject.SetActive (true);
				tempHistory.transform.Find ("HistoryElementRC").gameObject.SetActive (false);
			} 
			else 
			{
				tempHistory.transform.Find ("HistoryElementMob").gameObject.SetActive (true);
				tempHistory.transform.Find ("HistoryElementRCMob").gameObject.SetActive (false);
			}
		}
		else 
		{
			if (!Globals.isMobile) {
				tempHistory.transform.Find ("HistoryElementRC").gameObject.SetActive (true);
				tempHistory.transform.Find ("HistoryElement").gameObject.SetActive (false);
			} else {
				tempHistory.transform.Find ("HistoryElementRCMob").gameObject.SetActive (true);
				tempHistory.transform.Find ("HistoryElementMob").gameObject.SetActive (false);
			}
		}
			
		// Rows are built from newest to oldest.
		for (var i = Globals.listHistory.Count - 1; i >= 0; i--)
		{
			timeString = string.Empty;
			if (Globals.isrolling == 0)
			{
				if (!Globals.isMobile)
					newResultElement = GameObject.Instantiate (objElement) as GameObject;
				else
					newResultElement = GameObject.Instantiate (m_objElementMob) as GameObject;
			}
			else
			{
				if (!Globals.isMobile)
					newResultElement = GameObject.Instantiate (m_objElementRc) as GameObject;
				else
					newResultElement = GameObject.Instantiate (m_objElementRcMob) as GameObject;
			}

			newResultElement.transform.SetParent (tempHistory.transform, false);
			// Rows sharing a play_draw time form one draw. The opening balance shows only on the
			// row whose previous entry has a different time, and the closing balance only on the
			// row whose next entry differs. Times are compared as integers after removing colons,
			// so "10:15" becomes 1015.
			if (i == 0) 
			{
				newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].open_bal;
			} 
			else if (i <= Globals.listHistory.Count - 1) 
			{
				timeString = Globals.listHistory [i].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				timeNow = Convert.ToInt32 (timeString);
				timeString = Globals.listHistory [i - 1].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				timeBefore = Convert.ToInt32 (timeString);

				if (timeNow == timeBefore) 
				{
					newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = string.Empty;

				} 
				else 
				{
					newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].open_bal;
				}
			} 
			else 
			{
				newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = string.Empty;
			}
			// The last entry always shows its closing balance, so index i + 1 is read only for
			// earlier rows.
			if (i == Globals.listHistory.Count - 1) {
				newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].close_bal;
			} else if (i >= 0) {
				timeString = Globals.listHistory [i].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				timeNow = Convert.ToInt32 (timeString);
				timeString = Globals.listHistory [i + 1].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				timeAfter = Convert.ToInt32 (timeString);

				if (timeNow == timeAfter) {
					newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = string.Empty;

				} else {
					newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].close_bal;
				}
			} else {
				newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = string.Empty;
			}

			newResultElement.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
			newResultElement.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
			newResultElement.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
			newResultElement.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_bet;
			resremarktotalbet +=Convert.ToInt32(Globals.listHistory [i].total_bet);

			newResultElement.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory [i].total_win; 
			newResultElement.transform.Find ("balanceChange").GetComponentInChildren<Text> ().text = Globals.listHistory [i].bal_cr_dr;
			if (newResultElement.transform.Find ("RollingCommision") != null) {
				newResultElement.transform.Find ("RollingCommision").GetComponentInChildren<Text> ().text = Globals.listHistory [i].rolling_com;

			}
			// Only trantype 128 rows add to the win sum; a win that does not parse as an integer
			// leaves the sum unchanged.
			if (Globals.listHistory [i].trantype == 128) 
			{
				try
				{
					resremarktotalwin += Convert.ToInt32 (Globals.listHistory [i].total_win);
				}   
				catch (Exception ex)
				{
					resremarktotalwin = resremarktotalwin;
				}
			}
			newResultElement.transform.Find ("TotalBet").GetComponent<STHistoryDetailScript> ().TransactionID = 
						Convert.ToInt32(Globals.listHistory [i].trans_id);
			newResultElement.transform.Find ("TotalWin").GetComponent<STHistoryDetailScript> ().TransactionID = 
						Convert.ToInt32 (Globals.listHistory [i].trans_id);
			// An unparsable or negative result leaves the cell blank. Otherwise the last three
			// digits are zero-padded: 7 gives "007", 45 gives "045" and 1234 gives "234".
			int res = -1;
			try {
				res = Convert.ToInt32(Globals.listHistory[i].result);
			} catch {
				res = -1;
			}
			if (res >= 0) 
			{
				res %= 1000;
				string sNo = string.Empty;
				if(res < 10)
					sNo =  "00" + res;
				else if(res < 100)
					sNo =  "0" + res;
				else 
					sNo =  res.ToString();
				newResultElement.transform.Find ("Result").GetComponentInChildren<Text> ().text = sNo;
			}
			else 
			{
				newResultElement.transform.Find ("Result").GetComponentInChildren<Text> ().text = string.Empty;
			}
		}
		// Grand totals are written if the objects exist; any exception here is swallowed.
		try{
			GameObject.Find ("TotalTotalBet").GetComponentInChildren<Text>().text=Globals.grandbet.ToString();
			GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text=Globals.grandwin.ToString();
		}
		catch (Exception ex)
		{
		}

	}




	/// <summary>
	/// Builds rows for indices from startHistoryindex up to, but not including, endHistoryindex,
	/// cloning template rows found under Back/Panel/PanelHistoryList. endHistoryindex must not
	/// exceed the history count.
	/// </summary>
	public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)    //triple
	{
		int currentLogTime = 0;
		int beforeLogTime = 0;
		int afterLogTime = 0;

		double resremarktotalbet = 0;
		double resremarktotalwin = 0;

		if (!Globals.boolInteractable)
			return;

		resremarktotalwin = 0;
		resremarktotalbet = 0;
		for (var i = startHistoryindex; i < endHistoryindex; i++) {
			string timeString = string.Empty;
			GameObject newResultElement = null;
			if (Globals.isrolling == 0) {
				newResultElement = GameObject.Instantiate (tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElement").gameObject) as GameObject;
			} else {
				newResultElement = GameObject.Instantiate (tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform.Find("HistoryElementRC").gameObject) as GameObject;
			}
			newResultElement.transform.SetParent (tempHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform, false);
			// Each row goes to sibling index 0, so higher indices end up above lower ones.
			newResultElement.transform.SetSiblingIndex (0);
			newResultElement.SetActive (true);

			if (i == 0) {
				newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].open_bal;
			} else if (i <= Globals.listHistory.Count - 1) {
				timeString = Globals.listHistory [i].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				currentLogTime = Convert.ToInt32 (timeString);
				timeString = Globals.listHistory [i - 1].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				beforeLogTime = Convert.ToInt32 (timeString);

				if (currentLogTime == beforeLogTime) {
					newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = string.Empty;

				} else {
					newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].open_bal;
				}
			} else {
				newResultElement.transform.Find ("OpeningBalance").GetComponentInChildren<Text> ().text = string.Empty;
			}
			if (i == Globals.listHistory.Count - 1) {
				newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].close_bal;
			} else if (i >= 0) {
				timeString = Globals.listHistory [i].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				currentLogTime = Convert.ToInt32 (timeString);
				timeString = Globals.listHistory [i + 1].play_draw;
				timeString = timeString.Replace (":", string.Empty);
				afterLogTime = Convert.ToInt32 (timeString);

				if (currentLogTime == afterLogTime) {
					newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = string.Empty;

				} else {
					newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = Globals.listHistory [i].close_bal;
				}

			} else {
				newResultElement.transform.Find ("ClosingBalance").GetComponentInChildren<Text> ().text = string.Empty;
			}

			newResultElement.transform.Find ("PlayDraw").GetComponentInChildren<Text> ().text = Globals.listHistory [i].play_draw;
			newResultElement.transform.Find ("TransactionID").GetComponentInChildren<Text> ().text = Globals.listHistory [i].trans_id;
			newResultElement.transform.Find ("Date").GetComponentInChildren<Text> ().text = Globals.listHistory [i].date;
			// Total bet is shown in money terms: a stored "4" with SingleMrp 10 shows 40.
			double temp2 = System.Single.Parse(Globals.listHistory[i].total_bet) * Globals.SingleMrp;

			resremarktotalbet += temp2;

			newResultElement.transform.Find ("TotalBet").GetComponentInChildren<Text> ().text = temp2.ToString();
			newResultElement.transform.Find ("TotalWin").GetComponentInChildren<Text> ().text = Globals.listHistory [i].total_win; 
			newResultElement.transform.Find ("BalanceChange").GetComponentInChildren<Text> ().text = Globals.listHistory [i].bal_cr_dr;
			if (newResultElement.transform.Find ("Rolling") != null) {
				newResultElement.transform.Find ("Rolling").GetComponentInChildren<Text> ().text = Globals.listHistory [i].rolling_com;

			}
			// int.Parse throws on a non-numeric result, so every row in range needs a numeric
			// result. The result is displayed only for trantype 128.
			int res = int.Parse(Globals.listHistory[i].result);  
			if (Globals.listHistory [i].trantype == 128) {
				newResultElement.transform.Find ("Result").Find("Result Panel").Find("Text").GetComponent<Text>().text = res.ToString();
				try{
					resremarktotalwin += Convert.ToInt32 (Globals.listHistory [i].total_win);
				}
				catch (Exception ex){
					resremarktotalwin = resremarktotalwin;
				}
			}

			newResultElement.transform.Find ("TotalBet").GetComponent<STHistoryDetailScript> ().TransactionID = 
				Convert.ToInt32 (Globals.listHistory [i].trans_id);
			newResultElement.transform.Find ("TotalWin").GetComponent<STHistoryDetailScript> ().TransactionID = 
				Convert.ToInt32 (Globals.listHistory [i].trans_id);


		}
		tempHistory.SetActive (true);
		// The grand bet is scaled by SingleMrp like the rows, while the grand win is shown as
		// stored.
		GameObject.Find ("TotalTotalBet").GetComponentInChildren<Text> ().text =  (Globals.grandbet*Globals.SingleMrp).ToString();
		GameObject.Find ("TotalTotalWin").GetComponentInChildren<Text> ().text = Globals.grandwin.ToString();
	}

	//==============================

	public void ExitToMenu()    //triple
	{
		//end game
		Exit = true;
		// Statics outlive the scene, so they are reset before the scene named by
		// m_gameName[m_gameIndex] loads.
		ClearAllGlobals();

		String scenetoload = string.Empty;
		SceneManager.LoadScene (Globals.m_gameName[Globals.m_gameIndex]);

		Globals.RestartBroadcastReseiver(false);

	}

	public void ClearAllGlobals()				//triple
	{
		chipSelected = 0;
		// ClearBets is skipped while Globals.boolInteractable is false; TotalBet and betCount are
		// still zeroed directly below.
		ClearBets();
		WheelRotationScript.winners = new int[3];
		TotalBet = 0;
		Globals.DrawTimeArray = null;
		Globals.DrawResultList.Clear();
		Globals.listHistory.Clear();
		Globals.valSTSpin = 0;
		Globals.valSTTimer = 0;
		TotalBet = Globals.TotalWin = 0;
		// -1 leaves no current game selected.
		Globals.CurrentGameNumber = -1;

		Globals.betCount = 0;
		boolShowTripleResultList = false;
		UIInteractable = true;
	}




	public IEnumerator Countdown()			//countdown for triple
	{
		// templastbet is reset each draw, so the new draw starts unsubmitted.
		templastbet = false;
		while (true) {



			countDownText.text = Globals.GetRemainingTime ();

			// Recomputed every frame for other code reading the static counter.
			counter = (Globals.timeRemaining.Minutes * 60) + (Globals.timeRemaining.Seconds);



			// The board reopens only with more than five seconds left, outside the 15-to-5-second
			// warning window (boolclipUnder15 is false there), and only if this draw has not been
			// submitted.
			if (Globals.timeRemaining.Minutes >= 0 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15 && !templastbet) {
				UIInteractable = true;
				history.interactable = true;

			}
			// Starts the warning once, somewhere from 15 down to 6 seconds.
			if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15) {
				boolclipUnder15 = false;
				StartCoroutine ("PlayClipUnder15");
			}
			// At five seconds or less betting locks, open windows close, and any pending bet not
			// yet submitted is submitted through Play; boolclipUnder5 stops this from running
			// again in the same draw.
			if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5) {
				Globals.boolInteractable=false;



				UIInteractable = false;
				for (int i = 0; i < singleBetButtons.Length; i++)
					singleBetButtons [i].GetComponent<Button> ().interactable = false;
				history.interactable = homeButton.interactable = undoButton.interactable = info.interactable =  m_lastBetButton.interactable = m_autoButton.interactable = false;


				if (InfoWindowPrefab.activeSelf)
					InfoWindowPrefab.SetActive (false);

				GameObject historyWindow = GameObject.Find ("HistoryWindow");
				if(historyWindow)
				{
					if (historyWindow.activeSelf) {
						History.m_history.CloseButtonClick();
						historyWindow.SetActive (false);
					}
				}
				if (GameObject.Find ("HistoryDetail(Clone)") != null) {
					Destroy(GameObject.Find("HistoryDetail(Clone)"));
				}
				PlayNoMoreBets ();
				// Submits only a pending stake that was not already submitted in this draw.
				if (Globals.TotalBet > 0 && !templastbet) {

					Play ();
				}
				// Rearms the warning for the next draw and blocks this lock block from running
				// again.
				boolclipUnder15 = true;
				boolclipUnder5 = false;
				StartCoroutine ("PlayClipUnder5");

			}


			// At zero the lock guard is rearmed and the coroutine ends; OffWin starts it again for
			// timed draws.
			if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0) {
				boolclipUnder5 = true;
				StopCoroutine ("Countdown");


				yield break;
			}



			// Within the last minute, 5 seconds or less shows red and 15 or less shows yellow,
			// e.g. 0:12 is yellow; everything else is green.
			countDownText.color = Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0 ? Color.red : Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0 ? Color.yellow : Color.green;


			yield return new WaitForEndOfFrame ();
		}

	}




	IEnumerator PlayClipUnder15()
    {
		// The counter is reset afterwards so the next draw plays the full ten ticks.
		while (countUner15 < 10)		// clip will be played 10 times while 15 sec is left. 
		{
			GetComponent<AudioSource>().PlayOneShot(clipUnder15);
				countUner15++;
		yield return new WaitForSeconds(1.0f);
		}
		countUner15 = 0;
	}

	IEnumerator PlayClipUnder5()
	{
		// "No more bets" plays once, then five one-second ticks; the counter is reset for the next
		// draw.
		GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
		while (countUner5 < 5)			// clip will be played 5 times  while 5 sec is left.
		{
			GetComponent<AudioSource>().PlayOneShot(clipUnder5);
			countUner5++;
		yield return new WaitForSeconds(1.0f);
		}
		countUner5 = 0;
	}

	public void PlayNoMoreBets()		// to paly no more bets sound
	{
		GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
	}
}
