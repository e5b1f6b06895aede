/*
 * Runs a counted auto-play session for whichever game is loaded. Start reads the first character
 * of the current game's lt_type code and binds the shared static delegates (play, clear, last bet,
 * last-bet availability) and that game's buttons from its main script. OnClickAuto opens and
 * closes the count window. OnClickAutostart checks the bet, the balance and the count, locks the
 * game's controls and starts the Autostart coroutine. That coroutine repeats rounds until the
 * count runs out, the balance drops below the starting bet, or OnClickAutoStop sets spin to 0. The
 * spin, loop and flag fields are the state these methods share.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoSpinControler : MonoBehaviour
{
	public Button auto;
	public GameObject window;
	public Button start, stop;
	public InputField count;
	public GameObject countDown;
	/// <summary>
	/// Rounds still to play. It is nonzero while a run is active, and OnClickAutoStop sets it to 0
	/// to end the run.
	/// </summary>
	public int spin;
	/// <summary>
	/// While true, Autostart waits in one-second steps, so a round only counts as finished once
	/// this is cleared.
	/// </summary>
	public bool loop;
	/// <summary>
	/// Records whether the count window is open, so OnClickAuto knows whether to open it or close
	/// it.
	/// </summary>
	public bool flag;

	/// <summary>
	/// Bound in Start to the loaded game's methods. It stays null when the game code matches no
	/// case.
	/// </summary>
	public static autoDelegate playObj;
	public static autoDelegate clearObj;
	public static autoDelegate lastbetObj;
	public static isLastBetAvailable LastBetAvailableObj;

	/// <summary>
	/// Total bet captured when a run starts. Every balance check during the run compares against
	/// this value, not the live total.
	/// </summary>
	private float bet;

	public static AutoSpinControler thisObj;
	public delegate void autoDelegate ();
	public delegate bool isLastBetAvailable ();


	/// <summary>
	/// Controls of the loaded game that are locked during a run. Which ones get set depends on the
	/// game case, so some stay null: Keno sets no undo button or delete toggle, and Scratch sets
	/// only spin, history and info.
	/// </summary>
	private Button spinButton;
	private Button clearButton;
	private Button m_doubleUp;
	private Button undoButton;
	private Button historyButton;
	private Button infoButton;
	private Button lastBetButton;
	private UnityEngine.UI.Toggle deleteBetToggle;
	// Use this for initialization
	void Start ()
	{

		thisObj = this;
		spin = 0;
		loop = false;
		flag = false;

		start.onClick.AddListener ( () => 
		{
			OnClickAutostart ();
		});

		stop.onClick.AddListener ( () => 
		{
			OnClickAutoStop ();
		});


		// Gives the virtual keyboard a method name and a target object for submit, so confirming
		// the on-screen keyboard starts a run.
		VirtualKeybourdScript.onSubmitDelegate = "OnClickAutostart";
		VirtualKeybourdScript.currentGameObject = gameObject;

		bet = 0;
		// Cleared first because these are static. A game code with no matching case then leaves
		// every delegate null instead of keeping bindings from an earlier instance.
		playObj = clearObj = lastbetObj = null;
		LastBetAvailableObj = null;

		// Only the first character of the ASCII-decoded lt_type selects the case below.
		string currentGameCode = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		switch (currentGameCode [0])
		{
		case 'K':

			clearObj = new autoDelegate (KenoMainScript.mainScript.AutospinClear);
			playObj = new autoDelegate (KenoMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (KenoMainScript.mainScript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (KenoMainScript.mainScript.islastbetavailable);

			spinButton = KenoMainScript.mainScript.playButton;
			clearButton = KenoMainScript.mainScript.clearButton;
			m_doubleUp = KenoMainScript.mainScript.m_doubleUp;

			historyButton = KenoMainScript.mainScript.historyButton;
			infoButton = KenoMainScript.mainScript.schemeButton;
			lastBetButton = KenoMainScript.mainScript.m_lastBet;
			break;

		case 'T':

			clearObj = new autoDelegate (BaccaratMainScript.mainScript.Reset);
			playObj = new autoDelegate (BaccaratMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (BaccaratMainScript.mainScript.Lastbet);
			LastBetAvailableObj = new isLastBetAvailable (BaccaratMainScript.mainScript.isLastBetAvailable);

			spinButton = BaccaratMainScript.mainScript.dealButton;
			clearButton = BaccaratMainScript.mainScript.clearButton;
			m_doubleUp = BaccaratMainScript.mainScript.m_doubleUp;
			undoButton = BaccaratMainScript.mainScript.undoButton;
			deleteBetToggle = BaccaratMainScript.mainScript.deleteBetToggle;
			historyButton = BaccaratMainScript.mainScript.historyButton;
			infoButton = BaccaratMainScript.mainScript.infoButton;
			lastBetButton = BaccaratMainScript.mainScript.lastBetButton;
			break;

		case 'N':

			clearObj = new autoDelegate (ABMainScript.mainScriptObj.Clear);
			playObj = new autoDelegate (ABMainScript.mainScriptObj.OnClickSpinHandler);
			lastbetObj = new autoDelegate (ABMainScript.mainScriptObj.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (ABMainScript.mainScriptObj.isLastBetAvailable);

			spinButton = ABMainScript.mainScriptObj.spinButton;
			clearButton = ABMainScript.mainScriptObj.clearButton;
			m_doubleUp = ABMainScript.mainScriptObj.m_doubleUp;
			undoButton = ABMainScript.mainScriptObj.undoButton;
			deleteBetToggle = ABMainScript.mainScriptObj.deleteBetToggle;
			historyButton = ABMainScript.mainScriptObj.historyButton;
			infoButton = ABMainScript.mainScriptObj.infoButton;
			lastBetButton = ABMainScript.mainScriptObj.lastBetButton;
			break;

		case 'R':

			clearObj = new autoDelegate (RouletteMainScript.m_roulMainScript.Reset);
			playObj = new autoDelegate (RouletteMainScript.m_roulMainScript.Play);
			lastbetObj = new autoDelegate (RouletteMainScript.m_roulMainScript.LastBet);
			LastBetAvailableObj = new isLastBetAvailable (RouletteMainScript.m_roulMainScript.isLastBetAvailable);

			spinButton = RouletteMainScript.m_roulMainScript.objPlay.GetComponent<Button> ();
			clearButton = GameObject.Find("Reset").GetComponent<Button>();
			m_doubleUp = RouletteMainScript.m_roulMainScript.m_doubleUp;
			undoButton = GameObject.Find("Undo").GetComponent<Button>();
			deleteBetToggle = RouletteMainScript.m_roulMainScript.deleteBetToggle;
			historyButton = GameObject.Find("HistoryButton").GetComponent<Button>();
			infoButton = GameObject.Find("Info").GetComponent<Button>();
			lastBetButton = RouletteMainScript.m_roulMainScript.m_lastbeButtont;
			break;

		case 'C':

			clearObj = new autoDelegate (TripleMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (TripleMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (TripleMainScript.mainScript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (TripleMainScript.mainScript.isLastBetAvailable);

			spinButton = TripleMainScript.mainScript.objPlay.GetComponent<Button> ();
			clearButton = TripleMainScript.mainScript.clearButton;
			m_doubleUp = TripleMainScript.mainScript.m_doubleUpButton;
			undoButton = TripleMainScript.mainScript.undoButton;
			deleteBetToggle = TripleMainScript.mainScript.m_removeToggle;
			historyButton = TripleMainScript.mainScript.history;
			infoButton = TripleMainScript.mainScript.info;
			lastBetButton = TripleMainScript.mainScript.m_lastBetButton;
			break;


		case 'P':

			clearObj = new autoDelegate (TrippleJPMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (TrippleJPMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (TrippleJPMainScript.mainScript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (TrippleJPMainScript.mainScript.isLastBetAvailable);

			spinButton = TrippleJPMainScript.mainScript.objPlay.GetComponent<Button> ();
			clearButton = TrippleJPMainScript.mainScript.clearButton;
			m_doubleUp = TrippleJPMainScript.mainScript.m_doubleUpButton;
			undoButton = TrippleJPMainScript.mainScript.undoButton;
			deleteBetToggle = TrippleJPMainScript.mainScript.m_removeToggle;
			historyButton = TrippleJPMainScript.mainScript.history;
			infoButton = TrippleJPMainScript.mainScript.info;
			lastBetButton = TrippleJPMainScript.mainScript.m_lastBetButton;
			break;

		case 'E':

			clearObj = new autoDelegate (DoubleMainSCript.objDoubleMainSCript.ClearBets);
			playObj = new autoDelegate (DoubleMainSCript.objDoubleMainSCript.Play);
			lastbetObj = new autoDelegate (DoubleMainSCript.objDoubleMainSCript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (DoubleMainSCript.objDoubleMainSCript.isLastBetAvailable);

			spinButton = DoubleMainSCript.objDoubleMainSCript.objPlay.GetComponent<Button> ();
			clearButton = DoubleMainSCript.objDoubleMainSCript.clearButton.GetComponent<Button> ();
			m_doubleUp = DoubleMainSCript.objDoubleMainSCript.doubleUpButton.GetComponent<Button> ();
			undoButton = DoubleMainSCript.objDoubleMainSCript.undobutton.GetComponent<Button> ();
			// The history button opens the info window (history, payout and rules).
			historyButton = infoButton = DoubleMainSCript.objDoubleMainSCript.hisotryButton.GetComponent<Button> ();
			lastBetButton = DoubleMainSCript.objDoubleMainSCript.lastBetButton.GetComponent<Button> ();
			break;

		case 'I':

			clearObj = new autoDelegate (ThreeDiceMainScript.mainScript.ClearButtonOnclickHandler);
			playObj = new autoDelegate (ThreeDiceMainScript.mainScript.SpinButtonOnclickHandler);
			lastbetObj = new autoDelegate (ThreeDiceMainScript.mainScript.LastBetButtonOnClickHandler);
			LastBetAvailableObj = new isLastBetAvailable (ThreeDiceMainScript.mainScript.isLastBetAvailable);

			spinButton = ThreeDiceMainScript.mainScript.spinButton;
			clearButton = ThreeDiceMainScript.mainScript.clearButton;
			m_doubleUp = ThreeDiceMainScript.mainScript.m_doubleUp;
			undoButton = ThreeDiceMainScript.mainScript.undoButton;
			deleteBetToggle = ThreeDiceMainScript.mainScript.deleteBetToggle;
			historyButton = ThreeDiceMainScript.mainScript.historyButton;
			infoButton = ThreeDiceMainScript.mainScript.infoButton;
			lastBetButton = ThreeDiceMainScript.mainScript.lastBetButton;
			break;
		case 'M':

			clearObj = new autoDelegate (MatkaMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (MatkaMainScript.mainScript.SpinButtonOnclickHandler);
			lastbetObj = new autoDelegate (MatkaMainScript.mainScript.LastBetButtonOnClickHandler);
			LastBetAvailableObj = new isLastBetAvailable (MatkaMainScript.mainScript.isLastBetAvailable);

			spinButton = MatkaMainScript.mainScript.spinButton;
			clearButton = MatkaMainScript.mainScript.clearButton;
			m_doubleUp = MatkaMainScript.mainScript.doubleUpButton;
			undoButton = MatkaMainScript.mainScript.undoButton;
			deleteBetToggle = MatkaMainScript.mainScript.deleteToggle;
			historyButton = MatkaMainScript.mainScript.historyButton;
			infoButton = MatkaMainScript.mainScript.infoButton;
			lastBetButton = MatkaMainScript.mainScript.lastBetButton;
			break;


		case 'O':

			clearObj = new autoDelegate (SingleJPMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (SingleJPMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (SingleJPMainScript.mainScript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (SingleJPMainScript.mainScript.isLastBetAvailable);

			spinButton = SingleJPMainScript.mainScript.objPlay.GetComponent<Button> ();
			clearButton = SingleJPMainScript.mainScript.clearButton;
			m_doubleUp = SingleJPMainScript.mainScript.m_doubleUpButton;
			undoButton = SingleJPMainScript.mainScript.undoButton;
			deleteBetToggle = SingleJPMainScript.mainScript.m_removeToggle;
			historyButton = SingleJPMainScript.mainScript.history;
			infoButton = SingleJPMainScript.mainScript.info;
			lastBetButton = SingleJPMainScript.mainScript.m_lastBetButton;
			break;

		case 'A':

			clearObj = new autoDelegate (STMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (STMainScript.mainScript.Play);
			lastbetObj = new autoDelegate (STMainScript.mainScript.OnClickLastBet);
			LastBetAvailableObj = new isLastBetAvailable (STMainScript.mainScript.isLastBetAvailable);

			spinButton = STMainScript.mainScript.objPlay.GetComponent<Button> ();
			clearButton = STMainScript.mainScript.clearButton;
			m_doubleUp = STMainScript.mainScript.m_doubleUpButton;
			undoButton = STMainScript.mainScript.undoButton;
			deleteBetToggle = STMainScript.mainScript.m_removeToggle;
			historyButton = STMainScript.mainScript.history;
			infoButton = STMainScript.mainScript.info;
			lastBetButton = STMainScript.mainScript.m_lastBetButton;
			break;

		// Scratch binds only clear and play. lastbetObj and LastBetAvailableObj stay null, and
		// Autostart skips the last-bet call when lastbetObj is null.
		case 'X':

			clearObj = new autoDelegate (ScratchMainScript.mainScript.ClearBets);
			playObj = new autoDelegate (ScratchMainScript.mainScript.Play);

			spinButton = ScratchMainScript.mainScript.buyButton.GetComponent<Button> ();
			historyButton = ScratchMainScript.mainScript.historyButton;
			infoButton = ScratchMainScript.mainScript.infoButton;
			break;
		
		}
	}

	/// <summary>
	/// Hides the count window and resets flag, so the next OnClickAuto opens it again.
	/// </summary>
	public void OnClickAutoClose ()
	{
		window.gameObject.SetActive (false);
		flag = false;
	}

	/// <summary>
	/// Toggles the window only when no run is active (spin is 0). During a run the close request is
	/// ignored.
	/// </summary>
	public void OnClickClose ()
	{	
		string currentGameCode = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		if (currentGameCode [0] == 'R') {
			if (Globals.isMobile) {
				ButtonsoundScript.objButtonsoundScript.OnclickBtnsound ();
			}
		}

		print ("spin = " + spin);
		
		if (spin == 0) {
			OnClickAuto ();
		}
	}


	/// <summary>
	/// Opens the window when flag is false. Otherwise it closes the window and restores the game's
	/// buttons.
	/// </summary>
	public void OnClickAuto ()
	{
		string currentGameCode = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		if (currentGameCode [0] == 'R') {
			if (Globals.isMobile) {
				ButtonsoundScript.objButtonsoundScript.OnclickBtnsound ();
			}
		}
				   
		if (!flag) {
			window.gameObject.SetActive (true);
			flag = true;

			string drtype = System.Text.Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);

			// If dr_type contains "O", or the game code contains "X" and dr_type contains "F",
			// then history, spin and info are all locked while the window is open. Otherwise only
			// history is re-enabled.
			if(drtype.Contains("O") || (currentGameCode.Contains("X") && drtype.Contains("F"))){
				historyButton.interactable = spinButton.interactable = infoButton.interactable = false;
			}else{
				historyButton.interactable = true;
			}
			count.ActivateInputField ();
		
		} else {

			OnClickAutoClose ();
			// Last bet becomes clickable again only if the game reports that a last bet is
			// available.
			if(lastBetButton!=null)
				lastBetButton.interactable = LastBetAvailableObj();

			// Spin becomes clickable only with a positive total bet. A total of 0 keeps it
			// disabled.
			if (Globals.TotalBet > 0) {
				spinButton.interactable = true;
			} else {
				spinButton.interactable = false;
			}

			historyButton.interactable = infoButton.interactable = true;
		}
							
	}


	/// <summary>
	/// Checks in order: a non-zero total bet, a balance of at least that bet, then a positive
	/// count. Each failure shows a message and starts nothing.
	/// </summary>
	public void OnClickAutostart ()
	{		
		string currentGameCode = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		if (Globals.TotalBet == 0)
		{
			MessageBox.Show ("Please Place a Bet");
		}
		else
		{
			bet = Globals.TotalBet;
			if (Globals.UserMoney < bet)
			{
				MessageBox.Show ("Low Balance");
			}
			else
			{			
				// Non-numeric text throws and is mapped to 0. So "abc" and "-3" both end at the
				// invalid-count message.
				try
				{	
					spin = int.Parse (count.text);
				}
				catch (System.Exception)
				{	
					spin = 0;
				}
								
				if (spin <= 0)
				{
					MessageBox.Show ("Please Enter the valid Auto Play Count");												
				}
				else
				{
					// Swaps start for stop and hides the count field, so the run can only be ended
					// through stop.
					auto.GetComponent<Button> ().interactable = false;
					stop.gameObject.SetActive(true);
					stop.interactable = true;
					start.gameObject.SetActive(false);
					count.gameObject.SetActive (false);

					string drtype = System.Text.Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);
					// Scratch games leave the history button as it is.
					if (!currentGameCode.Contains ("X")) {
						if(drtype.Contains("O")){
							historyButton.interactable = false;
						}else{
							historyButton.interactable = true;
						}
					}

					// Any game code containing "O" also locks SingleJPMainScript's odd and even
					// buttons.
					if(currentGameCode.Contains("O")){
						SingleJPMainScript.mainScript.m_oddBut.interactable = false;
						SingleJPMainScript.mainScript.m_evenButt.interactable = false;
					}

					if(lastBetButton)
						lastBetButton.interactable = false;
					
					if(lastBetButton)
						spinButton.interactable = false;
					
					if(lastBetButton)
						clearButton.interactable = false;
						
					if(lastBetButton)
						m_doubleUp.interactable = false;
					
					// The delete toggle is switched off as well as locked.
					if(deleteBetToggle!=null){
						deleteBetToggle.isOn = deleteBetToggle.interactable = false;
					}
					if (undoButton != null)
						undoButton.interactable = false;

					StartCoroutine (Autostart ());
				}
			}
		}
	}
	
	/// <summary>
	/// Each pass does the following. It checks the balance and zooms the roulette tier on the first
	/// roulette pass. It sets loop, calls play for some game types, and waits until loop is
	/// cleared. It stops if spin is 0 or ecount is positive, then checks the balance again. Finally
	/// it counts down, replays the last bet and pauses.
	/// </summary>
	IEnumerator Autostart ()
	{

		string curLttyp = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		string drtype = System.Text.Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);
		Globals.AutoButtonPlayBool = true;
		print ("Autostart = " + Globals.UserMoney);
		
		countDown.GetComponent<Text> ().text = " ";	
		// controlspin keeps the starting count so the first pass can be recognised. tempspin
		// counts down with spin, but OnClickAutoStop does not zero it, so it keeps the rounds left
		// for the input field.
		int controlspin = spin;
		int tempspin = spin;


		while (spin > 0)
		{
			stop.interactable = true;
			countDown.GetComponent<Text> ().text = spin.ToString ();
						
			print ("Globals.UserMoney = " + Globals.UserMoney + " bet = " + bet);
			
			if (Globals.UserMoney < bet)
			{	
				MessageBox.Show ("Low Balance");
				OnClickAutoStop ();
				break;
			}
			
		
			
			// True only on the first pass, since spin drops by one after each round. With 5
			// entered, controlspin is 5, and spin equals 5 only once.
			if(curLttyp[0] == 'R' && drtype [0] == 'O' && controlspin == spin ){
				
				RouletteMainScript.m_roulMainScript.zoomOutTier();
				yield return new WaitForSeconds (1);
			}						
			loop = true;
			
			// Play is called from here only when dr_type starts with 'O' or the code contains "X".
			// For other games nothing here starts the round.
			if(drtype[0] == 'O' || curLttyp.Contains("X"))
				playObj ();					
		
			// Blocks until loop is cleared, for example by OnClickAutoStop (when
			// Globals.boolInteractable is true) or by reset. Stop stays clickable meanwhile.
			while (loop)
			{
				stop.interactable = true;
				yield return new WaitForSeconds (1);
			}
			print (Globals.ecount);
			// A stop during the round has already set spin to 0, so the run ends here without
			// counting that round down. A positive Globals.ecount also ends it.
			if (spin == 0 || Globals.ecount > 0)
				break;


			if (Globals.UserMoney < bet)
			{	
				MessageBox.Show ("Low Balance");
				OnClickAutoStop ();
				break;
			}
			spin--;
			tempspin--;

			// Re-places the previous bet for the next round. This is skipped after the final round
			// and for games with no last-bet delegate.
			if (spin != 0 && lastbetObj!=null) {
				lastbetObj ();
			}


			// Matka and desktop roulette get an extra two-second pause between rounds.
			if (curLttyp[0] == 'M')
				yield return new WaitForSeconds(2);

			if (!Globals.isMobile && curLttyp[0] == 'R')
				yield return new WaitForSeconds(2);

			loop = true;
		
			
		}
		

		// Reached on every exit from the loop (normal end, stop or low balance), so this cleanup
		// runs even when OnClickAutoStop already ran inside the loop.
		OnClickAutoStop ();
		

		// Writes back the remaining count. With 5 entered and a stop during round 2, tempspin is
		// 4. A run that completes leaves 0.
		count.text = tempspin.ToString ();
		bet = 0;
		// Re-enables start, which OnClickAutoStop left non-interactable, and the auto button.
		start.interactable = true;
		auto.GetComponent<Button> ().interactable = true;		
		count.gameObject.SetActive (true);

		// Clears the table bets at the end, if the game bound a clear delegate.
		if(clearObj!=null)
			clearObj ();
			
		countDown.GetComponent<Text> ().text =string.Empty; 
		yield return null;
		
	}

	
	
	/// <summary>
	/// Ends a run. Setting spin to 0 makes Autostart stop after the current round. loop is cleared
	/// only when Globals.boolInteractable is true; otherwise Autostart keeps waiting. Start is
	/// shown but stays disabled until Autostart's cleanup enables it.
	/// </summary>
	public void OnClickAutoStop ()
	{
		Globals.AutoButtonPlayBool = false;
		string curLttyp = System.Text.Encoding.ASCII.GetString (Globals.GameList [Globals.CurrentGameNumber].lt_type);
		// For roulette, the tier image becomes clickable again.
		if (curLttyp [0] == 'R') {
			RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Button> ().enabled = true;
			RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Image> ().raycastTarget = true;
		}

		spin = 0;
		start.gameObject.SetActive(true);
		start.interactable= false;

		stop.gameObject.SetActive(false);
		stop.interactable = false;

		if(Globals.boolInteractable)
			loop = false;

		
	}

	/// <summary>
	/// Returns the controls to the idle state directly. Unlike OnClickAutoStop, it clears loop
	/// unconditionally and enables start at once.
	/// </summary>
	public void reset()
	{
		spin = 0;
		start.gameObject.SetActive(true);
		start.interactable= true;
		
		stop.gameObject.SetActive(false);

		auto.GetComponent<Button> ().interactable = true;
		
		count.gameObject.SetActive (true);

		loop = false;

	}



}
