/*
 * Runs the scene for a single-digit betting board. Stakes per number live in static arrays, and
 * undo, last bet, double-up, clear and remove actions change them while keeping the TotalBet
 * property and the button states in step. Timer draws (drtype containing "F") run Countdown once a
 * frame; it opens and closes betting, plays the warning clips and submits any pending stake at
 * five seconds. Spin draws ("O") wait for Play instead. After a result, ShoWin starts StartBlink,
 * which blinks the winning cell through ColorCount and then goes on to Move or OffWin. OffWin
 * reopens betting, clears the board and restarts Countdown for timer draws, while the two history
 * methods build rows from Globals.listHistory.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Linq;
using DG.Tweening;
using System.Text;
using System.Globalization;

public class SingleJPMainScript : MonoBehaviour
{



	/// <summary>
	/// Countdown reads indices 0, 1 and 2: index 0 at five seconds or less, index 1 at fifteen or
	/// less, index 2 otherwise. The array needs at least three entries.
	/// </summary>
	public Color[] countdownColors;
	public Color[] resultColors;
	public string messageTriple;
	public int m_bets;
	// GameObjects
	public GameObject objServerTime, objServerDate, m_screenBlock;
	public GameObject InfoWindowPrefab, exitMsgPrefab, eventSystemGameObject, objHistoryToggle, objPayoutToggle, objRulesToggle;
	public GameObject arrow, messageBox, objPrefabElement, objPlay, objCountdownTimer, m_upObj, m_downObj;
	public GameObject objElement, tempHistory;
	public GameObject m_objElementRc, m_objElementMob, m_objElementRcMob;
	public GameObject[] singleBetButtons;

	public static bool GUIUpadteFlag = true;
	public static bool removeFlag = false;
	/// <summary>
	/// Backing store for the UIInteractable property. Because it is static, the value outlives this
	/// instance when the scene reloads.
	/// </summary>
	public static bool boolTripleUIInteractable = true;
	public static bool boolAnimover = false;
	public static bool boolSubmitVal = false;

	public WheelRotationScript wheelRotationScript;

	// TEXTS
	public Text balanceText;
	public Text totalPlayText;
	public Text totalWinText;
	public Text countDownText;

	public Toggle[] m_toglesDesktop, m_toglesMobile, triplePaneToggles;

	public Button m_doubleUpButton, m_lastBetButton, undoButton, info, history, clearButton, autoButton, homeButton;

	// Bet Variables
	public static int totalSingleBet = 0;
	public static int totalDoubleBet = 0;
	public static int totalTripleBet = 0;
	public static int totalSingleBetWin = 0;
	public static int totalDoubleBetWin = 0;
	public static int totalTripleBetWin = 0;
	/// <summary>
	/// Countdown recomputes this every frame as whole seconds left, so the initial 1000 only lasts
	/// until the first countdown frame.
	/// </summary>
	public static int counter = 1000;
	public AudioClip m_clip, clipUnder15, clipNoMoreBets, clipUnder5, win, win1;
	/// <summary>
	/// Start sets this to 5 and ClearAllGlobals sets it back to 0.
	/// </summary>
	public static int chipSelected = 0;
	/// <summary>
	/// Stake per number, where the index is the number itself, 0 to 9. doubleBet and trippleBet
	/// follow the same pattern for indices 0–99 and 0–999. Undone, DoubleBet and the reset methods
	/// all change these arrays in place.
	/// </summary>
	public static int[] singleBet = new int[10];
	public static int[] doubleBet = new int[100];
	public static int[] trippleBet = new int[1000];

	/// <summary>
	/// Copy of the board taken by Play whenever a stake was submitted. OnClickLastBet restores from
	/// it, and DoubleBet only doubles a cell when both the live cell and its copy here are nonzero.
	/// </summary>
	public static int[] lsingleBet = new int[10];
	public static int[] ldoubleBet = new int[100];
	public static int[] ltrippleBet = new int[1000];
	public static bool isLastBetPresent = false;


	/// <summary>
	/// Sum of lsingleBet at the last submit. OnClickLastBet compares it with the balance before
	/// restoring the board.
	/// </summary>
	public static int totalLastBet;
	[HideInInspector]
	public Text singleText, doubleText, trippleText, singlePlayText, doublePlayText, tripplePlayText;

	[HideInInspector]
	public Text singleWinText, doubleWinText, trippleWinText;

	/// <summary>
	/// One-shot latches that let each warning fire only once per countdown. The 15-second latch is
	/// re-armed at the five-second step, and the 5-second latch is re-armed when the count reaches
	/// zero.
	/// </summary>
	bool boolclipUnder15 = true;
	bool boolclipUnder5 = true;

	public static string message;

	public static string drtype = string.Empty;

	public static GameObject previousGameObject;

	public static GameObject[] doubleBetButtons, trippleBetButtons;




	/// <summary>
	/// Set in Awake and again in Start. The static TotalBet setter and the static helpers reach
	/// this scene's buttons through it.
	/// </summary>
	public static SingleJPMainScript mainScript;

	public static EventSystem eventSystem;

	public Toggle m_removeToggle;

	[HideInInspector]
	public Vector3 winPos = new Vector3();
	/// <summary>
	/// ColorCount flips this flag to blink the win markers. m_timerOff and m_timeron count the
	/// frames of the on and off phases.
	/// </summary>
	bool m_blink = false;
	private bool Exit;
	bool templastbet = false;
	/// <summary>
	/// winno holds the triple result chosen in ShoWin (or -1), and SingleBetReset uses its last
	/// digit to hide a cell's win image.
	/// </summary>
	int m_timerOff = 0, m_timeron = 0, winno, timeNow, timeBefore, timeAfter;

	int countUner15 = 0;
	int countUner5 = 0;
	float DrawTime;

	GameObject infoWindow;
	GameObject objListParent;

	string textspace;
	string textspace2;
	private bool m_remove = false, m_removeActive = false;

	public Text txtplayerid, txttranid;

	public Button m_autoButton, m_oddBut, m_evenButt;

	public static TrippleBetButtonScript[] m_trippleBUtScript;

	public Text Winnostxt;

	/// <summary>
	/// Mirrors Globals.TotalBet. The setter also refreshes the bet controls, but only while
	/// AutoSpinControler.thisObj exists and its spin is 0; otherwise only the global changes.
	/// </summary>
	public static float TotalBet
	{
		get
		{
			return Globals.TotalBet;
		}

		set
		{
			Globals.TotalBet = value;

			if (AutoSpinControler.thisObj != null)
			{
				if (AutoSpinControler.thisObj.spin == 0)
				{
					// When nothing is staked, Clear turns off, Undo follows whether the undo stack
					// still has entries, and the remove toggle is switched off. drtype must be
					// non-empty at this point because its first character is read.
					if (Globals.TotalBet <= 0)
					{
						mainScript.clearButton.interactable = false;
						if (Globals.tripleUndoStack.Count <= 0)
						{
							mainScript.undoButton.interactable = false;
						}
						else
						{
							mainScript.undoButton.interactable = true;
						}

						mainScript.m_removeToggle.interactable = false;
						mainScript.m_removeToggle.isOn = false;
						if (SingleJPMainScript.drtype[0] == 'O')
						{
							mainScript.objPlay.GetComponent<Button>().interactable = false;
						}

					}
					else
					{
						// With a stake on the board, Clear, Undo and Remove are enabled, and Play
						// is enabled unless the auto-spin controller's flag is set.
						mainScript.clearButton.interactable = true;
						mainScript.undoButton.interactable = true;
						mainScript.m_removeToggle.interactable = true;
						if (AutoSpinControler.thisObj.flag == false)
						{
							mainScript.objPlay.GetComponent<Button>().interactable = true;
						}
					}
				}
			}
		}
	}

	public static double Balance
	{
		get
		{
			return Globals.UserMoney;
		}
	}

	public bool ShowTripleWin { get; private set; }

	/// <summary>
	/// Awake runs before any Start in the scene, so other scripts can already use mainScript in
	/// their own Start.
	/// </summary>
	void Awake()
	{
		mainScript = this;
	}

	// Starts before Game
	void Start()
	{
		GameObject.Find("TestingText").transform.GetComponent<Text>().text = Globals.TestingText;
		Client.clientObj.trans_id = 0;
		VirtualKeybourdScript.current = EventSystem.current;

		// Clear, Undo and Play start disabled. The TotalBet assignment below sets them again once
		// mainScript points at this instance.
		clearButton.interactable = undoButton.interactable = objPlay.GetComponent<Button>().interactable = false;

		m_trippleBUtScript = new TrippleBetButtonScript[100];
		txtplayerid.text = Globals.machine.ToString();
		mainScript = this;
		Globals.grandbet = Globals.grandwin = 0;
		Globals.totalBettext = totalPlayText;
		Globals.balanceText = balanceText;
		Globals.UserMoney = Globals.UserMoney;
		// For example, a fixed step of 0.02 s gives 0.1.
		m_sped = 5 * Time.fixedDeltaTime;
		TotalBet = 0f;
		Globals.ecount = 0;
		totalWinText.text = Globals.ConvertToDisplayMoney(0);
		templastbet = Exit = isLastBetPresent = false;
		eventSystem = EventSystem.current;

		m_lastBetButton.interactable = false;
		m_lastBetButton.onClick.AddListener(() =>
				{
					OnClickLastBet();
				});

		undoButton.onClick.AddListener(() =>
				{
					Undone();
				});

		info.onClick.AddListener(() =>
				{
					InfoWindowShow(info);
				});

		// drtype "ST" skips fetching results and leaves both the timer setup and the spin setup
		// undone.
		boolShowTripleResultList = true;
		if (drtype != "ST")
		{
			// getting last outcome
			Globals.GetLastDrawForTime();
			print("Start:" + Globals.timeLastDraw + "-----************");

			Globals.GetLastDraw();


			objListParent = GameObject.Find("ResultList");

			// "F" is tested before "O", so a drtype containing both letters takes the timer path.
			// That path starts Countdown, fills the result list and sets the wheel to the last
			// draw; user type 0 has no Play button.
			if (drtype.Contains("F"))
			{
				if (Globals.UserType == 0)
				{
					objPlay.SetActive(false);
				}
				StartCoroutine(Countdown());
				ShowSingletargetResult(true);
				objCountdownTimer.SetActive(true);
				CircleCountDown.SetActive(true);
			}
			else if (drtype.Contains("O"))
			{
				objCountdownTimer.SetActive(false);
				CircleCountDown.SetActive(false);
				objPlay.SetActive(true);
				objCountdownTimer.SetActive(false);
				CircleCountDown.SetActive(false);
				UIInteractable = true;

				timerimg.SetActive(false);

				// Last Bet is enabled only if a previous submit recorded a board.
				m_lastBetButton.interactable = isLastBetPresent;
			}
		}

		autoButton.gameObject.SetActive(true);
		m_removeToggle.interactable = false;
		chipSelected = 5;
	}


	/// <summary>
	/// Even picks buttons at even indices and Odd picks odd ones. Each button records its own undo
	/// entry, one per number that took the chip, and Undone pops the entries of one Odd or Even
	/// action, at most five.
	/// </summary>
	public void PlaceBetOddOrEven(string type)
	{

		for (int i = 0; i < singleBetButtons.Length; i++)
		{

			if (type == "Even")
			{
				if (i % 2 == 0)
				{
					singleBetButtons[i].GetComponent<SingleJPBetButtons>().CommonBetplace("Even");

				}

			}
			else if (type == "Odd")
			{

				if (i % 2 != 0)
				{
					singleBetButtons[i].GetComponent<SingleJPBetButtons>().CommonBetplace("Odd");

				}


			}



		}

		// Records the press type in order. The list is static, so it keeps its entries across
		// scene loads. With ten buttons, Even touches numbers 0, 2, 4, 6 and 8, which is five
		// calls and matches the five-entry cap in Undone.
		m_betTypes.Add(type);







	}

	public static List<string> m_betTypes = new List<string>();
	/// <summary>
	/// When nothing is staked, this only switches the remove toggle off. Otherwise every
	/// single-number cell redraws itself through GuiUpdateSingleTimerTriple.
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
				singleBetButtons[i].GetComponent<SingleJPBetButtons>().GuiUpdateSingleTimerTriple();
			}
		}
	}
	public bool UIInteractable
	{
		get
		{
			return boolTripleUIInteractable;
		}

		set
		{
			boolTripleUIInteractable = value;

			// Only desktop shows the screen-block overlay while input is locked; on mobile this
			// setter changes nothing but the flag.
			if (!Globals.isMobile)
				m_screenBlock.gameObject.SetActive(!boolTripleUIInteractable);
		}
	}

	// Updates every frame
	void Update()
	{
		// The server clock is read twice per frame, once for the time and once for the date.
		// textspace and textspace2 keep copies of the shown strings.
		objServerTime.GetComponent<UnityEngine.UI.Text>().text = textspace = Globals.GetServerTime().ToString("HH:mm:ss");
		objServerDate.GetComponent<UnityEngine.UI.Text>().text = textspace2 = Globals.GetServerTime().ToString("dd-MM-yyyy");
	}

	public int GetFlag()
	{
		return Flag;
	}

	public void SetFlag(int input)
	{
		Flag = input;
	}

	public int GetWinningNo()
	{
		return winNumber;
	}

	/// <summary>
	/// Each call pops one undo entry, or one Odd/Even press of up to five entries, and subtracts
	/// its amounts. Every subtraction goes through the TotalBet setter, so the buttons refresh
	/// after each step.
	/// </summary>
	void Undone()
	{
		if (!Globals.boolInteractable)
			return;

		if (Globals.tripleUndoStack.Count <= 0)
			return;

		Globals.TripleUndo undo = Globals.tripleUndoStack.Pop();
		// When the stack is empty after the first pop, the board returns to its no-bet button
		// layout, with Last Bet shown in place of Double Up.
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


		if (undo.prevButtonIndices != null)
		{
			for (int i = 0; i < undo.prevButtonIndices.Length; i++)
			{
				switch (undo.prevButtonTag[i])
				{
					case "SingleBetButton":
						// betCount is kept as the number of staked cells. A cell at 0 is counted
						// up before the change and counted down again if it ends at 0. For
						// example, undoing a reset entry of -20 on an empty cell leaves 20 and a
						// net +1. Undoing +20 on a 20 cell leaves 0 and a net -1. Undoing 20 on a
						// 40 cell leaves betCount as it was.
						if (singleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount++;
						singleBet[undo.prevButtonIndices[i]] -= undo.prevBets[i];

						TotalBet -= undo.prevBets[i];
						SingleJPBetButtons.m_singleBUtScript[undo.prevButtonIndices[i]].GuiUpdateSingleTimerTriple();

						if (singleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount--;
						break;
					case "DoubleBetButton":
						if (doubleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount++;
						doubleBet[undo.prevButtonIndices[i]] -= undo.prevBets[i];

						TotalBet -= undo.prevBets[i];
						DoubleBetButtonsScript.m_doubleButtonScript[undo.prevButtonIndices[i]].GUIUpdate();
						if (doubleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount--;
						break;
					case "TrippleBetButton":
						if (trippleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount++;
						trippleBet[undo.prevButtonIndices[i]] -= undo.prevBets[i];

						TotalBet -= undo.prevBets[i];

						// Triple cells share 100 button scripts, so index 345 redraws script 45.
						m_trippleBUtScript[undo.prevButtonIndices[i] % 100].GUIUpdate();
						if (trippleBet[undo.prevButtonIndices[i]] == 0)
							Globals.betCount--;
						break;

					// Odd and Even bets are undone a press at a time: the first entry is the one
					// already popped, and up to four more of the same press follow it. Each holds a
					// single number at index 0.
					case "Odd":
						// Example: an Even press pushed cells 0, 2, 4, 6 and 8, so 8 is popped
						// first and 6, 4, 2 and 0 follow. An earlier Even press lower on the stack
						// shows 8 on top, which is not below 0, so the loop stops there.
						for (int j = 0; j < 5; j++)
						{
							if (j > 0)
							{
								// The press's own entries come off in falling cell order; a cell that
								// refused the chip pushed none.
								if (Globals.tripleUndoStack.Count == 0 || Globals.tripleUndoStack.Peek().prevButtonTag[0] != "Odd" || Globals.tripleUndoStack.Peek().prevButtonIndices[0] >= undo.prevButtonIndices[0])
									break;
								undo = Globals.tripleUndoStack.Pop();
							}
							if (singleBet[undo.prevButtonIndices[0]] == 0)
								Globals.betCount++;
							singleBet[undo.prevButtonIndices[0]] -= undo.prevBets[0];

							TotalBet -= undo.prevBets[0];
							SingleJPBetButtons.m_singleBUtScript[undo.prevButtonIndices[0]].GuiUpdateSingleTimerTriple();

							if (singleBet[undo.prevButtonIndices[0]] == 0)
								Globals.betCount--;
						}

						break;

					case "Even":
						for (int j = 0; j < 5; j++)
						{
							if (j > 0)
							{
								// The press's own entries come off in falling cell order; a cell that
								// refused the chip pushed none.
								if (Globals.tripleUndoStack.Count == 0 || Globals.tripleUndoStack.Peek().prevButtonTag[0] != "Even" || Globals.tripleUndoStack.Peek().prevButtonIndices[0] >= undo.prevButtonIndices[0])
									break;
								undo = Globals.tripleUndoStack.Pop();
							}
							if (singleBet[undo.prevButtonIndices[0]] == 0)
								Globals.betCount++;
							singleBet[undo.prevButtonIndices[0]] -= undo.prevBets[0];

							TotalBet -= undo.prevBets[0];
							SingleJPBetButtons.m_singleBUtScript[undo.prevButtonIndices[0]].GuiUpdateSingleTimerTriple();

							if (singleBet[undo.prevButtonIndices[0]] == 0)
								Globals.betCount--;
						}

						break;

				}
			}
		}




	}

	/// <summary>
	/// The three arrays are parallel, so Undone reads tag, index and amount at the same position.
	/// Positive amounts are stakes that were added, and negative amounts, from SingleBetReset, are
	/// stakes that were removed. An entry with empty arrays is popped without changing any stake.
	/// </summary>
	public static void AddToTripleUndo(string[] prevButtonTags, int[] currentButton, int[] bet)
	{
		Globals.TripleUndo undo = new Globals.TripleUndo();
		undo.prevButtonTag = prevButtonTags;
		undo.prevButtonIndices = currentButton;
		undo.prevBets = bet;
		Globals.tripleUndoStack.Push(undo);
	}

	/********************************************************************
	 *
	 * Get current Result for display in left pane
	 *
	 ********************************************************************/

	public void ShowSingletargetResult(bool lastres)
	{
		// slice chooses between filling the whole list and adding only the results not yet shown.
		// Child 0 of the list is not a result row, which is why one is subtracted from the child
		// count.
		bool slice = false;

		if (Globals.DrawResultList.Count > 0)
		{
			boolShowTripleResultList = false;

			int[] num = new int[3];
			// Example: 12 results with only child 0 present adds all 12. With 6 children it adds
			// 12 − 5 = 7, taking results 5 to 11. A shortfall of exactly one becomes a single row,
			// and any larger shortfall adds nothing.
			int listCount = Globals.DrawResultList.Count - (objListParent.transform.childCount - 1);
			if (listCount == -1)
				listCount = 1;

			if (objListParent.transform.childCount == 1)
			{
				listCount = Globals.DrawResultList.Count;
			}
			else
			{
				slice = true;
			}

			for (int i = 0; i < listCount; i++)
			{
				GameObject obj = Instantiate(objPrefabElement);
				obj.transform.SetParent(objListParent.transform, false);
				// Every new row goes in at sibling index 1, so the last row added in the loop ends
				// up at the top.
				obj.transform.SetSiblingIndex(1);

				string slno = Encoding.ASCII.GetString(slice ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (listCount - 1) + i].slno : Globals.DrawResultList[i].slno);
				string prizeno = Encoding.ASCII.GetString(slice ? Globals.DrawResultList[Globals.DrawResultList.Count - 1 - (listCount - 1) + i].prize_no : Globals.DrawResultList[i].prize_no);

				// The shown multiplier is the prize number plus one; for example, prize "2" is
				// shown as "3x". Only the first character of the serial is kept.
				int mrp = int.Parse(prizeno) + 1;

				slno = slno.Substring(0, 1);
				obj.transform.GetChild(0).GetComponentInChildren<Text>().text = slno;
				obj.transform.GetChild(1).GetComponentInChildren<Text>().text = (mrp) + "x";
				// After insertion, child 2 is the row that was on top before. Its digit text picks
				// its background colour from colorstarr, so that text must parse to 0–9.
				if (objListParent.transform.childCount > 2)
				{
					objListParent.transform.GetChild(2).GetComponentInChildren<Image>().color = ColorParse(colorstarr[int.Parse(objListParent.transform.GetChild(2).GetChild(0).GetComponentInChildren<Text>().text)]);
				}
			}

			if (lastres)
			{
				if (SingleJPRotateWheelScript.objRatatewheescript != null)
				{
					if (Globals.DrawResultList != null)
					{
						if (Globals.DrawResultList.Count > 1)
						{
							SingleJPRotateWheelScript.objRatatewheescript.SetWheelNumbers(int.Parse(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno)));
							SingleJPRotateWheelScript.objRatatewheescript.SetJackpotNumber(int.Parse(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].prize_no)));
						}
						else
						{
							SingleJPRotateWheelScript.objRatatewheescript.SetWheelNumbers(int.Parse(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno)));
							SingleJPRotateWheelScript.objRatatewheescript.SetJackpotNumber(int.Parse(Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].prize_no)));
						}

					}
				}
			}

			Debug.Log("debug value");
		}
	}

	/// <summary>
	/// Strips a leading "#" or "0x" and reads three two-digit hex pairs, with full alpha. For
	/// example, "#0A1B2C" gives r=10, g=27, b=44. A string with fewer than six hex digits after the
	/// prefix throws from Substring.
	/// </summary>
	private Color ColorParse(string hexstring)
	{
		if (hexstring.StartsWith("#"))
		{
			hexstring = hexstring.Substring(1);
		}

		if (hexstring.StartsWith("0x"))
		{
			hexstring = hexstring.Substring(2);
		}

		byte r = byte.Parse(hexstring.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hexstring.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hexstring.Substring(4, 2), NumberStyles.HexNumber);

		Color col = new Color32(r, g, b, 0XFF);

		return col;


	}

	private string[] colorstarr = new string[] { "#310863", "#D67005", "#0065C6", "#B5A102", "#31B939", "#EC0F68", "#6E509F", "#D90B08", "#DC6C05", "#088E9C" };

	/// <summary>
	/// Runs until StartBlink stops it by name after three seconds. The winning cell first shows its
	/// stake in child 3 and hides that image when nothing was staked. After that, each frame sets
	/// every win object's child 1 and the cell's win marker to m_blink.
	/// </summary>
	IEnumerator ColorCount()
	{
		if (winno == -1)
		{
			yield return null;
		}
		int num1 = SingleJPRotateWheelScript.winno;
		int WinIndex = 3;

		print(SingleJPBetButtons.m_singleBUtScript[num1].transform.GetChild(WinIndex).gameObject.name + " butn");
		SingleJPBetButtons.m_singleBUtScript[num1].transform.GetChild(WinIndex).Find("BetValue").GetComponent<Text>().text = singleBet[num1] > 0 ? singleBet[num1].ToString() : string.Empty;
		SingleJPBetButtons.m_singleBUtScript[num1].transform.GetChild(WinIndex).GetComponent<Image>().enabled = singleBet[num1] > 0;
		yield return null;
		while (true)
		{
			yield return new WaitForEndOfFrame();
			int count = 0;
			foreach (Globals.WinObjs g in Globals.m_winObj)
			{
				g.WinObj.transform.GetChild(1).GetComponent<Image>().gameObject.SetActive(m_blink);
				m_winresetPos[count] = g.WinObj.transform.GetChild(1).gameObject;
				// count cycles 0, 1, 0, 1, so only the first two slots of m_winresetPos are
				// written.
				if (++count == 2)
					count = 0;
			}

			SingleJPBetButtons.m_singleBUtScript[num1].m_win.gameObject.SetActive(true);
			SingleJPBetButtons.m_singleBUtScript[num1].m_win.GetChild(1).gameObject.SetActive(m_blink);


			// Trace starting from m_blink true with both counters at 0: m_timerOff climbs to 11,
			// and on the next frame the flag turns false and m_timeron starts counting. m_timeron
			// reaches 11 in the same way, and then the flag turns back on. Each phase lasts about
			// twelve frames.
			if (m_timeron > 10)
			{
				m_timeron = 0;
				m_blink = true;

			}
			else if (m_timerOff > 10)
			{
				m_timerOff = 0;
				m_blink = false;


			}
			if (m_blink)
			{
				m_timerOff++;

			}
			else
			{
				m_timeron++;

			}



		}
	}

	/// <summary>
	/// This method is called when you click on the "i" button. 
	/// </summary>
	/// <param name="btName"></param>

	public void InfoWindowShow(Button btName)
	{
		// Opens only while betting input is open. The Sphere object is hidden while the info
		// window shows.
		if (UIInteractable)
		{
			InfoWindowPrefab.SetActive(true);
			Sphere.SetActive(false);
		}
	}
	public GameObject timerimg;
	public GameObject m_winimage;
	public GameObject CircleCountDown;

	int Flag;

	int winNumber;



	public Sprite resSprite;
	public static bool boolShowTripleResultList = true;
	float m_sped;
	int m_bettypelen;
	public GameObject[] m_winresetPos = new GameObject[3];


	IEnumerator Move()
	{
		// A nonzero Globals.ecount skips the movement and goes straight to OffWin.
		if (Globals.ecount != 0)
		{

			StartCoroutine("OffWin");
		}
		else
		{
			if (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
			{
				yield return new WaitForSeconds(0.0f);
			}

			while (Globals.m_looseObj.Count > 0 || Globals.m_winObj.Count > 0)
			{
				yield return new WaitForEndOfFrame();
				int count = 0;
				int i = 0;
				if (Globals.m_winObj.Count > 0)
				{
					i = 0;
					while (i < Globals.m_winObj.Count)
					{
						float distance = Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position);
						// Dividing by the distance makes each frame move speed × deltaTime units.
						// For example, speed 100, deltaTime 0.02 and distance 50 give a fraction
						// of 0.04, which is 2 units.
						float fracJourney = Globals.m_winObj[i].m_sped * Time.deltaTime / distance;
						Globals.m_winObj[i].WinObj.transform.position = Vector2.Lerp(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position, fracJourney);
						if (Vector2.Distance(Globals.m_winObj[i].WinObj.transform.position, m_downObj.transform.position) <= 0.0f)
						{
							count++;
						}
						// Once all win objects sit on m_downObj the list is cleared, which also
						// ends the outer while loop, and OffWin takes over.
						if (count == Globals.m_winObj.Count)
						{
							Globals.m_winObj.Clear();
							Debug.Log("CAllling");

							foreach (Globals.WinObjs g in Globals.m_winObj)
							{
								g.WinObj.transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(true);
							}
							StartCoroutine("OffWin");
						}
						i++;
					}
				}
			}




		}
	}

	/// <summary>
	/// Example: 345 gives 3, 4 and 5. Only the lowest three digits count, so 1345 gives the same
	/// result.
	/// </summary>
	private void SeparateNumbers(out int num1, out int num2, out int num3, int input)
	{
		num1 = (input / 100) % 10;
		num2 = (input / 10) % 10;
		num3 = input % 10;
	}

	public GameObject Sphere;


	//On click Play from submit
	public void Play()
	{
		Debug.Log("KKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKK");

		print("Play()");

		// Each nonzero single stake is checked separately. For example, with limits 10 and 500, a
		// stake of 5 stops at the first check and 600 at the second.
		for (int i = 0; i < singleBet.Length; i++)
		{
			if (singleBet[i] != 0)
			{
				// A stake outside the single limits shows a message and stops Play, leaving the
				// board and the UI as they are.
				if (singleBet[i] < Globals.SingleLowerLimitValue)
				{
					MessageBox.Show("Minimum BetLimit " + Globals.SingleLowerLimitValue);
					return;
				}
				else
				{
					if (singleBet[i] > Globals.SingleUpperLimitValue)
					{
						MessageBox.Show("Maximum BetLimit " + Globals.SingleUpperLimitValue);
						return;
					}
				}
			}
		}

		// Everything below locks the board for the draw. Play itself never re-enables these
		// controls; ClearBets does, through OffWin.
		m_oddBut.interactable = false;
		m_evenButt.interactable = false;
		templastbet = false;
		UIInteractable = false;
		undoButton.interactable = clearButton.interactable = false;
		m_removeToggle.interactable = false;
		m_removeToggle.isOn = false;
		if (Globals.currentInputField != null)
		{
			Globals.currentInputField.gameObject.SetActive(false);
			Globals.currentInputField = null;
		}
		// A submit is sent only when something is staked. templastbet records it, so Countdown's
		// five-second step does not submit a second time and ShoWin shows the win marker.
		if (TotalBet > 0)
		{
			templastbet = true;
			Client.clientObj.Submit_Data(this.gameObject);
		}
		m_lastBetButton.interactable = objPlay.GetComponent<Button>().interactable = false;
		history.interactable = false;
		info.interactable = false;
		m_lastBetButton.gameObject.SetActive(true);
		m_doubleUpButton.gameObject.SetActive(false);
		autoButton.interactable = false;

		if (m_removeToggle.isOn)
		{
			m_removeToggle.isOn = false;
		}

		// The snapshot is taken only when this call submitted. A Play with an empty board leaves
		// the previous last bet in place.
		if (templastbet)
		{
			totalLastBet = 0;
			isLastBetPresent = templastbet;
			for (int bIndex = 0; bIndex < singleBet.Length; bIndex++)
			{
				lsingleBet[bIndex] = singleBet[bIndex];
				totalLastBet += singleBet[bIndex];
			}
		}


	}

	public IEnumerator OffWin()
	{
		m_blink = false;
		m_timerOff = m_timeron = 0;


		// The broadcast receiver is restarted before the one-second pause, so it is running while
		// the win display winds down; bets open again after Countdown closed them.
		Globals.boolInteractable = true;
		Globals.RestartBroadcastReseiver(false);
		yield return new WaitForSeconds(1.0f);

		// Globals.boolInteractable was set true above before ClearBets is reached, because
		// ClearBets returns at once while it is false.
		for (int i = 0; i < SingleJPBetButtons.m_singleBUtScript.Length; i++)
		{
			if (SingleJPBetButtons.m_singleBUtScript[i].m_win != null)
			{
				SingleJPBetButtons.m_singleBUtScript[i].m_win.gameObject.SetActive(false);
			}
		}

		mainScript.txttranid.text = string.Empty;
		ClearBets();
		SingleJPRotateWheelScript.objRatatewheescript.ResetAnim();

		// Timer draws start the next countdown here, so the cycle is Countdown, result,
		// StartBlink, Move or OffWin, and Countdown again.
		if (drtype[0] == 'F')
		{
			StartCoroutine("Countdown");
		}


		yield return null;
	}





	/// <summary>
	/// Sorting by numeric name puts "9" before "10", which a string sort would not. Every tagged
	/// object's name must parse as an integer or the comparer throws.
	/// </summary>
	private GameObject[] FindGameObjectsWithTagAdv(string tag)
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
		Array.Sort(gos, CompareGameObjectsNames);
		return gos;
	}

	private int CompareGameObjectsNames(GameObject x, GameObject y)
	{
		return int.Parse(x.name).CompareTo(int.Parse(y.name));
	}



	/// <summary>
	/// Timer draws return the timer jackpot and spin draws the spin jackpot; any other drtype
	/// returns -1.
	/// </summary>
	public static int GetJackpotNumber()
	{
		if (drtype.Contains("F"))
			return Globals.valJackpotTimer;
		else if (drtype.Contains("O"))
			return Globals.valJackpotSpin;

		Debug.Log(" Result is -1");
		return -1;
	}

	public static int GetWinningNumber()
	{

		return Globals.valST;

	}

	public static void SetWinningNumber(int winno)
	{
		Globals.valST = winno;
	}

	/********************************************************************
	 * 
	 * ShoWin is method called when result is displayed and winning bet value needs to displayed on ui 
	 * 
	 ********************************************************************/

	public void ShoWin()
	{
		// The total win is shown first. The cell highlight only follows when either triple result
		// value is nonzero.
		totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);

		if (Globals.valTripleSpin != 0 || Globals.valTripleTimer != 0)
		{
			winno = -1;
			if (drtype.Contains("F"))
				winno = Globals.valTripleTimer;
			else if (drtype.Contains("O"))
				winno = Globals.valTripleSpin;

			int num2, num3;


			// Only the last digit picks the single cell. For example, 347 highlights cell 7.
			int indx = winno % 1000;
			num2 = winno % 100;
			num3 = winno % 10;
			// The stake text sits in child 3 of a cell on desktop and child 2 on mobile.
			int val = (Globals.isMobile == false ? 3 : 2);

			if (singleBet[num3] > 0)
			{

				SingleJPBetButtons.m_singleBUtScript[num3].ButtonImageTransform.gameObject.SetActive(false);
				// The win marker is shown only if this round's bet was submitted.
				if (templastbet)
				{
					SingleJPBetButtons.m_singleBUtScript[num3].m_win.gameObject.SetActive(true);
					SingleJPBetButtons.m_singleBUtScript[num3].m_win.GetChild(3).gameObject.SetActive(true);
				}
				SingleJPBetButtons.m_singleBUtScript[num3].transform.GetChild(val).Find("BetValue").GetComponent<Text>().text = singleBet[num3].ToString();
				// Only desktop starts the blink-and-move sequence that ends in OffWin.
				if (!Globals.isMobile)
				{
					m_blink = true;

					StartCoroutine("StartBlink");
				}

			}

			Toggle[] toggles = Globals.isMobile ? m_toglesMobile : m_toglesDesktop;

		}
	}




	public IEnumerator StartBlink()
	{
		StartCoroutine("ColorCount");
		yield return new WaitForSeconds(3.0f);
		// Stopping by name works because ColorCount was started by name. With no win objects,
		// OffWin runs at once; otherwise Move slides them first and calls OffWin itself.
		StopCoroutine("ColorCount");
		if (Globals.m_winObj.Count == 0)
		{
			StartCoroutine("OffWin");
			yield return null;
		}
		else
		{
			StartCoroutine("Move");
		}


	}


	/********************************************************************
	 *
	 * Method to display play history
	 *
	 ********************************************************************/
	public void TripleTimerHistory(GameObject objHistory)
	{
		double totalBet = 0;
		double totalWin = 0;
		tempHistory = objHistory;
		string tempString;
		GameObject obj = null;

		// isrolling picks the row template with or without the rolling column, and isMobile picks
		// the desktop or mobile variant. The unused pair is hidden.
		if (Globals.isrolling == 0)
		{
			if (Globals.isMobile == false)
			{
				tempHistory.transform.Find("HistoryElement").gameObject.SetActive(true);
				tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(false);
			}
			else
			{
				tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(true);
				tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(false);
			}
		}
		else
		{
			if (Globals.isMobile == false)
			{
				tempHistory.transform.Find("HistoryElementRC").gameObject.SetActive(true);
				tempHistory.transform.Find("HistoryElement").gameObject.SetActive(false);
			}
			else
			{
				tempHistory.transform.Find("HistoryElementRCMob").gameObject.SetActive(true);
				tempHistory.transform.Find("HistoryElementMob").gameObject.SetActive(false);
			}

		}

		// Rows are built from the newest entry back to the oldest.
		for (int i = Globals.listHistory.Count - 1; i >= 0; i--)
		{
			tempString = string.Empty;
			if (Globals.isrolling == 0)
			{
				if (Globals.isMobile == false)
					obj = Instantiate(objElement);
				else
					obj = Instantiate(m_objElementMob);
			}
			else
			{
				if (Globals.isMobile == false)
					obj = Instantiate(m_objElementRc);
				else
					obj = Instantiate(m_objElementRcMob);
			}
			obj.transform.SetParent(tempHistory.transform, false);

			// Draw times are compared with colons removed, for example "12:30:00" becomes 123000.
			// A row sharing its draw with the entry before it gets a blank opening balance, and
			// one sharing it with the entry after gets a blank closing balance. A draw with
			// several entries therefore shows its opening balance on its earliest entry and its
			// closing balance on its latest.
			if (i == 0)
			{
				obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
			}
			else if (i <= Globals.listHistory.Count - 1)
			{
				tempString = Globals.listHistory[i].play_draw;
				tempString = tempString.Replace(":", string.Empty);
				timeNow = Convert.ToInt32(tempString);
				tempString = Globals.listHistory[i - 1].play_draw;
				tempString = tempString.Replace(":", string.Empty);
				timeBefore = Convert.ToInt32(tempString);
				if (timeNow == timeBefore)
				{
					obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
				}
				else
				{
					obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
				}
			}
			else
			{
				obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
			}

			if (i == Globals.listHistory.Count - 1)
			{
				obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
			}
			else if (i >= 0)
			{
				tempString = Globals.listHistory[i].play_draw;
				tempString = tempString.Replace(":", string.Empty);
				timeNow = Convert.ToInt32(tempString);
				tempString = Globals.listHistory[i + 1].play_draw;
				tempString = tempString.Replace(":", string.Empty);
				timeAfter = Convert.ToInt32(tempString);
				if (timeNow == timeAfter)
				{
					obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
				}
				else
				{
					obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
				}
			}
			else
			{
				obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
			}

			obj.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
			obj.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
			obj.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
			obj.transform.Find("TotalBet").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_bet;
			totalBet += Convert.ToInt32(Globals.listHistory[i].total_bet);
			obj.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
			obj.transform.Find("balanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
			if (obj.transform.Find("RollingCommision") != null)
			{
				obj.transform.Find("RollingCommision").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
			}
			if (Globals.listHistory[i].trantype == 128)
			{
				try
				{
					totalWin += Convert.ToInt32(Globals.listHistory[i].total_win);
				}
				catch (Exception)
				{
					totalWin += 0;
				}
			}

			obj.transform.Find("TotalBet").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
			obj.transform.Find("TotalWin").GetComponent<TripleHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);

			int validNumber;
			try
			{
				validNumber = Convert.ToInt32(Globals.listHistory[i].result);
			}
			catch
			{
				validNumber = -1;
			}

			// The result is cut to its last three digits and padded, for example 7 becomes "007"
			// and 45 becomes "045". A value that does not parse leaves the cell blank.
			if (validNumber >= 0)
			{
				validNumber %= 1000;
				string no = string.Empty;
				if (validNumber < 10)
					no = "00" + validNumber;
				else if (validNumber < 100)
					no = "0" + validNumber;
				else
					no = validNumber.ToString();


				obj.transform.Find("Result").GetComponentInChildren<Text>().text = no;
			}
			else
			{
				obj.transform.Find("Result").GetComponentInChildren<Text>().text = string.Empty;
			}
		}

		// The footer shows the global grand totals, not the sums built in this loop. If the footer
		// objects are not found, the exception is swallowed and the rows stay as built.
		try
		{
			GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = Globals.grandbet.ToString();
			GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();
		}
		catch (Exception)
		{
		}


	}

	/// <summary>
	/// Adds rows for indices from start up to but not including end, and does nothing while betting
	/// is locked. end must not exceed listHistory.Count, because the closing-balance check reads
	/// entry i+1.
	/// </summary>
	public void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex)
	{
		int time1 = 0;
		int time2 = 0;
		int time3 = 0;
		double totalBet = 0;
		double totalWin = 0;

		if (Globals.boolInteractable)
		{

			totalWin = 0;
			totalBet = 0;
			for (int i = startHistoryindex; i < endHistoryindex; i++)
			{
				string tempString = string.Empty;
				GameObject obj = null;
				if (Globals.isrolling == 0)
				{
					// Each row is cloned from a hidden template inside the panel, so the template
					// must stay under PanelHistoryList.
					obj = Instantiate(tempHistory.transform.Find("Back").Find("Panel").Find("PanelHistoryList").Find("HistoryElement").gameObject);
				}
				else
				{
					obj = Instantiate(tempHistory.transform.Find("Back").Find("Panel").Find("PanelHistoryList").Find("HistoryElementRC").gameObject);
				}
				obj.transform.SetParent(tempHistory.transform.Find("Back").Find("Panel").Find("PanelHistoryList").transform, false);
				// Each new row goes to the front, so the last index in the range ends up at the
				// top.
				obj.transform.SetSiblingIndex(0);
				obj.SetActive(true);

				if (i == 0)
				{
					obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
				}
				else if (i <= Globals.listHistory.Count - 1)
				{
					tempString = Globals.listHistory[i].play_draw;
					tempString = tempString.Replace(":", string.Empty);
					time1 = Convert.ToInt32(tempString);
					tempString = Globals.listHistory[i - 1].play_draw;
					tempString = tempString.Replace(":", string.Empty);
					time2 = Convert.ToInt32(tempString);
					if (time1 == time2)
					{
						obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
					}
					else
					{
						obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].open_bal;
					}

				}
				else
				{
					obj.transform.Find("OpeningBalance").GetComponentInChildren<Text>().text = string.Empty;
				}

				if (i == Globals.listHistory.Count - 1)
				{
					obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
				}
				else if (i >= 0)
				{
					tempString = Globals.listHistory[i].play_draw;
					tempString = tempString.Replace(":", string.Empty);
					time1 = Convert.ToInt32(tempString);
					tempString = Globals.listHistory[i + 1].play_draw;
					tempString = tempString.Replace(":", string.Empty);
					time3 = Convert.ToInt32(tempString);
					if (time1 == time3)
					{
						obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
					}
					else
					{
						obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = Globals.listHistory[i].close_bal;
					}

				}
				else
				{
					obj.transform.Find("ClosingBalance").GetComponentInChildren<Text>().text = string.Empty;
				}

				obj.transform.Find("PlayDraw").GetComponentInChildren<Text>().text = Globals.listHistory[i].play_draw;
				obj.transform.Find("TransactionID").GetComponentInChildren<Text>().text = Globals.listHistory[i].trans_id;
				obj.transform.Find("Date").GetComponentInChildren<Text>().text = Globals.listHistory[i].date;
				// The stored bet count is scaled by SingleMrp. For example, "4" with SingleMrp 10
				// shows 40. The footer is scaled in the same way.
				double tempstr = float.Parse(Globals.listHistory[i].total_bet) * Globals.SingleMrp;
				totalBet += tempstr;
				obj.transform.Find("TotalBet").GetComponentInChildren<Text>().text = tempstr.ToString();
				obj.transform.Find("TotalWin").GetComponentInChildren<Text>().text = Globals.listHistory[i].total_win;
				obj.transform.Find("BalanceChange").GetComponentInChildren<Text>().text = Globals.listHistory[i].bal_cr_dr;
				if (obj.transform.Find("Rolling") != null)
				{
					obj.transform.Find("Rolling").GetComponentInChildren<Text>().text = Globals.listHistory[i].rolling_com;
				}


				if (Globals.listHistory[i].trantype == 128)
				{
					obj.transform.Find("Result").Find("Result Panel").Find("Text").GetComponent<Text>().text = Globals.listHistory[i].result;


					try
					{
						totalWin += Convert.ToInt32(Globals.listHistory[i].total_win);
					}
					catch (Exception)
					{
						totalWin += 0;
					}
				}

				obj.transform.Find("TotalBet").GetComponent<SingleJPHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
				obj.transform.Find("TotalWin").GetComponent<SingleJPHistoryDetailScript>().TransactionID = Convert.ToInt32(Globals.listHistory[i].trans_id);
			}

			tempHistory.SetActive(true);
			GameObject.Find("TotalTotalBet").GetComponentInChildren<Text>().text = (Globals.grandbet * Globals.SingleMrp).ToString();
			GameObject.Find("TotalTotalWin").GetComponentInChildren<Text>().text = Globals.grandwin.ToString();

		}


	}

	/********************************************************************
	 * 
	 * Exit to games menu
	 * 
	 ********************************************************************/
	public void ExitToMenu()
	{
		// Globals are cleared before the menu scene is loaded, so the next scene starts without
		// this board's bets and results.
		Exit = true;
		ClearAllGlobals();
		string nextScene = string.Empty;
		SceneManager.LoadScene(Globals.m_gameName[Globals.m_gameIndex]);
		Globals.RestartBroadcastReseiver(false);
	}
	//On Close button clicked
	public void ClearAllGlobals()
	{
		// ClearBets returns early while betting is locked. The remaining resets below run
		// regardless.
		chipSelected = 0;
		ClearBets();

		WheelRotationScript.winners = new int[3];
		TotalBet = 0f;
		Globals.DrawTimeArray = null;
		Globals.DrawResultList.Clear();
		Globals.listHistory.Clear();
		Globals.valTripleSpin = Globals.valTripleTimer = 0;
		TotalBet = Globals.TotalWin = 0f;
		Globals.CurrentGameNumber = -1;
		Globals.betCount = 0;
		boolShowTripleResultList = false;
		UIInteractable = true;
	}

	/******************************
	 * 
	 * Coroutine for Countdown
	 * 
	 * *****************************/

	// Countdown Coroutine
	public IEnumerator Countdown()
	{
		// The ring is refilled at the start of each countdown, and templastbet is cleared so the
		// new round can submit again.
		CircleCountDown.transform.GetChild(0).GetComponent<Image>().fillAmount = 1f;
		templastbet = false;
		while (true)
		{
			print("TIMER");
			countDownText.text = Globals.GetRemainingTime();
			// Example: 0:01:25 remaining gives 85. The inner ring's fill is counter/60, so 85
			// gives about 1.42, which the Image keeps at full.
			counter = Globals.timeRemaining.Hours * 3600 + Globals.timeRemaining.Minutes * 60 + Globals.timeRemaining.Seconds;
			countDownText.text = counter.ToString();
			float circle = (counter) / 90f;
			Debug.Log("rrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrr" + circle);
			CircleCountDown.transform.GetChild(1).GetComponent<Image>().fillAmount = (counter) / 60f;
			// Input reopens while more than five seconds remain, provided the five-second step has
			// not run and nothing has been submitted this round.
			if ((Globals.timeRemaining.Minutes >= 0 && Globals.timeRemaining.Seconds > 5) && boolclipUnder15 && !templastbet)
			{
				UIInteractable = true;
				history.interactable = true;
			}


			// Fires once between 15 and 6 seconds; the latch stays off until the five-second step
			// re-arms it.
			if (Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15)
			{
				boolclipUnder15 = false;
				StartCoroutine("PlayClipUnder15");
			}

			// At 5 seconds betting closes. All inputs and history windows are locked or closed,
			// and any staked bet not yet submitted is submitted automatically.
			if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5)
			{
				Globals.boolInteractable = false;
				UIInteractable = false;

				for (int i = 0; i < singleBetButtons.Length; i++)
				{
					singleBetButtons[i].GetComponent<Button>().interactable = false;
				}

				homeButton.interactable = undoButton.interactable = info.interactable = history.interactable = m_lastBetButton.interactable = m_autoButton.interactable = false;
				if (InfoWindowPrefab.activeSelf)
				{
					InfoWindowPrefab.SetActive(false);
				}
				m_oddBut.interactable = false;
				m_evenButt.interactable = false;

				GameObject toDestroy = GameObject.Find("HistoryWindow");
				if (toDestroy && toDestroy.activeSelf)
				{

					History.m_history.CloseButtonClick();
					toDestroy.SetActive(false);
				}

				if (GameObject.Find("HistoryDetail(Clone)") != null)
				{
					Destroy(GameObject.Find("HistoryDetail(Clone)"));
				}


				PlayNoMoreBets();
				// Only a stake not yet sent by Play is submitted here. Play's checks of the limits
				// can still refuse it.
				if (Globals.TotalBet > 0 && !templastbet)
				{
					Play();
				}

				boolclipUnder15 = true;
				boolclipUnder5 = false;

				StartCoroutine("PlayClipUnder5");
			}

			// At zero the five-second latch is re-armed and the coroutine ends. OffWin starts the
			// next countdown.
			if (Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0)
			{
				boolclipUnder5 = true;
				StopCoroutine("Countdown");
				yield break;
			}

			// Example: 12 seconds left picks index 1, and 4 seconds left picks index 0.
			countDownText.color = Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0 ?
							countdownColors[0] : Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0 ?
							countdownColors[1] : countdownColors[2];

			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator PlayClipUnder15()
	{
		// Ten ticks one second apart, so a start at 15 seconds runs to about 5. The counter is
		// reset at the end so the next round plays all ten again.
		while (countUner15 < 10)
		{
			GetComponent<AudioSource>().PlayOneShot(clipUnder15);

			countUner15++;
			yield return new WaitForSeconds(1f);
		}

		countUner15 = 0;
	}

	private IEnumerator PlayClipUnder5()
	{
		// Plays the no-more-bets clip, then five ticks a second apart.
		GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);

		while (countUner5 < 5)
		{
			GetComponent<AudioSource>().PlayOneShot(clipUnder5);

			countUner5++;
			yield return new WaitForSeconds(1f);
		}

		countUner5 = 0;
	}

	public void PlayNoMoreBets()
	{
		GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
	}


	/// <summary>
	/// Refused while betting is locked, when the last bet's total exceeds the balance, or when no
	/// bet was recorded. The board is then cleared and each nonzero cell of lsingleBet is restored
	/// through the TotalBet setter.
	/// </summary>
	public void OnClickLastBet()
	{
		if (!Globals.boolInteractable)
			return;

		if (totalLastBet > Globals.UserMoney)
		{
			MessageBox.Show("Low Balance");

			return;
		}

		List<int> buttonIndices = new List<int>();
		List<int> bets = new List<int>();
		List<string> buttonTags = new List<string>();
		bool slice = false;
		if (!isLastBetPresent)
		{
			Globals.Server_Error = "No last bet is available.";
			MessageBox.Show(Globals.Server_Error);

			return;
		}
		// ClearBets also empties the undo stack while not auto-spinning, so the restore below
		// starts a fresh undo history.
		ClearBets();
		if (AutoSpinControler.thisObj != null)
		{
			if (AutoSpinControler.thisObj.spin == 0)
			{
				undoButton.interactable = true;
				m_removeToggle.interactable = true;
				m_doubleUpButton.gameObject.SetActive(true);
				m_lastBetButton.gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < lsingleBet.Length; i++)
		{
			if (lsingleBet[i] != 0)
			{
				singleBet[i] = lsingleBet[i];
				TotalBet += lsingleBet[i];
				Globals.betCount++;
				singleBetButtons[i].GetComponent<SingleJPBetButtons>().GuiUpdateSingleTimerTriple();
				buttonIndices.Add(i);
				bets.Add(lsingleBet[i]);
				buttonTags.Add("SingleBetButton");
				slice = true;
			}
		}


		// Add to undo stack for undo single stake only
		if (AutoSpinControler.thisObj != null)
		{
			if (AutoSpinControler.thisObj.spin == 0)
			{
				// All restored cells go into one undo entry, so a single Undone call removes the
				// whole restore.
				if (slice)
				{
					slice = false;

					m_doubleUpButton.gameObject.SetActive(true);
					m_doubleUpButton.interactable = true;
					m_lastBetButton.interactable = false;

					m_lastBetButton.gameObject.SetActive(false);
					AddToTripleUndo(buttonTags.ToArray(), buttonIndices.ToArray(), bets.ToArray());
				}
			}
		}
	}

	public bool isLastBetAvailable()
	{
		return isLastBetPresent;
	}

	/// <summary>
	/// Resets stakes, counters and the win display, then re-enables the betting controls while not
	/// auto-spinning.
	/// </summary>
	public void ClearBets()
	{
		if (!Globals.boolInteractable)
			return;
		SingleBetReset();

		totalSingleBet = totalDoubleBet = totalTripleBet = Globals.betCount = 0;
		TotalBet = 0;
		Globals.TotalWin = 0;
		totalWinText.text = Globals.ConvertToDisplayMoney(0);



		Globals.m_winObj.Clear();

		if (AutoSpinControler.thisObj != null)
		{
			if (AutoSpinControler.thisObj.spin == 0)
			{
				m_doubleUpButton.gameObject.SetActive(false);
				m_lastBetButton.gameObject.SetActive(true);


				m_lastBetButton.interactable = isLastBetPresent;
				if (!AutoSpinControler.thisObj.flag)
					history.interactable = info.interactable = true;
				homeButton.interactable = true;
				m_oddBut.interactable = true;
				m_evenButt.interactable = true;
				m_autoButton.interactable = true;
				undoButton.interactable = false;

				for (int i = 0; i < singleBetButtons.Length; i++)
				{
					singleBetButtons[i].GetComponent<Button>().interactable = true;
				}

				// The stack is cleared after SingleBetReset pushed its entry, so a full clear
				// cannot be undone.
				Globals.tripleUndoStack.Clear();

				UIInteractable = true;

				m_removeToggle.interactable = false;
				m_removeToggle.isOn = false;
			}
		}


		// If ClearBet() happens while autoplay true stops autoSpin by some reasons..............
		AutoSpinControler.thisObj.loop = false;

	}

	// Resets all single bet
	public void SingleBetReset(Button button = null)
	{

		// A call from a button is refused during auto-spin; a call without a button skips that
		// check.
		if (!Globals.boolInteractable || ((button != null) && (AutoSpinControler.thisObj.spin != 0)))
			return;

		List<int> buttonIndices = new List<int>();
		List<int> bets = new List<int>();

		//Clears the singleBets array and also updates the TotalBet and Globals.betCount
		for (int i = 0; i < singleBetButtons.Length; i++)
		{
			if (singleBet[i] > 0)
			{
				buttonIndices.Add(i);
				// Amounts are stored negated. Undone subtracts them, so a reset cell with 20 on it
				// gets its 20 back.
				bets.Add(-singleBet[i]);

				TotalBet -= singleBet[i];
				singleBet[i] = 0;
				Globals.betCount--;
				singleBetButtons[i].GetComponent<SingleJPBetButtons>().GuiUpdateSingleTimerTriple();
			}

		}

		// When the board is empty and Double Up is showing, the controls switch back to Last Bet.
		if (TotalBet == 0 && m_doubleUpButton.IsActive())
		{
			m_doubleUpButton.interactable = false;
			m_doubleUpButton.gameObject.SetActive(false);
			m_lastBetButton.gameObject.SetActive(true);
			m_lastBetButton.interactable = true;
		}

		IEnumerable<string> tags = Enumerable.Repeat("SingleBetButton", buttonIndices.Count);

		AddToTripleUndo(tags.ToArray(), buttonIndices.ToArray(), bets.ToArray());




		// Hides the win markers of the wheel's last winning number and of the last digit of winno.
		SingleJPBetButtons.m_singleBUtScript[SingleJPRotateWheelScript.winno].m_win.transform.localPosition = winPos;
		SingleJPBetButtons.m_singleBUtScript[SingleJPRotateWheelScript.winno].m_win.gameObject.SetActive(false);
		SingleJPBetButtons.m_singleBUtScript[winno % 10].transform.GetChild(3).GetComponent<Image>().gameObject.SetActive(false);


	}


	/// <summary>
	/// Adds each eligible stake to itself, provided the balance covers twice the total and the
	/// doubled stakes stay inside the upper limit.
	/// </summary>
	public void DoubleBet()
	{
		if (!Globals.boolInteractable)
			return;


		if (SingleJPMainScript.drtype[0] == 'F' && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes < 0)
		{
			MessageBox.Show("No More Bets Please");
			return;
		}
		List<int> buttonIndices = new List<int>();
		List<int> bets = new List<int>();
		List<string> buttonTags = new List<string>();
		bool slice = false;
		if (UIInteractable)
		{
			int[] maxArray = new int[3];
			int max = 0;
			maxArray[0] = singleBet.Max();
			maxArray[1] = doubleBet.Max();
			maxArray[2] = trippleBet.Max();
			max = maxArray.Max();

			// Example: a total of 150 needs a balance of at least 300.
			if (Globals.UserMoney >= TotalBet * 2)
			{
				// The largest stake in any of the three arrays is the one checked. With a limit of
				// 500, a largest stake of 300 is refused, because 600 is over the limit.
				if ((max) * 2 <= Globals.SingleUpperLimitValue)
				{
					if ((max) * 2 <= Globals.SingleUpperLimitValue)
					{
						for (int i = 0; i < singleBet.Length; i++)
						{
							if ((singleBet[i] != 0) && (lsingleBet[i] != 0))
							{
								// TotalBet grows by the old stake before the cell doubles, and the
								// undo entry records that same amount. For example, 40 becomes 80,
								// and undoing it brings the cell back to 40.
								TotalBet += singleBet[i];
								buttonIndices.Add(i);
								bets.Add(singleBet[i]);
								buttonTags.Add("SingleBetButton");
								slice = true;
								singleBet[i] += singleBet[i];
								singleBetButtons[i].GetComponent<SingleJPBetButtons>().GuiUpdateSingleTimerTriple();

							}
						}

						for (int i = 0; i < doubleBet.Length; i++)
						{
							if ((doubleBet[i] != 0) && (ldoubleBet[i] != 0))
							{
								TotalBet += doubleBet[i];
								buttonIndices.Add(i);
								bets.Add(doubleBet[i]);
								buttonTags.Add("DoubleBetButton");
								slice = true;
								doubleBet[i] += doubleBet[i];
								doubleBetButtons[i].GetComponent<DoubleBetButtonsScript>().GUIUpdate();

							}
						}

						for (int i = 0; i < trippleBet.Length; i++)
						{
							if ((trippleBet[i] != 0) && (ltrippleBet[i] != 0))
							{
								TotalBet += trippleBet[i];
								buttonIndices.Add(i);
								bets.Add(trippleBet[i]);
								buttonTags.Add("TrippleBetButton");
								slice = true;
								trippleBet[i] += trippleBet[i];

							}
						}

						if (slice)
						{
							slice = false;
							AddToTripleUndo(buttonTags.ToArray(), buttonIndices.ToArray(), bets.ToArray());
						}


					}
					else
					{
						switch (Array.IndexOf(maxArray, max))
						{
							case 0:
								Globals.Server_Error = "You Reached UpperLimt On SingleBet";
								MessageBox.Show("You Reached UpperLimt On SingleBet");
								break;
							case 1:
								Globals.Server_Error = "You Reached UpperLimt On DoubleBet";
								MessageBox.Show("You Reached UpperLimt On DoubleBet");
								break;
							case 2:
								Globals.Server_Error = "You Reached UpperLimt On TrippleBet";
								MessageBox.Show("You Reached UpperLimt On TrippleBet");
								break;
						}

					}
				}
				else
				{
					Globals.Server_Error = "Upper Limit Reached ";
					MessageBox.Show(Globals.Server_Error);
				}
			}
			else
			{
				Globals.Server_Error = "Low Balance";
				MessageBox.Show(Globals.Server_Error = "Low Balance");
			}
		}
	}

	// On info window close button clicked
	public void InfoWindowClose()
	{
		// Only hides the window; the Sphere hidden in InfoWindowShow is not shown again here.
		InfoWindowPrefab.SetActive(false);
	}
}
