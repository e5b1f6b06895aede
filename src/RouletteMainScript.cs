/*
 * Runs the roulette betting table: Awake and Start wire scene objects, labels and limit texts, and
 * choose which controls show from the mobile and American flags and from the drtype string decoded
 * from the current game entry. Play checks the placed bets, copies them into Globals.objLastBet
 * through createLastBet and hands the table to Client.clientObj.Submit_Data. LastBet and DoubleUp
 * later rebuild chips from that record. Undone pops three parallel stacks in Globals (StackTag,
 * stackUndo, stackUndoVal) that have to stay the same length, and Reset clears them together with
 * every chip and the win and loose lists. Much of the state is static and reached through
 * m_roulMainScript, which Awake sets to the instance that woke last. The zoom handlers move and
 * rescale table RectTransforms between stored placeholder positions.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RouletteMainScript : MonoBehaviour
{
	/// <summary>
	/// Chips now on the table. DoubleUp, LastBet, Undone and UndoTierBet add to it, a spot whose
	/// bet falls to zero removes its chip, Reset clears it, and DeleteBetEventHandler toggles the
	/// "Overlay" child of each entry.
	/// </summary>
	public static List<GameObject> CoinInstances = new List<GameObject>();
	/// <summary>
	/// Start fills this with Array.Copy from chipPrefabs. The length is fixed at 10, so a
	/// chipPrefabs array longer than that makes Array.Copy throw an ArgumentException.
	/// </summary>
	public static GameObject[] chips = new GameObject[10];
	public Text m_Drtime;
	public Text m_Drdate;
	public Text m_DrOltid;
	public Text m_txtPlayerId;
	public Text txttranid;
	public Text m_level;
	public GameObject messageBox;

	public static int level;

	public GameObject[] chipPrefabs;

	public Text balanceText;
	public Text totalBettext;
	public Text winamouttext;
	/// <summary>
	/// Start finds this by name, and new non-tier chips are parented to it. The instance field
	/// CoinInstancesContainer is a separate inspector reference, and Reset and Play's failure path
	/// destroy the children of that one.
	/// </summary>
	public static GameObject coinInstancesContainer;
	/// <summary>
	/// Both hover arrays are created and filled in Start only on desktop or American tables. They
	/// hold 38 entries in the ARoulette scene and 37 otherwise, and entry i is looked up by name
	/// from i.
	/// </summary>
	public static GameObject[] MouseOverImages;
	public static GameObject[] TierMouseOverImages;
	/// <summary>
	/// When set, OnGUI rebuilds the tooltip text each GUI event from the toolTip fields below.
	/// </summary>
	public bool showTooltip = false;
	public GameObject BetButtons;
	public GameObject CoinInstancesContainer;
	public ButtonMouseEvent[] BetButtonsChilds;
	public GameObject m_Chippanel;


	private static Vector2 tooltipsize = new Vector2(125, 80);
	public static string message = "";
	private static int chipSelected;
	private static string tooltipTxt = "";

	/// <summary>
	/// Update overwrites this with the mouse position every frame.
	/// </summary>
	private static Vector2 tootlTipPosition = new Vector2(0, 0);

	public static float toolTipBet = 0;
	public static float toolTipPays = 0;
	public static float toolTipMinBet = 0;
	public static float toolTipMaxBet = 0;
	public static bool boolDestroyTrophy = false;
	public static bool boolResetCoins = false;
	/// <summary>
	/// Decoded in Awake. Later code tests it with Contains("O"), Contains("F") and Contains("T"),
	/// and reads drtype[0] once one of those tests has passed, so the string is non-empty there.
	/// </summary>
	public static string drtype = string.Empty;
	public GameObject m_tablemask;

	//===============
	public Button m_doubleUp;
	public Button m_lastbeButtont;
	public GameObject objPlay;
	public Button m_autoButton;
	public Button m_undo, m_reset;
	public Toggle deleteBetToggle;
	public Transform deleteBetToggle123;
	public Transform deleteBetToggle1;
	public Text m_ShowToolTipText;
	/// <summary>
	/// These two are scratch values shared by DoubleUp, LastBet and Undone. After any of those
	/// loops they hold the last spot processed, and the upper-limit message text reads that spot's
	/// tag.
	/// </summary>
	public static int recordedChipValue = 0;
	public static ButtonMouseEvent recordedBetButton = null;
	public static string toolTipPayoutsRatio;
	public GUISkin myGUI;
	/// <summary>
	/// PreviousBetIndex is the result of RouletteManager.roulette_index, where -1 means the spot
	/// has no entry in RouletteManager.RouletteBets. PreviousBet is the amount read from that
	/// entry.
	/// </summary>
	public int PreviousBetIndex, PreviousBet;
	public GameObject WinCoinInstancesContainer;
	public GameObject m_swapObject;
	public Vector3 m_swapObjectTransForm;
	/// <summary>
	/// Set in Awake. Static members and handlers on other objects reach this scene's instance
	/// fields through it.
	/// </summary>
	public static RouletteMainScript m_roulMainScript;
	public int anim = 5;
	public static bool deleteBetFlag=false;
	public GameObject m_upObj, m_timerBackGround, m_downObj;
	public Light m_light;
	public Canvas m_canvas;

	public GameObject[] m_imageMasks;
	public Transform m_mainCameraTransform;
	public InputField autoInputField;
	private Touch touch;
	private bool m_mouseUp;
	private LineRendering[] LINEOBJS;
	public Text m_inmin;
	public Text m_outmin;
	public Text m_inmax;
	public Text m_outmax;
	public Button m_coinbuttimage;
	public Button m_zoomoutbutt;
	public GameObject m_TierImage;
	public Sprite CoinYellowImg;
	public GameObject lastbtn;
	public GameObject doublebtn;
	public GameObject histroybtn;
	public GameObject cancleBetbtn;

	/// <summary>
	/// Copies m_swapObject's local transform onto WinCoinInstancesContainer through the static
	/// instance, not through this.
	/// </summary>
	public void ButtonClick()
	{
		m_roulMainScript
				.CopyTransform(m_roulMainScript.WinCoinInstancesContainer.transform,
					m_roulMainScript.m_swapObject.transform);
	}

	/// <summary>
	/// Copies only local values and leaves the parent alone. dst matches src on screen only when
	/// both share a parent, which is why Reset reparents WinCoinInstancesContainer before calling
	/// this.
	/// </summary>
	public void CopyTransform(Transform dst, Transform src)
	{
		dst.localPosition = src.localPosition;
		dst.localRotation = src.localRotation;
		dst.localScale = src.localScale;
	}

	public static bool DeleteBetFlag
	{
		get
		{
			return deleteBetFlag;
		}
		set
		{
			deleteBetFlag = value;
		}
	}

	/// <summary>
	/// Runs before Start, so drtype and m_roulMainScript are ready for it. The byte array dr_type
	/// is decoded as UTF-8, and the chip named by Globals.RouletteChipSelected is enlarged to 1.2
	/// to mark it as selected.
	/// </summary>
	private void Awake()
	{
		m_roulMainScript = this;
		drtype =
			System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
		Coin = GameObject.Find(Globals.RouletteChipSelected);
		if (Coin != null)
		{
			Coin.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}
	}
	//=====================
	public static GameObject Coin;
	/// <summary>
	/// Start order matters. The Globals text references are assigned before anything updates
	/// labels, and BetButtonsChilds is collected before Play, Reset and the zoom methods index into
	/// it; they index up to 157 entries.
	/// </summary>
	void Start()
	{
		if (!Globals.isMobile ||
		    Globals.isAmericanRoullete) {
			GameObject.Find("TestingText").transform.GetComponent<Text>().text =
				Globals.TestingText;
			GameObject.Find("TestingText").transform.GetComponent<Text>().color =
				Color.red;
		} 
		// A mobile American table starts in the zoom state, with the zoom-in button visible and
		// sprite 0 on the zoom toggle.
		if(Globals.isMobile && Globals.isAmericanRoullete) {
			Globals.IsZoomArRoulette = true;
			ZoomInButton.gameObject.SetActive(true);
			ZoomTableButton.GetComponent<Image>().sprite = ZoomButtonImage[0];
		} 
		// Makes the first OpenSidePAge call push the chip scheme once.
		m_instancontrol = true;
		Client.clientObj.trans_id = 0;

		VirtualKeybourdScript.current = EventSystem.current;
		ChipSelected = 1;
		Globals.grandbet = 0;
		Globals.grandwin = 0;
		Globals.totalBettext = totalBettext;
		Globals.balanceText = balanceText;
		Globals.totalWinText = winamouttext;

		if (m_txtPlayerId != null)
		{
			m_txtPlayerId.text = Globals.machine.ToString();
		}

		BetButtonsChilds = BetButtons.GetComponentsInChildren<ButtonMouseEvent>();

		coinInstancesContainer = GameObject.Find("CoinInstancesContainer");

		// In the ARoulette scene, the starting chip-panel, table and delete-toggle placements are
		// saved into the zoom-out placeholders, so ZoomOutTabelARoulette can restore them before
		// any zoom-in has run.
		if (SceneManager.GetActiveScene().name == "ARoulette") {
			ChipPanelToZoomout.GetComponent<RectTransform>().position =
				CoinElement.GetComponent<RectTransform>().position;
			ZoomOutTable.GetComponent<RectTransform>().position =
				TableGameobject.GetComponent<RectTransform>().position;
			ZoomOutTable.GetComponent<RectTransform>().sizeDelta =
				TableGameobject.GetComponent<RectTransform>().sizeDelta;
			deleteBetToggle1.GetComponent<RectTransform>().position =
				deleteBetToggle.GetComponent<RectTransform>().position;
		}

		// Levels 1 to 5 map to limit[0] to limit[4]. In each, index 0 of ld0 and ld1 fills the
		// inside min and max and index 6 fills the outside ones; for example, level 3 shows
		// limit[2].ld0[6] as the outside minimum. Any other level leaves the four texts unchanged.
		if (m_inmin != null && m_inmax != null)
		{
			if (Globals.currentGameLevel == 1)
			{
				m_inmin.text = Globals.limit[0].ld0[0];
				m_inmax.text = Globals.limit[0].ld1[0];
				m_outmin.text = Globals.limit[0].ld0[6];
				m_outmax.text = Globals.limit[0].ld1[6];
			}
			else if (Globals.currentGameLevel == 2)
			{
				m_inmin.text = Globals.limit[1].ld0[0];
				m_inmax.text = Globals.limit[1].ld1[0];
				m_outmin.text = Globals.limit[1].ld0[6];
				m_outmax.text = Globals.limit[1].ld1[6];
			}
			else if (Globals.currentGameLevel == 3)
			{
				m_inmin.text = Globals.limit[2].ld0[0];
				m_inmax.text = Globals.limit[2].ld1[0];
				m_outmin.text = Globals.limit[2].ld0[6];
				m_outmax.text = Globals.limit[2].ld1[6];
			}
			else if (Globals.currentGameLevel == 4)
			{
				m_inmin.text = Globals.limit[3].ld0[0];
				m_inmax.text = Globals.limit[3].ld1[0];
				m_outmin.text = Globals.limit[3].ld0[6];
				m_outmax.text = Globals.limit[3].ld1[6];
			}
			else if (Globals.currentGameLevel == 5)
			{
				m_inmin.text = Globals.limit[4].ld0[0];
				m_inmax.text = Globals.limit[4].ld1[0];
				m_outmin.text = Globals.limit[4].ld0[6];
				m_outmax.text = Globals.limit[4].ld1[6];
			}
		}

		// The timer background is hidden when drtype contains "O" and shown otherwise.
		if ((bool)m_timerBackGround)
		{
			if (drtype.Contains("O"))
			{
				m_timerBackGround.SetActive(false);
			}
			else
			{
				m_timerBackGround.SetActive(true);
			}
		}

		if (!Globals.isMobile ||
		    Globals.isAmericanRoullete) {
			if (SceneManager.GetActiveScene().name == "ARoulette")
			{
				MouseOverImages = new GameObject[38];
				TierMouseOverImages = new GameObject[38];
			}
			else
			{
				MouseOverImages = new GameObject[37];
				TierMouseOverImages = new GameObject[37];
			}
			
			for (int i = 0; i < MouseOverImages.Length; i++)
			{
				MouseOverImages[i] = GameObject.Find("ButtonMouseOver" + i);
				// Names follow the patterns "ButtonMouseOver" + i and i + "T". For i = 7 these are
				// "ButtonMouseOver7" and "7T", and a name that is not found stores null.
				TierMouseOverImages[i] = GameObject.Find(i + "T");
			}
		}
		Array.Copy(this.chipPrefabs, chips, this.chipPrefabs.Length);
		// The Play button object is hidden when drtype contains "F".
		if (drtype.Contains("F"))
		{
			objPlay.SetActive(false);
		}
		else
		{
			objPlay.SetActive(true);
		}


		DeleteBetFlag = false;
		// The toggle's listener forwards to DeleteBetToggleValueChanged. Because Toggle.isOn
		// raises onValueChanged when the value changes, every isOn = false elsewhere in this class
		// also runs that handler.
		deleteBetToggle.onValueChanged.AddListener(delegate
		{
			DeleteBetToggleValueChanged(deleteBetToggle);
		});
		Globals.boolInteractable = true;
		Globals.UserMoney = Globals.UserMoney;

		Globals.TotalBet = (float)0;
		Globals.TotalWin = (float)0;
		winamouttext.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);

		// Update watches ecount. Zeroing it here keeps a stale count from triggering Reset on the
		// first frame.
		Globals.ecount = 0;
		GameObject obj = GameObject.Find("ChipPanel");
		// Desktop and American tables update the chip scheme through ChipScript here. Mobile
		// European tables do it later through MobileChipScript in OpenSidePAge.
		if (!Globals.isMobile ||
		    Globals.isAmericanRoullete) {
			obj.GetComponent<ChipScript>().PlaySchemeUpdate(Globals.currentGameLevel);
		}
		if(Globals.isMobile && !Globals.isAmericanRoullete){
			GameObject.Find("HistoryButton").GetComponent<Button>().GetComponent<History>()
				.enabled = true;
		}
		if (m_autoButton != null)
		{
			m_autoButton.gameObject.SetActive(true);
		}
		// Outside ARoulette on mobile, tier-group children of m_betsTierschild are made
		// unclickable. zoomInTier turns them back on.
		if (SceneManager.GetActiveScene().name != "ARoulette") {
			for (var i = 0; i < m_betsTierschild.transform.childCount; i++) {
				if (m_betsTierschild.transform.GetChild(i).tag == "TiersGroup" &&
				    Globals.isMobile) {
					m_betsTierschild.transform.GetChild(i).GetComponent<Button>().enabled = false;
					m_betsTierschild.transform.GetChild(i).GetComponent<Image>().raycastTarget =
						false;
				}
			}
		}
	}

	/// <summary>
	/// Switching the toggle on shows the overlay on each chip and disables double-up, and switching
	/// it off hides the overlays and re-enables double-up. Outside the American zoom state, the
	/// last-bet button follows isLastBetAvailable in both cases.
	/// </summary>
	private void DeleteBetToggleValueChanged(Toggle toggle)
	{
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
		}
		if (deleteBetToggle.isOn) {
			DeleteBetFlag = true;
			DeleteBetEventHandler(true);
			if (Globals.IsZoomArRoulette == false) {
				m_lastbeButtont.interactable = isLastBetAvailable();
			}
			m_doubleUp.interactable = false;
		} 
		else {
			DeleteBetFlag = false;
			DeleteBetEventHandler(false);
			if (Globals.IsZoomArRoulette == false) {
				m_lastbeButtont.interactable = isLastBetAvailable();
			}
			m_doubleUp.interactable = true;
		}
	}
	#region Update
	/// <summary>
	/// ecount only matters when drtype contains "O". boolInteractable is set to true before Reset
	/// because Reset clears the table only when that flag is true.
	/// </summary>
	void Update()
	{
		tootlTipPosition = Input.mousePosition;
		if (Globals.ecount != 0 && drtype.Contains("O"))
		{
			Globals.ecount = 0;

			print("In Update Calling Reset");
			Globals.boolInteractable = true;
			Reset();
		}
	}

	#endregion Update

	/// <summary>
	/// Runs in two passes over the objLastBet rows, each resolving a row to its button. The first
	/// pass uses each spot's current bet as the amount to add, sums those amounts into
	/// TotalRecordedBet, and breaks when doubling would pass the spot's upperlimit. The second pass
	/// runs only if the first ended without a break and the doubled total fits the balance. It adds
	/// each spot's current bet to itself again, creates a new chip object and records it.
	/// </summary>
	public void DoubleUp(){
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
		}

		Globals.TotalWin = (float)0;
		int TotalRecordedBet = 0;
		if (Globals.boolInteractable) {
			if (Globals.objLastBet.nballs != null) {
				int i = 0;
				for (i = 0; i < Globals.objLastBet.total; i++) {
					string bets_nballs = string.Empty;

					// Builds the button name from a stored row: numbers joined by "-", stopping at
					// -1 padding. For example, row {5, 8, -1, ...} becomes "5-8", so the lookup is
					// "BetButtons/5-8".
					for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++) {
						if (Globals.objLastBet.nballs [i, j] != -1) {
							bets_nballs += Globals.objLastBet.nballs [i, j].ToString ();
							if ((j < Globals.objLastBet.nballs.GetLength (1) - 1) &&
							    Globals.objLastBet.nballs [i, j + 1] != -1) {
								bets_nballs += "-";
							}
						}
					}
					GameObject obj = GameObject.Find ("BetButtons/" + bets_nballs);
					if (obj == null) {
						obj = GameObject.Find ("TiersButtons/" + bets_nballs);
					}
					if (obj != null) {
						recordedBetButton = obj.GetComponent<ButtonMouseEvent>();
						recordedChipValue = recordedBetButton.CurrentBet;
						TotalRecordedBet += recordedChipValue;
						if ((recordedBetButton != null) && (recordedChipValue != 0)) {
							PreviousBetIndex = RouletteManager.roulette_index (recordedBetButton.tupple,                                                      
								recordedBetButton.gameObjectArray);
							// For a spot with a code, the server-side amount for it counts toward
							// the upper limit too. If a doubled 10 meets a previous 15, the test is
							// 10 + 10 + 15 against upperlimit.
							if (PreviousBetIndex != -1) {
								PreviousBet = RouletteManager.RouletteBets [PreviousBetIndex];
								// This test fails when twice the current bet exceeds upperlimit.
								// For example, a bet of 15 against a limit of 25 gives 30 > 25 and
								// breaks.
								if (recordedBetButton.upperlimit <
								    recordedBetButton.CurrentBet + recordedChipValue) {
									break;
								}
								if ((recordedBetButton.CurrentBet + (recordedChipValue + PreviousBet)) >
								    recordedBetButton.upperlimit) {
									break;
								}
							}
						}
					}
				}
				// TotalRecordedBet is the sum of the current bets, and doubling makes the table
				// total twice that. Bets of 10 and 20 give 30, so the balance must be at least 60.
				// The sum covers only the rows reached before a break.
				if (TotalRecordedBet * 2 <= Globals.UserMoney) {
					// i equals total only when the first loop finished without a break. Otherwise
					// the upper-limit message names the tag of the spot where the loop stopped.
					if (i == Globals.objLastBet.total) {

						i = 0;
						for (i = 0; i < Globals.objLastBet.total; i++) {
							string bets_nballs = string.Empty;
							for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++) {
								if (Globals.objLastBet.nballs [i, j] != -1) {
									bets_nballs += Globals.objLastBet.nballs [i, j].ToString ();
									if ((j < Globals.objLastBet.nballs.GetLength (1) - 1) &&
										Globals.objLastBet.nballs [i, j + 1] != -1) {
										bets_nballs += "-";
									}
								}
							}

							bool normalBetFlag = true;
							GameObject obj = GameObject.Find ("BetButtons/" + bets_nballs);
							if (obj == null) {
								obj = GameObject.Find ("TiersButtons/" + bets_nballs);
								normalBetFlag = false;
							}

							if (obj != null) {
								recordedBetButton = obj.GetComponent<ButtonMouseEvent>();
								recordedChipValue = recordedBetButton.CurrentBet;

								if ((recordedBetButton != null) && (recordedChipValue != 0)) {
									recordedBetButton.CurrentBet = recordedBetButton.CurrentBet +
									recordedChipValue;
									Globals.TotalBet += recordedChipValue;
									if (recordedBetButton.CurrentBet >= 0) {
										// The spot's instance field is replaced by whatever
										// Instantiation returns for the spot's current chip look.
										recordedBetButton.instance =
											recordedBetButton.Instantiation (
												recordedBetButton.getGameObjectToBeInstantiated ());

										if (recordedBetButton.instance != null) {
											// Desktop and American tables parent with world
											// position kept and then force scale 1 on normal
											// spots. Mobile European tables parent with local
											// values kept. Tier spots go under "TierImage" in both
											// cases.
											if (!Globals.isMobile ||
												Globals.isAmericanRoullete) {
												if (normalBetFlag == false) {
													recordedBetButton.instance.transform.SetParent (
														GameObject.Find ("TierImage").transform);
												}
												else {
													recordedBetButton.instance.transform.SetParent (
														coinInstancesContainer.transform);
													recordedBetButton.instance.transform.localScale =
															new Vector3 (1, 1, 1);
												}
											} else {
												if (normalBetFlag == false) {
													recordedBetButton.instance.transform.SetParent (
														GameObject.Find ("TierImage").transform,
														false);
												} else {
													recordedBetButton.instance.transform.SetParent (
														coinInstancesContainer.transform, false);
												}
											}

											recordedBetButton.instance.transform
													.GetComponentInChildren<Text>().text =
												Globals.GetCoinAmount (
													recordedBetButton.CurrentBet);
											CoinInstances.Add (recordedBetButton.instance);
											////-------Adding loos objects---------///
											Globals.LooseObjs obj1;
											obj1.m_sped = recordedBetButton.m_looseSpeed;
											obj1.LooseObj = recordedBetButton.instance;
											Globals.m_looseObj.Add (obj1);
											////-------Adding loos objects---------///
										}
									}
								}
							}
						}

						// One undo entry stands for the whole doubling. The null button sends
						// Undone to its replay branch, which divides each recorded spot's bet by
						// the popped 2. A spot at 20 after doubling loses 20 / 2 = 10 and is back
						// at 10.
						Globals.StackTag.Push (this.gameObject.tag);
						Globals.stackUndo.Push (null);
						Globals.stackUndoVal.Push (2); //undo double
					} else {
						Globals.Server_Error = " You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag;
						MessageBox.Show (Globals.Server_Error);
					}
				} else {
					Globals.Server_Error = "Low Points!!";
					MessageBox.Show (Globals.Server_Error);
				}
			} else {
				Globals.Server_Error = "No Last Bet Available!!";
				MessageBox.Show (Globals.Server_Error);
			}
		}
	}
	#region DisableMouseOverImages

	/// <summary>
	/// Hides every hover image, and outside ARoulette also every tier hover image. This needs the
	/// arrays Start fills on desktop and American tables; a null array or a null entry throws.
	/// </summary>
	public static void DisableMouseOverImages()
	{
		for (int i = 0; i < MouseOverImages.Length; i++)
		{
			MouseOverImages[i].GetComponent<Image>().enabled = false;
			if (SceneManager.GetActiveScene().name != "ARoulette") {
				TierMouseOverImages[i].GetComponent<Image>().enabled = false;
			}
		}
	}

	#endregion DisableMouseOverImages
	#region GetChipAmount

	public static double Balance
	{
		get
		{
			return Globals.UserMoney;
		}
	}

	public static int ChipSelected
	{
		get
		{
			return chipSelected;
		}
		set
		{
			chipSelected = value;
		}
	}

	#endregion GetChipAmount


	/// <summary>
	/// When a valid bet is placed, it is recorded through createLastBet before the drtype check, so
	/// LastBet can replay it even when no submission follows. Only a drtype containing "F", "O" or
	/// "T" locks the controls and submits, but boolInteractable is cleared in every case that
	/// passes the first test.
	/// </summary>
	public void Play()
	{
		if (Globals.IsZoomArRoulette) {
			if (SceneManager.GetActiveScene ().name == "ARoulette" && drtype.Contains ("O")) {
				ZoomOutTabelARoulette ();
			}
		}
		// With bets placed but boolInteractable false, nothing happens and no message is shown.
		if ((Globals.TotalBet > (float)0) && Globals.boolInteractable)
		{
			for (int i = 0; i < BetButtonsChilds.Length; i++)
			{
				// A non-zero bet below its spot's lowerlimit stops Play: a message is shown, auto
				// spin is reset, and nothing is recorded or sent. For example, a bet of 5 on a
				// spot with lowerlimit 10 stops here.
				if (BetButtonsChilds[i].CurrentBet != 0 && BetButtonsChilds[i].CurrentBet < BetButtonsChilds[i].lowerlimit)
				{
					MessageBox.Show("Lower Limit for " + BetButtonsChilds[i].name + " is " +
									BetButtonsChilds[i].lowerlimit);
					AutoSpinControler.thisObj.reset();
					return;
				}
			}
			createLastBet();

			if (drtype.Contains("F") || drtype.Contains("O") || drtype.Contains("T"))
			{
				// Turns off line rendering on every bet button so the table shows no selection
				// highlights while the round is locked.
				LineRendering[] lineObjs = m_roulMainScript.BetButtons.GetComponentsInChildren<LineRendering>();
				foreach (LineRendering lineObj in lineObjs)
				{
					lineObj.isSelecting = false;
					lineObj.GetComponent<LineRendering>().enabled = false;
				}

				if (SceneManager.GetActiveScene().name == "ARoulette") {
					Globals.boolInteractable = false;
					deleteBetToggle.isOn = false;

					((Selectable)TopLeftCamera.topLeftCameraObject.exitGameButton)
						.interactable = false;
					DeleteBetFlag = false;
					m_undo.gameObject.SetActive(false);
					if (drtype[0] == 'O') {
						objPlay.gameObject.SetActive(false);
					}

					// When auto spin is not running (spin is 0), its window is closed and the auto
					// button hidden. During auto spin both stay as they are.
					if (AutoSpinControler.thisObj != null)
					{
						if (AutoSpinControler.thisObj.spin == 0)
						{
							AutoSpinControler.thisObj.OnClickAutoClose();
							m_autoButton.gameObject.SetActive(false);
						}
					}
					m_Chippanel.SetActive(false);
				} else {
					Globals.boolInteractable = false;
					deleteBetToggle.isOn = false;
					deleteBetToggle.gameObject.SetActive(false);

					((Selectable)TopLeftCamera.topLeftCameraObject.exitGameButton)
						.interactable = false;
					DeleteBetFlag = false;
					m_lastbeButtont.gameObject.SetActive(false);
					m_doubleUp.gameObject.SetActive(false);
					m_undo.gameObject.SetActive(false);
					m_reset.gameObject.SetActive(false);
					deleteBetToggle.gameObject.SetActive(false);
					if (drtype[0] == 'O') {
						objPlay.gameObject.SetActive(false);

					}

					if (AutoSpinControler.thisObj != null)
					{
						if (AutoSpinControler.thisObj.spin == 0)
						{
							AutoSpinControler.thisObj.OnClickAutoClose();
							m_autoButton.gameObject.SetActive(false);
						}
					}
					m_Chippanel.SetActive(false);
				}

				// If submission throws, every bet button is zeroed and the chips under
				// CoinInstancesContainer are destroyed. Globals.TotalBet keeps its value.
				try
				{
					if (SceneManager.GetActiveScene().name != "ARoulette") {
						m_TierImage.transform.GetComponent<Button>().enabled = false;
						m_TierImage.transform.GetComponent<Image>().raycastTarget = false;
					}
					string drtype =
						System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
					
					Client.clientObj.Submit_Data(this.gameObject);
				}
				catch (Exception)
				{
					MessageBox.Show("Bet Not Placed... ");

					for (int i = 0; i < BetButtonsChilds.Length; i++)
					{
						BetButtonsChilds[i].CurrentBet = 0;
					}

					for (int i = 0;
						i < CoinInstancesContainer.GetComponent<Transform>().childCount;
						i++)
					{
						// Destroy takes effect at the end of the frame, so childCount stays the
						// same during the loop and every child is visited.
						Destroy(CoinInstancesContainer.GetComponent<Transform>()
							.GetChild(i).gameObject);
					}
				}

				Globals.timerBetPlaced = true;
			}
			Globals.boolInteractable = false;
		}
		else if (Globals.TotalBet == (float)0)
		{
			Globals.Server_Error = " Please Place Bet ";
			MessageBox.Show(Globals.Server_Error);
		}
	}

	/// <summary>
	/// Rebuilds objLastBet from scratch as up to 207 rows of 18 columns, one row for each bet
	/// button with a non-zero bet. A button with tupple 2, gameObjectArray {5, 8} and bet 10
	/// becomes tupple 2, nballs row {5, 8, then sixteen -1}, and nbet 10. A tupple above 18, or
	/// more than 207 bets, goes past the arrays and throws.
	/// </summary>
	private void createLastBet()
	{
		Globals.objLastBet.tupple = new int[207];
		Globals.objLastBet.nballs = new int[207, 18];
		Globals.objLastBet.nbet = new int[207];
		Globals.objLastBet.total = 0;
		int totButtons = BetButtonsChilds.Length + 41;
		int j = 0;
		for (int i = 0; i < totButtons; i++)
		{
			// Only indexes below BetButtonsChilds.Length are read, so the extra 41 iterations add
			// no rows.
			if (i < BetButtonsChilds.Length && BetButtonsChilds[i].CurrentBet != 0)
			{
				Globals.objLastBet.tupple[Globals.objLastBet.total] =
					BetButtonsChilds[i].tupple;
				for (j = 0; j < BetButtonsChilds[i].tupple; j++)
				{
					Globals.objLastBet.nballs[Globals.objLastBet.total, j] =
						BetButtonsChilds[i].gameObjectArray[j];
				}
				for (; j < 18; j++)
				{
					Globals.objLastBet.nballs[Globals.objLastBet.total, j] = -1;
				}
				Globals.objLastBet.nbet[Globals.objLastBet.total] =
					BetButtonsChilds[i].CurrentBet;
				Globals.objLastBet.total++;
			}
		}
	}

	/// <summary>
	/// The buttons under CanvasMain are re-enabled whatever boolInteractable is. On mobile European
	/// tables this is skipped while the auto-spin window is open. The rest runs only when
	/// boolInteractable is true: it clears bets, chips, the win and loose lists and the undo
	/// stacks, then restores the betting controls when auto spin is idle.
	/// </summary>
	public void Reset()
	{
		Button[] buttons = GameObject.Find("CanvasMain").GetComponent<Canvas>().GetComponentsInChildren<Button>();

		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
		}

		if (Globals.isMobile &&!Globals.isAmericanRoullete) {
			if (!AutoSpinControler.thisObj.window.activeSelf) {
				foreach (Button obj in buttons) {
					obj.interactable = true;
				}
			}
		} else {
			foreach (Button obj in buttons) {
				obj.interactable = true;
			}
		}

		if (Globals.boolInteractable)
		{
			Globals.IsDoublePlay = false;
			Globals.TotalBet = (float)0;
			objPlay.GetComponent<Button>().interactable = false;
			Globals.timerBetPlaced = false;
			deleteBetToggle.isOn = false;
			DeleteBetFlag = false;
			if (StopBall.tempObjTrophy != null)
			{
				StopBall.tempObjTrophy.SetActive(false);
				if (Globals.isMobile && !Globals.isAmericanRoullete) {
					StopBall.m_stopBall.M_canvasTrophy.SetActive(false);
				}
			}
			if (StopBallPostion.tempObjTrophy != null)
			{
				StopBallPostion.tempObjTrophy.SetActive(false);
			}

			recordedBetButton = null;
			recordedChipValue = 0;
			Globals.m_winObj.Clear();
			Globals.m_looseObj.Clear();
			for (int i = 0; i < BetButtonsChilds.Length; i++)
			{
				BetButtonsChilds[i].CurrentBet = 0;
			}

			if (SceneManager.GetActiveScene().name != "ARoulette") {
				for (int i = 0; i < m_betsTierschild.GetComponent<Transform>().childCount; i++) {
					m_betsTierschild.transform.GetChild(i).GetComponent<ButtonMouseEvent>()
						.CurrentBet = 0;
				}
			}


			for (int i = 0; i < CoinInstancesContainer.GetComponent<Transform>().childCount; i++)
			{
				Destroy(CoinInstancesContainer.GetComponent<Transform>()
					.GetChild(i).gameObject);
			}
			if (Globals.isMobile && !Globals.isAmericanRoullete) {
				// The loops start at index 1 on mobile and at index 3 on desktop outside
				// ARoulette. The first one or three children of TierImage are kept and only the
				// chips added later are destroyed.
				for (int j = 1; j < GameObject.Find("TierImage").GetComponent<Transform>().childCount; j++) {
					Destroy(
					GameObject.Find("TierImage").GetComponent<Transform>().GetChild(j).gameObject);
				}
			} else if (!Globals.isMobile ||
					Globals.isAmericanRoullete) {
				if (SceneManager.GetActiveScene().name != "ARoulette") {
					for (int j = 3; j < GameObject.Find("TierImage").GetComponent<Transform>().childCount; j++) {
						Destroy(
							GameObject.Find("TierImage").GetComponent<Transform>().GetChild(j)
								.gameObject);
					}
				}
			}
			if (!Globals.isMobile ||
			    Globals.isAmericanRoullete) {
				for (int i = 0; i < WinCoinInstancesContainer.GetComponent<Transform>().childCount; i++)
				{
					Destroy(WinCoinInstancesContainer.GetComponent<Transform>()
						.GetChild(i).gameObject);
				}
				if (SceneManager.GetActiveScene().name != "ARoulette") {
					for (int i = 1;
						i < GameObject.Find("TierImageDesktop").GetComponent<Transform>().childCount;
						i++) {
						Destroy(GameObject.Find("TierImageDesktop").GetComponent<Transform>().GetChild(i)
							.gameObject);
					}
				}
				// The win-chip container is moved under the same parent as the bet-chip container
				// before CopyTransform, so copying local values lines them up on screen.
				WinCoinInstancesContainer.transform.SetParent(CoinInstancesContainer.transform.parent);
				CopyTransform(WinCoinInstancesContainer.transform,
					CoinInstancesContainer.transform);
			}

			CoinInstances.Clear();

			// All three undo stacks are cleared together, because Undone pops them in step.
			Globals.StackTag.Clear();
			Globals.stackUndo.Clear();
			Globals.stackUndoVal.Clear();

			m_undo.interactable = false;
			m_reset.interactable = false;
			deleteBetToggle.interactable = false;

			// The betting controls come back only when auto spin is idle (spin is 0). During an
			// auto-spin run they stay as Play left them.
			if (AutoSpinControler.thisObj != null)
			{
				if (AutoSpinControler.thisObj.spin == 0)
				{
					m_lastbeButtont.gameObject.SetActive(true);
					m_lastbeButtont.interactable = isLastBetAvailable();
					if (SceneManager.GetActiveScene().name != "ARoulette") {
						m_reset.gameObject.SetActive(true);
					} else if (SceneManager.GetActiveScene().name == "ARoulette") {
						// In ARoulette, the reset button stays hidden while zoomed with the
						// zoom-in button hidden.
						if ((m_roulMainScript.ZoomInButton.gameObject.activeSelf == false) &&
						    (Globals.IsZoomArRoulette == true)) {
							m_reset.gameObject.SetActive (false);
						} else {
							m_reset.gameObject.SetActive (true);
						}
					}
					m_doubleUp.gameObject.SetActive(false);
					m_doubleUp.interactable = false;
					m_autoButton.gameObject.SetActive(true);
					m_undo.gameObject.SetActive(true);
					deleteBetToggle.gameObject.SetActive(true);
					((Selectable)TopLeftCamera.topLeftCameraObject.exitGameButton)
						.interactable = true;
					autoInputField.interactable = true;
					if (drtype[0] == 'O') {
						objPlay.gameObject.SetActive(true);
					}
					m_Chippanel.SetActive(true);
					if (AutoSpinControler.thisObj != null)
					{
						if (AutoSpinControler.thisObj.spin == 0)
						{
							m_autoButton.interactable = true;
							AutoSpinControler.thisObj.start.interactable = true;
						}
						else
						{
							AutoSpinControler.thisObj.stop.interactable = true;
						}
					}
					LineRendering[] lineObjs = m_roulMainScript.BetButtons.GetComponentsInChildren<LineRendering>();
					foreach (LineRendering lineObj in lineObjs)
					{
						lineObj.GetComponent<LineRendering>().enabled = true;
					}
				}
			}
				if (Coin != null) {
					Coin.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				}
				Globals.TotalBet = (float)0;
				Globals.TotalWin = (float)0;
				winamouttext.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
				// This line needs AutoSpinControler.thisObj to exist, since it is read here
				// without the null check used above.
				AutoSpinControler.thisObj.loop = false;
			if (Globals.isMobile && !Globals.isAmericanRoullete) {
				if (m_roulMainScript.TierZoomBoolVal == true ||
				    m_roulMainScript.m_sideMenu.activeSelf == true) {
					// Reset may have re-enabled line rendering above. While the tier view or the
					// side menu is open, the first 157 bet buttons are switched off again, which
					// needs BetButtonsChilds to hold at least 157 entries.
					for (var i = 0; i < 157; i++) {
						BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = false;
					}
				}
			} else if (m_roulMainScript.TierZoomBoolVal == true) {
				for (var i = 0; i < 157; i++) {
					BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = false;
				}
			}			
		}
	}

	/// <summary>
	/// Acts only while boolInteractable is true. Each chip must have a child named "Overlay", or
	/// Find returns null and the call throws.
	/// </summary>
	public void DeleteBetEventHandler(bool flag)
	{
		if (Globals.boolInteractable)
		{
			for (int i = 0; i < CoinInstances.Count; i++)
			{
				CoinInstances[i].transform.Find("Overlay").gameObject.SetActive(flag);
			}
		}
	}

	/// <summary>
	/// Setting isOn to false first runs the toggle listener, which hides the overlays. The three
	/// stacks are popped together, so StackTag must be as deep as the other two. A non-null button
	/// undoes one chip placement, and a null button undoes a whole LastBet or DoubleUp replay.
	/// </summary>
	public void Undone()
	{
		deleteBetToggle.isOn = false;
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
		}
		if (Globals.boolInteractable)
		{
			if (Globals.stackUndo.Count > 0 && Globals.stackUndoVal.Count > 0)
			{
				recordedBetButton = Globals.stackUndo.Pop();
				recordedChipValue = Globals.stackUndoVal.Pop();
				var tag = Globals.StackTag.Pop();

				if ((recordedBetButton != null) && (recordedChipValue != 0))
				{
					// If the bet is still above zero after the subtraction, the chip's image and
					// label are updated to the new amount, or a chip is created when the spot has
					// none. At zero or below, the bet is pinned to 0 and the chip leaves the
					// loose, win and CoinInstances lists before it is destroyed.
					recordedBetButton.CurrentBet = recordedBetButton.CurrentBet - recordedChipValue;
					Globals.TotalBet -= recordedChipValue;
					if (recordedBetButton.CurrentBet > 0)
					{
						GameObject tempChipOb =
							recordedBetButton.getGameObjectToBeInstantiated();
						if ((bool)recordedBetButton.instance)
						{
							recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite =
							tempChipOb.transform.Find("ChipImage").GetComponent<Image>().sprite;
							recordedBetButton.instance.transform.GetComponentInChildren<Text>().text =
								Globals.GetCoinAmount(recordedBetButton.CurrentBet);
						}
						else
						{
							recordedBetButton.instance =
								recordedBetButton.Instantiation(tempChipOb);
							if (recordedBetButton.instance != null)
							{
								if (recordedBetButton.tag == "TiersGroup") {
									if (Globals.isMobile && !Globals.isAmericanRoullete) {
										recordedBetButton.instance.transform.SetParent(
										GameObject.Find("TierImage").transform, false);
									}
								} else if (Globals.isMobile && !Globals.isAmericanRoullete) {
									recordedBetButton.instance.transform.SetParent(coinInstancesContainer.transform, false);
								} else {
									recordedBetButton.instance.transform.SetParent(coinInstancesContainer.transform);
								}
								
								recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite =
									tempChipOb.transform.Find("ChipImage").GetComponent<Image>().sprite;
								recordedBetButton.instance.transform.GetComponentInChildren<Text>().text =
									Globals.GetCoinAmount(recordedBetButton.CurrentBet);

								CoinInstances.Add(recordedBetButton.instance);
								//--------------Loose Objects-------//

								Globals.LooseObjs obj;
								obj.m_sped = recordedBetButton.m_looseSpeed;
								obj.LooseObj = recordedBetButton.instance;
								Globals.m_looseObj.Add(obj);
								//---------------looseObjects------//
							}
						}
					}
					else
					{
						recordedBetButton.CurrentBet = 0;
					for (int i = 0; i < Globals.m_looseObj.Count; i++)
					{
						if(Globals.m_looseObj[i].LooseObj == recordedBetButton.instance)
						{
							Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
						}
					}
					for (int i = 0; i < Globals.m_winObj.Count; i++)
					{
						if (Globals.m_winObj[i].WinObj == recordedBetButton.instance)
						{
							Globals.m_winObj.Remove(Globals.m_winObj[i]);
						}
					}
						CoinInstances.Remove(recordedBetButton.instance);
						Destroy(recordedBetButton.instance);
						recordedBetButton.instance = null;
					}

					// An undone tier bet is also taken off its member spots. For any name other
					// than the four listed, the name is split on '-' and each part is found by
					// name and loses value / 5. For example, 50 on "1-2-3" takes 10 from each of
					// "1", "2" and "3". Integer division drops remainders, and a part with no
					// ButtonMouseEvent throws.
					if (tag == "TiersGroup")
					{
						if (recordedBetButton.name != "5-8-10-11-13-16-23-24-27-30-33-36" &&
							recordedBetButton.name != "6-9-14-17-17-20-31-34-1" &&
							recordedBetButton.name !=
							"0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35" &&
							recordedBetButton.name != "0-3-12-15-32-35-26")
						{
							string[] tierbetbutton = recordedBetButton.name.Split('-');
							foreach (string buttonData in tierbetbutton)
							{
								UndoTierBet (GameObject.Find (buttonData).GetComponent<ButtonMouseEvent> (),
									recordedChipValue / 5);
							}

						}
						else if (recordedBetButton.name == "5-8-10-11-13-16-23-24-27-30-33-36")
						{
							string[] buttonObjs =
							{
								"5-8", "10-11", "13-16", "23-24", "27-30",
								"33-36"
							};
							foreach (string buttonData in buttonObjs)
							{
								UndoTierBet (GameObject.Find (buttonData).GetComponent<ButtonMouseEvent> (),
									recordedChipValue / 6);
							}
						}
						else if (recordedBetButton.name == "6-9-14-17-17-20-31-34-1")
						{
							string[] buttonObjs =
							{
								"1", "6-9", "17-20", "14-17", "31-34"
							};
							foreach (string buttonData in buttonObjs)
							{
								UndoTierBet (GameObject.Find (buttonData).GetComponent<ButtonMouseEvent> (),
									recordedChipValue / 5);
							}
						}
						else if (recordedBetButton.name ==
							"0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35")
						{
							string[] buttonObjs =
							{
								"4-7", "12-15", "18-21", "19-22", "32-35", "0-2-3",
								"0-2-3", "25-26-28-29", "25-26-28-29"
							};
							foreach (string buttonData in buttonObjs)
							{
								UndoTierBet (GameObject.Find (buttonData).GetComponent<ButtonMouseEvent> (),
									recordedChipValue / 9);
							}
						}
						else if (recordedBetButton.name == "0-3-12-15-32-35-26")
						{
							string[] buttonObjs =
							{
								"26", "0-3", "12-15", "32-35"
							};
							foreach (string buttonData in buttonObjs)
							{
								UndoTierBet (GameObject.Find (buttonData).GetComponent<ButtonMouseEvent> (),
									recordedChipValue / 4);
							}
						}
					}
					recordedChipValue = 0;
				}
				else
				{
					// This branch handles the null-button entries pushed by LastBet (1) and
					// DoubleUp (2). Each recorded row loses its current bet divided by that value:
					// after LastBet, 10 / 1 removes the whole 10. Every row must still resolve to
					// a button, and a zero value would divide by zero.
					var lastChipVarl = recordedChipValue;
					for (int i = 0; i < Globals.objLastBet.total; i++)
					{
						string bets = string.Empty;
						for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++)
						{
							if (Globals.objLastBet.nballs[i, j] != -1)
							{
								bets += Globals.objLastBet.nballs[i, j].ToString();
								if ((j < Globals.objLastBet.nballs.GetLength(1) - 1) &&
									Globals.objLastBet.nballs[i, j + 1] != -1)
								{
									bets += "-";
								}
							}
						}

						GameObject obj = GameObject.Find("BetButtons/" + bets);
						if (obj == null)
						{
							obj = GameObject.Find("TiersButtons/" + bets);
						}
						recordedBetButton = obj.GetComponent<ButtonMouseEvent>();
						recordedChipValue = recordedBetButton.CurrentBet / lastChipVarl;

						if ((recordedBetButton != null) && (recordedChipValue != 0))
						{
							recordedBetButton.CurrentBet = recordedBetButton.CurrentBet -
														   recordedChipValue;
							Globals.TotalBet -= recordedChipValue;
							if (recordedBetButton.CurrentBet > 0)
							{
								GameObject tempChipOb = recordedBetButton.getGameObjectToBeInstantiated();
								recordedBetButton.instance.transform.Find("ChipImage").GetComponent<Image>().sprite =
                                    tempChipOb.transform.Find("ChipImage").GetComponent<Image>().sprite;
                                recordedBetButton.instance.transform.GetComponentInChildren<Text>().text =
									Globals.GetCoinAmount(recordedBetButton.CurrentBet);
							}
							else
							{
								recordedBetButton.CurrentBet = 0;
								//---------------Loose Objects---------------//
								for (int k = 0; k < Globals.m_looseObj.Count; k++)
								{
									if (Globals.m_looseObj[k].LooseObj == recordedBetButton.instance)
									{
										Globals.m_looseObj.Remove(Globals.m_looseObj[k]);
									}
								}
								for (int l = 0; l < Globals.m_winObj.Count; l++)
								{
									if (Globals.m_winObj[l].WinObj == recordedBetButton.instance)
									{
										Globals.m_winObj.Remove(Globals.m_winObj[l]);
									}
								}
								//----------------Loose Obejcts------------------//
								CoinInstances.Remove(recordedBetButton.instance);
								Destroy(recordedBetButton.instance);
								recordedBetButton.instance = null;
							}
						}
					}
				}
			}
			// An empty undo history also unchecks the delete-bet toggle.
			if (Globals.stackUndo.Count == 0)
			{
				deleteBetToggle.isOn = false;
			}
			// With no chips left, the controls return to the pre-bet state: last bet is shown if
			// one exists, and double-up, undo, reset, delete and Play are disabled.
			if (Globals.TotalBet == (float)0)
			{
				m_lastbeButtont.gameObject.SetActive(true);
				m_doubleUp.gameObject.SetActive(false);
				m_doubleUp.interactable = false;
				m_lastbeButtont.interactable = isLastBetAvailable();
				deleteBetToggle.isOn = false;
				m_undo.interactable = false;
				m_reset.interactable = false;
				deleteBetToggle.interactable = false;
				objPlay.GetComponent<Button>().interactable = false;
			}
		}
	}

	/// <summary>
	/// Takes one share off a member spot of a tier bet, using the same rules as Undone's
	/// single-spot branch. A newly created chip for a "TiersGroup" spot is reparented to
	/// "TierImage" only on mobile European tables; elsewhere it keeps the parent Instantiation
	/// gives it.
	/// </summary>
	public void UndoTierBet(ButtonMouseEvent recordedBetButtonNew, int recordedChipValue1)
	{
		recordedBetButtonNew.CurrentBet = recordedBetButtonNew.CurrentBet - recordedChipValue1;
		if (recordedBetButtonNew.CurrentBet > 0)
		{
			GameObject tempChipOb =
							recordedBetButtonNew.getGameObjectToBeInstantiated();
			if ((bool)recordedBetButtonNew.instance)
			{
				recordedBetButtonNew.instance.transform.Find("ChipImage").GetComponent<Image>().sprite =
			tempChipOb.transform.Find("ChipImage").GetComponent<Image>().sprite;
				recordedBetButtonNew.instance.transform.GetComponentInChildren<Text>().text =
					Globals.GetCoinAmount(recordedBetButtonNew.CurrentBet);
			}
			else
			{
				recordedBetButtonNew.instance =
								recordedBetButtonNew.Instantiation(tempChipOb);
				if (recordedBetButtonNew.instance != null)
				{
					if (recordedBetButtonNew.tag == "TiersGroup") {
						if (Globals.isMobile && !Globals.isAmericanRoullete) {
							recordedBetButtonNew.instance.transform.SetParent(
							GameObject.Find("TierImage").transform, false);
						}
					} else if (Globals.isMobile && !Globals.isAmericanRoullete) {
						recordedBetButtonNew.instance.transform.SetParent(coinInstancesContainer.transform, false);
					} else {
						recordedBetButtonNew.instance.transform.SetParent(coinInstancesContainer.transform);
					}
					
					recordedBetButtonNew.instance.transform.Find("ChipImage").GetComponent<Image>().sprite =
						tempChipOb.transform.Find("ChipImage").GetComponent<Image>().sprite;
					recordedBetButtonNew.instance.transform.GetComponentInChildren<Text>().text =
						Globals.GetCoinAmount(recordedBetButtonNew.CurrentBet);
					CoinInstances.Add(recordedBetButtonNew.instance);

					//---------------------Loose Objects-----------------//
					Globals.LooseObjs obj;
					obj.m_sped = recordedBetButtonNew.m_looseSpeed;
					obj.LooseObj = recordedBetButtonNew.instance;
					Globals.m_looseObj.Add(obj);
					//---------------------Loose Objects-----------------//
				}
			}
		}
		else
		{
			recordedBetButtonNew.CurrentBet = 0;

			//---------------------Loose Objects--------------//
			for (int i = 0; i < Globals.m_looseObj.Count; i++)
			{
				if (Globals.m_looseObj[i].LooseObj == recordedBetButtonNew.instance)
				{
					Globals.m_looseObj.Remove(Globals.m_looseObj[i]);
				}
			}
			for (int i = 0; i < Globals.m_winObj.Count; i++)
			{
				if (Globals.m_winObj[i].WinObj == recordedBetButtonNew.instance)
				{
					Globals.m_winObj.Remove(Globals.m_winObj[i]);
				}
			}
			//------------------------------------------------//
			CoinInstances.Remove(recordedBetButtonNew.instance);
			Destroy(recordedBetButtonNew.instance);
			recordedBetButtonNew.instance = null;
		}
	}

	/// <summary>
	/// Replays the recorded bet from objLastBet, which stays null until createLastBet has run. With
	/// auto spin idle, the table is cleared first, so each spot's bet is set to the recorded amount
	/// rather than added to it. A validation pass runs before anything is placed, and the whole
	/// replay is pushed as one undo entry.
	/// </summary>
	public void LastBet()
	{
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
		}
		if (Globals.objLastBet.nballs == null) {
			Globals.Server_Error = "No Last Bet Available!!";
			MessageBox.Show (Globals.Server_Error);
			return;
		}
		if (AutoSpinControler.thisObj != null) {
			if (AutoSpinControler.thisObj.spin == 0) {
				Reset ();
			}
		}
		if (StopBall.tempObjTrophy != null) {
			StopBall.tempObjTrophy.SetActive (false);
			if (Globals.isMobile && !Globals.isAmericanRoullete) {
				StopBall.m_stopBall.M_canvasTrophy.SetActive(false);
			}
		}
		Globals.TotalWin = (float)0;
		int TotalRecordedBet = 0;
		if (Globals.boolInteractable)
		{
			int i = 0;
			for (i = 0; i < Globals.objLastBet.total; i++)
			{
				string bets_nballs = string.Empty;

				for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++)
				{
					if (Globals.objLastBet.nballs[i, j] != -1)
					{
						bets_nballs += Globals.objLastBet.nballs[i, j].ToString();
						if ((j < Globals.objLastBet.nballs.GetLength(1) - 1) &&
							Globals.objLastBet.nballs[i, j + 1] != -1)
						{
							bets_nballs += "-";
						}
					}
				}
				GameObject obj = GameObject.Find("BetButtons/" + bets_nballs);
				if (obj == null)
				{
					obj = GameObject.Find("TiersButtons/" + bets_nballs);
				}
				if (obj != null)
				{
					recordedBetButton = obj.GetComponent<ButtonMouseEvent>();
					if (Globals.objLastBet.nbet[i] != 0)
					{
						recordedChipValue = Globals.objLastBet.nbet[i];
						TotalRecordedBet += recordedChipValue;
						// The running total is checked row by row, so the message appears at the
						// first row where the sum passes the balance, and nothing has been placed
						// at that point.
						if (TotalRecordedBet > Globals.UserMoney)
						{
							Globals.Server_Error = "Low Points!!";
							MessageBox.Show(Globals.Server_Error);
							return;
						}
						// The long tier name skips the server-side check. For other spots, a
						// recorded 20 with a previous 10 against an upperlimit of 25 gives 30 > 25
						// and stops with the message.
						if ((obj.name != "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35"))
						{
							PreviousBetIndex = RouletteManager.roulette_index(Globals.objLastBet.tupple[i],
														recordedBetButton.gameObjectArray);
						}
						else
						{
							PreviousBetIndex = -1;
						}
						if (PreviousBetIndex != -1)
						{
							PreviousBet =
						RouletteManager.RouletteBets[PreviousBetIndex];
							if ((recordedChipValue + PreviousBet) >
								recordedBetButton.upperlimit)
							{
								Globals.Server_Error = "You reached Your UpperLimit in  " +
													   ButtonMouseEvent.getTag(
														   Globals.objLastBet.tupple[i]);
								MessageBox.Show(Globals.Server_Error);
								return;
							}
						}
					}
				}
			}
			if (TotalRecordedBet <= Globals.UserMoney)
			{
				// The Play button stays disabled while the tier view is zoomed in.
				if ((AutoSpinControler.thisObj == null) || AutoSpinControler.thisObj.spin == 0) {
					m_lastbeButtont.gameObject.SetActive (false);
					m_lastbeButtont.interactable = isLastBetAvailable ();
					if(TierZoomBoolVal == false){
						objPlay.GetComponent<Button> ().interactable = true;
					}
					m_doubleUp.gameObject.SetActive (true);
					m_doubleUp.interactable = true;
				}

				// The validation loop returns instead of breaking, so i always equals total when
				// this line is reached.
				if (i == Globals.objLastBet.total)
				{

					i = 0;
					for (i = 0; i < Globals.objLastBet.total; i++)
					{
						string bets_nballs = string.Empty;
						for (int j = 0; j < Globals.objLastBet.nballs.GetLength(1); j++)
						{
							if (Globals.objLastBet.nballs[i, j] != -1)
							{
								bets_nballs += Globals.objLastBet.nballs[i, j].ToString();
								if ((j < Globals.objLastBet.nballs.GetLength(1) - 1) &&
									Globals.objLastBet.nballs[i, j + 1] != -1)
								{
									bets_nballs += "-";
								}
							}
						}

						bool normalBetFlag = true;
						GameObject obj = GameObject.Find("BetButtons/" + bets_nballs);
						if (obj == null)
						{
							obj = GameObject.Find("TiersButtons/" + bets_nballs);
							normalBetFlag = false;
						}

						if (obj != null)
						{
							recordedBetButton = obj.GetComponent<ButtonMouseEvent>();
							recordedChipValue = Globals.objLastBet.nbet[i];

							if ((recordedBetButton != null) && (recordedChipValue != 0))
							{
								recordedBetButton.CurrentBet = recordedChipValue;
								Globals.TotalBet += recordedChipValue;
								if (recordedBetButton.CurrentBet >= 0)
								{
									recordedBetButton.instance =
										recordedBetButton.Instantiation(recordedBetButton
											.getGameObjectToBeInstantiated());
									if (recordedBetButton.instance != null)
									{
										if (!Globals.isMobile ||
											Globals.isAmericanRoullete) {
											if (normalBetFlag == false) {
												recordedBetButton.instance.transform.SetParent(
													GameObject.Find("TierImage").transform);
											} else {
												recordedBetButton.instance.transform.SetParent(
													coinInstancesContainer.transform);
												recordedBetButton.instance.transform.localScale=new Vector3(1,1,1);
											}
										} else {
											if (normalBetFlag == false) {
												recordedBetButton.instance.transform.SetParent(
													GameObject.Find("TierImage").transform,
													false);
											} else {
												recordedBetButton.instance.transform.SetParent(
													coinInstancesContainer.transform, false);
											}
										}

										recordedBetButton.instance.transform
											.GetComponentInChildren<Text>().text =
											Globals.GetCoinAmount(recordedBetButton.CurrentBet);
									CoinInstances.Add(recordedBetButton.instance);

									//------------------Loose_Objects------------------//
									Globals.LooseObjs objLooseObj;
									objLooseObj.m_sped = recordedBetButton.m_looseSpeed;
									objLooseObj.LooseObj = recordedBetButton.instance;
									Globals.m_looseObj.Add(objLooseObj);
									//------------------Loose_Objects------------------//	
								}
								}
							}
						}
					}
					Globals.StackTag.Push(this.gameObject.tag);
					Globals.stackUndo.Push(null);
					// Undone divides each spot's bet by this 1, which removes the replayed amount
					// whole.
					Globals.stackUndoVal.Push(1);
					m_undo.interactable = true;
					m_reset.interactable = true;
					deleteBetToggle.interactable = true;
					Globals.IsDoublePlay = true;
				}
				else
				{
					Globals.Server_Error = "You reached Your UpperLimit in  " + recordedBetButton.gameObject.tag;
					MessageBox.Show(Globals.Server_Error);
				}
			}
			else
			{
				Globals.Server_Error = "Low Points!!";
				MessageBox.Show(Globals.Server_Error);
			}
		}
	// Reset may have turned line rendering back on. On mobile it is switched off again for the
	// first 157 buttons while the tier view or the side menu is open.
	if (Globals.isMobile && !Globals.isAmericanRoullete) {
		if (m_roulMainScript.TierZoomBoolVal == true ||
			m_roulMainScript.m_sideMenu.activeSelf) {
			for (var i = 0; i < 157; i++) {
				BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = false;
			}
		}
	}
	}

	/// <summary>
	/// Runs on every GUI event. Desktop and American tables show the payout line in
	/// m_ShowToolTipText, and tooltipTxt holds five lines in the form "Payout : &lt;ratio&gt;",
	/// "Bet : &lt;bet&gt;", "Pays : &lt;pays&gt;", "Min : &lt;min&gt;", "Max : &lt;max&gt;".
	/// </summary>
	private void OnGUI()
	{
		GUI.skin = myGUI;
		if (showTooltip)
		{
			Rect pos = new Rect((int)250, (int)0, 200, 200);
			if (!Globals.isMobile ||
			    Globals.isAmericanRoullete) {
				m_ShowToolTipText.text = "Payout : " + toolTipPayoutsRatio;
			}
			tooltipTxt = "Payout : " + toolTipPayoutsRatio + "\nBet : " + toolTipBet.ToString() +
						 "\nPays : " + toolTipPays.ToString() +
						 "\nMin : " + toolTipMinBet.ToString() +
						 "\nMax : " + toolTipMaxBet.ToString();
		}
	}

	/// <summary>
	/// Returns true once objLastBet has at least one row, and logs the count on each call.
	/// </summary>
	public bool isLastBetAvailable()
	{
		print("Globals.objLastBet.total = " + Globals.objLastBet.total);
		if (Globals.objLastBet.total == 0)
			return false;
		return true;
	}

	public GameObject m_sideMenu;

	/// <summary>
	/// The side menu covers the table, so line rendering is turned off on the first 157 bet
	/// buttons. The mobile chip scheme is pushed on the first call only, because m_instancontrol is
	/// cleared on any platform.
	/// </summary>
	public void OpenSidePAge()
	{
		m_sideMenu.SetActive(true);
		GameObject obj = GameObject.Find("ChipPanel");
		if (m_instancontrol) {
			if (Globals.isMobile && !Globals.isAmericanRoullete) {
				obj.GetComponent<MobileChipScript>().PlaySchemeUpdate(Globals.currentGameLevel);
			}
		m_instancontrol = false;
		}

		for (var i = 0; i < 157; i++) {

			BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = false;
		}


	}

	/// <summary>
	/// True between zoomInTier and zoomOutTier. While it is set, Reset and LastBet keep line
	/// rendering off and LastBet leaves Play disabled.
	/// </summary>
	public bool TierZoomBoolVal;
	public Animator m_TierAnim;
	public GameObject m_betsTierschild;
	public Image m_tierMaskImage;
	private bool m_instancontrol;

	public Animator m_RouletteGameobjZoom;

	/// <summary>
	/// Opens the tier view: table highlights and Play are turned off, the animator integer is set
	/// to 1 (its parameter name differs between mobile European and other tables), and clicks move
	/// from the TierImage button to its tier-group children.
	/// </summary>
	public void zoomInTier()
	{
		for (var i = 0; i < 157; i++) {
			BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = false;
		}
		TierZoomBoolVal = true;
		objPlay.GetComponent<Button> ().interactable = false;
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			m_TierAnim.SetInteger ("New Int", 1);
		} else {
			m_TierAnim.SetInteger ("DesktopTierAnim", 1);
		}
		m_tierMaskImage.gameObject.SetActive (true);
		m_zoomoutbutt.gameObject.SetActive (true);
		m_TierImage.transform.GetComponent<Button> ().enabled = false;
		m_TierImage.transform.GetComponent<Image> ().raycastTarget = false;

		for(int i = 0; i < m_betsTierschild.transform.childCount; i++) {
			if (m_betsTierschild.transform.GetChild(i).tag == "TiersGroup") {
				m_betsTierschild.transform.GetChild(i).GetComponent<Button>().enabled = true;
				m_betsTierschild.transform.GetChild(i).GetComponent<Image>().raycastTarget = true;
			}
		}
	}
	/// <summary>
	/// Reverses zoomInTier and sets the animator integer to 2. Play is re-enabled only when bets
	/// are on the table and the auto-spin window is closed, which needs AutoSpinControler.thisObj
	/// to exist. On mobile, line rendering stays off while the side menu is open.
	/// </summary>
	public void zoomOutTier()
	{
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			if (m_sideMenu.activeSelf == false) {
				for (var i = 0; i < 157; i++) {
					BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = true;
				}
			}
		} else {
			for (var i = 0; i < 157; i++) {
				BetButtonsChilds [i].GetComponent<LineRendering> ().enabled = true;
			}
		}
		TierZoomBoolVal = false;

		if (Globals.TotalBet > 0) {
			if (!AutoSpinControler.thisObj.window.activeSelf) {
				objPlay.GetComponent<Button> ().interactable = true;
			}
		}
		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			m_TierAnim.SetInteger ("New Int", 2);
		} else {
			m_TierAnim.SetInteger ("DesktopTierAnim", 2);
		}
		m_tierMaskImage.gameObject.SetActive (false);
		m_zoomoutbutt.gameObject.SetActive (false);
		m_TierImage.transform.GetComponent<Button> ().enabled = true;
		m_TierImage.transform.GetComponent<Image> ().raycastTarget = true;
		for (int i = 0; i < m_betsTierschild.transform.childCount; i++) {
			if (m_betsTierschild.transform.GetChild (i).tag == "TiersGroup") {
				m_betsTierschild.transform.GetChild (i).GetComponent<Button> ().enabled = false;
				m_betsTierschild.transform.GetChild (i).GetComponent<Image> ().raycastTarget = false;
			}
		}
	}

	public GameObject ZoomOutButton;
	public Transform TableGameobject, CoinElement;
	public Transform ZoomInTable, ChipPanelToZoom, ZoomOutTable, ChipPanelToZoomout, 
	doubleandprevbtnzoom , doubleandprevbtnzoomoff,  historyzoom, historyzoomoff,
	CanclebetZoom, CanclebetZoomoff;
	public Camera ToMiddleCamera;
	public Button ZoomInButton, ZoomTableButton;
	public GameObject BottomPannel;
	public Toggle ToggleToZoom;

	/// <summary>
	/// Ignored when drtype contains "F" and the Seconds part of timeRemaining is 5 or less, or
	/// while the first image mask is active. It does not move the table itself: off, it shows the
	/// zoom-in button with sprite 0; on, it zooms out and shows sprite 1. Then the flag is flipped.
	/// </summary>
	public void ZoomTableImage()
	{
		if (Globals.timeRemaining.Seconds <= 5 &&
			drtype.Contains("F")) {
			return;
		}
		if (m_imageMasks[0].activeSelf) {
			return;
		}
		if (Globals.IsZoomArRoulette == false) {
			ZoomTableButton.GetComponent<Image> ().sprite = ZoomButtonImage[0];
			ZoomInButton.gameObject.SetActive (true);
		} 
		if (Globals.IsZoomArRoulette == true) {
			ZoomOutTabelARoulette ();

			ZoomTableButton.GetComponent<Image> ().sprite = ZoomButtonImage[1];
			ZoomInButton.gameObject.SetActive (false);
		}
		Globals.IsZoomArRoulette = !Globals.IsZoomArRoulette;

	}

	public Sprite[] ZoomButtonImage;

	/// <summary>
	/// Same guards as ZoomTableImage. Each placeholder takes the current position before that
	/// position is overwritten: the table into ZoomOutTable, the toggle into deleteBetToggle1, the
	/// chip panel into ChipPanelToZoomout. That order lets ZoomOutTabelARoulette restore them;
	/// reversing it would save the zoomed values.
	/// </summary>
	public void ZoomInTabelARoulette()
	{
		if (Globals.timeRemaining.Seconds <= 5 &&
			drtype.Contains("F")) {
			return;
		}
		if (m_imageMasks[0].activeSelf) {
			return;
		}
		ZoomOutButton.SetActive (true);
		ZoomOutTable.GetComponent<RectTransform> ().position = TableGameobject.GetComponent<RectTransform> ().position;
		ZoomOutTable.GetComponent<RectTransform> ().sizeDelta = TableGameobject.GetComponent<RectTransform> ().sizeDelta;
		lastbtn.GetComponent<RectTransform> ().position = doubleandprevbtnzoom.GetComponent<RectTransform> ().position;
		doublebtn.GetComponent<RectTransform> ().position = doubleandprevbtnzoom.GetComponent<RectTransform> ().position;
		histroybtn.GetComponent<RectTransform> ().position = historyzoom.GetComponent<RectTransform> ().position;
		cancleBetbtn.SetActive (false);
		TableGameobject.GetComponent<RectTransform> ().position = ZoomInTable.GetComponent<RectTransform> ().position;
		deleteBetToggle1.GetComponent<RectTransform> ().position = deleteBetToggle.GetComponent<RectTransform> ().position;
		deleteBetToggle.GetComponent<RectTransform> ().position = deleteBetToggle123.GetComponent<RectTransform> ().position;

		// The table is stretched 1.4 times vertically. AnchorsToCorners then moves its children's
		// anchors onto their current corners, so they follow the table's new rect.
		TableGameobject.GetComponent<RectTransform>().localScale = new Vector3(1, 1.4f, 1);
		AnchorsToCorners();
		ZoomInButton.transform.gameObject.SetActive (false);
		ChipPanelToZoomout.GetComponent<RectTransform> ().position = CoinElement.GetComponent<RectTransform> ().position;
		CoinElement.GetComponent<RectTransform> ().position = ChipPanelToZoom.GetComponent<RectTransform> ().position;
		CoinElement.transform.GetChild(0).GetChild(1).GetComponent<Transform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);

		if (coinInstancesContainer.transform.childCount > 0) {
			AnchorsToCornersChild ();
		}

		ToMiddleCamera.GetComponent<Camera> ().enabled = false;

	}

	/// <summary>
	/// Restores the placements saved by ZoomInTabelARoulette and resets the table and chip-panel
	/// child scales to 1. It does not flip Globals.IsZoomArRoulette; ZoomTableImage does that.
	/// </summary>
	public void ZoomOutTabelARoulette()
	{
			ZoomOutButton.SetActive (false);
			ZoomInButton.transform.gameObject.SetActive (true);
			TableGameobject.GetComponent<RectTransform> ().position = ZoomOutTable.GetComponent<RectTransform> ().position;
			TableGameobject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			deleteBetToggle.GetComponent<RectTransform> ().position = deleteBetToggle1.GetComponent<RectTransform> ().position;
			AnchorsToCorners ();
			CoinElement.GetComponent<RectTransform> ().position = ChipPanelToZoomout.GetComponent<RectTransform> ().position;
			CoinElement.transform.GetChild (0).GetChild (1).GetComponent<Transform> ().localScale = new Vector3 (1, 1, 1);
			lastbtn.GetComponent<RectTransform> ().position = doubleandprevbtnzoomoff.GetComponent<RectTransform> ().position;
			doublebtn.GetComponent<RectTransform> ().position = doubleandprevbtnzoomoff.GetComponent<RectTransform> ().position;
			cancleBetbtn.SetActive (true);
			histroybtn.GetComponent<RectTransform>().position = historyzoomoff.GetComponent<RectTransform>().position;
			
			if (coinInstancesContainer.transform.childCount > 0) {
				AnchorsToCornersChild ();
			}

			ToMiddleCamera.GetComponent<Camera> ().enabled = true;

	}
	/// <summary>
	/// GetComponentsInChildren includes the table itself and any active descendant. Each rect's
	/// offsets are folded into its anchors as fractions of its parent's size, and the offsets are
	/// then zeroed. With parent width 200, anchorMin.x 0.5 and offsetMin.x -20, the new anchorMin.x
	/// is 0.5 + (-20 / 200) = 0.4. The first entry without a RectTransform or a RectTransform
	/// parent ends the whole method.
	/// </summary>
	public void AnchorsToCorners()
	{
		foreach (var child in TableGameobject.GetComponentsInChildren<Transform>())
		{
			RectTransform t = child as RectTransform;
			RectTransform parent = child.parent as RectTransform;
			if (t == null || parent == null) return;
			Vector2 newAnchorsMin = new Vector2(t.anchorMin.x + t.offsetMin.x / parent.rect.width, t.anchorMin.y + t.offsetMin.y / parent.rect.height);
			Vector2 newAnchorsMax = new Vector2(t.anchorMax.x + t.offsetMax.x / parent.rect.width, t.anchorMax.y + t.offsetMax.y / parent.rect.height);
			t.anchorMin = newAnchorsMin;
			t.anchorMax = newAnchorsMax;
			t.offsetMax = t.offsetMin = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// Applies the same anchor folding to the chip container and its chips, so placed chips keep
	/// their spots when the table moves or scales.
	/// </summary>
	private static void AnchorsToCornersChild()
	{
		foreach (var child in coinInstancesContainer.GetComponentsInChildren<Transform>())
		{
			RectTransform t = child as RectTransform;
			RectTransform parent = child.parent as RectTransform;
			if (t == null || parent == null) return;
			Vector2 newAnchorsMin = new Vector2(t.anchorMin.x + t.offsetMin.x / parent.rect.width, t.anchorMin.y + t.offsetMin.y / parent.rect.height);
			Vector2 newAnchorsMax = new Vector2(t.anchorMax.x + t.offsetMax.x / parent.rect.width, t.anchorMax.y + t.offsetMax.y / parent.rect.height);
			t.anchorMin = newAnchorsMin;
			t.anchorMax = newAnchorsMax;
			t.offsetMax = t.offsetMin = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// Same guards as ZoomTableImage. Sprite 0 is set when IsZoomEuropeanRoulette is false on entry
	/// and sprite 1 when it is true, then the flag is flipped; no layout changes here.
	/// </summary>
	public void EuropieanZoomTableImage()
	{
		if (Globals.timeRemaining.Seconds <= 5 &&
			drtype.Contains("F")) {
			return;
		}
		if (m_imageMasks[0].activeSelf) {
			return;
		}
		if (Globals.IsZoomEuropeanRoulette == false) {
			ZoomTableButton.GetComponent<Image> ().sprite = ZoomButtonImage[0];
		}

		if (Globals.IsZoomEuropeanRoulette == true) {
			ZoomTableButton.GetComponent<Image> ().sprite = ZoomButtonImage[1];
		}
		Globals.IsZoomEuropeanRoulette = !Globals.IsZoomEuropeanRoulette;

	}
}
