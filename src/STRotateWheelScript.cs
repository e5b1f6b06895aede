/*
 * Runs the digit wheel for a round. play() fills the wheel labels from the current winning number,
 * fires the Animator's Play trigger, locks the home button and shows the transaction id. showWin()
 * then displays the result and, if the winning digit carries a stake, queues that button's win
 * marker and starts the blink. ResetAnim() fetches the last draw, restarts the broadcast receiver
 * and clears bets. The static objRatatewheescript is assigned in Start and used by other scripts,
 * and winno keeps the digit last passed to SetWheelNumbers so showWin can index with it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class STRotateWheelScript : MonoBehaviour {
	
	Animator wheelAnimatorController;
	
	public bool resetAnimFlag;
	
	public bool m_showwin;
	
	
	
	DateTime dateTimeObject;
	
	public GameObject mainScriptGameobject;
	
	STMainScript mainScriptObject;
	
	public Text timerText;
	
	
	bool rotateWheelFlag = true;
	
	public GameObject playerPrefsGameObject;
	
	public Text[] wheelText;
	
	public static int winno=0;
	
	bool uiIntractible;
	
	public static STRotateWheelScript objRatatewheescript;
	
	public Text ResultText;
	
	public Animator ResultAnimatorController;
	
	void Start () {
		objRatatewheescript = this;
		
		wheelAnimatorController = GetComponent<Animator> ();
		
		mainScriptObject = mainScriptGameobject.GetComponent<STMainScript> ();
		uiIntractible = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		dateTimeObject = DateTime.Now;
		
		if (rotateWheelFlag) {
			if (dateTimeObject.Minute % 2 == 0 && dateTimeObject.Second == 0) {
			}
			
			
		}
	}

	public void play(){
		resetAnimFlag = true;
		SetWheelNumbers (STMainScript.GetWinningNumber () );
		wheelAnimatorController.SetTrigger ("Play");
		uiIntractible = false;
		STMainScript.mainScript.homeButton.interactable = false;
		// The transaction id is shown only when something was staked; otherwise the text is
		// cleared.
		if (Globals.TotalBet > 0) {
			STMainScript.mainScript.txttranid.text = Client.clientObj.trans_id.ToString ();
		} else {
			STMainScript.mainScript.txttranid.text = string.Empty;
		}


	}

	public void showWin()
	{
		
		if (Globals.TotalBet >=1) {
			
			showResult();
			STMainScript.mainScript.ShowSingletargetResult(false);
			if( STMainScript.singleBet[winno]>0)
			{
				Globals.WinObjs a;
				a=new Globals.WinObjs();
				a.m_sped=1;
				a.WinObj=STBetButtons.m_singleBUtScript[winno].m_win.gameObject;
				print (winno+"win");
				Globals.m_winObj.Add(a);
				STMainScript.mainScript.winPos = STBetButtons.m_singleBUtScript[winno].m_win.transform.localPosition;
				STMainScript.mainScript.totalWinText.text = Globals.ConvertToDisplayMoney (Globals.TotalWin);
				STMainScript.mainScript.StartCoroutine ("StartBlink");
			}
			
		}
		
		if (Globals.m_winObj.Count > 0) {
			STMainScript.mainScript.GetComponent<AudioSource>().PlayOneShot (STMainScript.mainScript.win);
		}
		
		if( Globals.m_winObj.Count==0)
		{
			
			StartCoroutine (STMainScript.mainScript.OffWin ());
		}
		
	}
	
	
	public void ResetAnim(){
		
		
		print("End anim");
		Globals.GetLastDraw ();
		Globals.RestartBroadcastReseiver(false);
		STMainScript.mainScript.ClearBets ();
		
		uiIntractible = true;
	}
	
	/// <summary>
	/// Writes consecutive digits, wrapping at 10, into the labels starting from input; e.g. input 8
	/// with three labels gives 8, 9, 0. winno is stored first because input is incremented
	/// afterwards.
	/// </summary>
	public void SetWheelNumbers(int input)
	{
		
		winno = input;
		for (int i=0; i<wheelText.Length; i++) {
			
			wheelText [i].text = (input % 10).ToString ();
			input++;
			
			
		}
		
		
		
	}
	
	public void showResult()
	{
		ResultText.text = STMainScript.GetWinningNumber ().ToString ();
		ResultAnimatorController.SetTrigger ("Play");
	}
	
	
	
	
}
