/*
 * Runs the betting timer for timed draws. Each frame it shows and colors the seconds left, and at
 * set thresholds it plays warning sounds and shows the last-chance and no-more-bets boxes. When
 * five or fewer seconds remain, it closes history views, disables the betting controls and, if a
 * bet is placed, spins through the ABMainScript on the same GameObject. The bool flags make each
 * threshold fire once per round, and the clip coroutines are started by name so later phases can
 * stop them by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ABCountDownScript : MonoBehaviour {
	public Text countDownText;
	private static int counter;
	public AudioClip clipUnder5,clipFiveSec,clipUnder15,clipNoMoreBets;
	public GameObject lastchance;
	public GameObject Nomorebets;
	private bool boolclipUnder15 = true;

	private bool boolclipUnder5 = true;

	// Use this for initialization
	void Start () {
		// The countdown runs only for draw types containing "F".
		if(ABMainScript.drtype.Contains("F")){
			StartCoroutine(Countdown ());
		}
	}
	
	public IEnumerator Countdown() {
		bool start = true;
		while (start) {
			yield return new WaitForEndOfFrame ();
			if(!ABMainScript.Exit){
				countDownText.text= Globals.GetRemainingTime();
				// Total seconds left; for example, 0 hours, 1 minute and 5 seconds give 65. This
				// replaces the text set from GetRemainingTime on the line above.
				counter = Globals.timeRemaining.Hours*3600+Globals.timeRemaining.Minutes*60+Globals.timeRemaining.Seconds;
				countDownText.text = counter.ToString();
				if(countDownText.text==null){
					start=false;
				}else{
					// The window is 6 to 10 seconds for m_id 2, and 6 to 15 seconds otherwise;
					// these checks look only at minutes and seconds.
					if(Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 10 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15 && FileReader.m_fileReader.m_id == 2){
						boolclipUnder15 = false;
						GetComponent<AudioSource>().PlayOneShot(clipUnder15);
						StartCoroutine(Lastbet ());
					}
					if(Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Seconds > 5 && boolclipUnder15 && FileReader.m_fileReader.m_id != 2){
						boolclipUnder15 = false;
						// Started by name so StopCoroutine("PlayClipUnder15") can cancel it in the
						// final phase.
						StartCoroutine("PlayClipUnder15");
					}
					// Final phase, 1 to 5 seconds: it fires once per round because boolclipUnder5
					// is cleared at its end and set again only at zero. boolclipUnder15 is
					// re-armed here, and its checks cannot fire again until more than 5 seconds
					// remain.
					if(Globals.timeRemaining.Hours == 0 && Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Seconds > 0 && boolclipUnder5){
						if(GameObject.Find("HistoryDetail(Clone)") != null) {
							Destroy(GameObject.Find("HistoryDetail(Clone)"));
						}
						if(FileReader.m_fileReader.m_id != 2){
							History.m_history.CloseButtonClick();
						}
						else{
							StartCoroutine(NoMoreBets()); 
							HistoryTalmetec.kj_history.CloseButtonClick();
						} 
						StopCoroutine("PlayClipUnder15");
						Globals.boolInteractable = false;
						PlayNoMoreBets();
						boolclipUnder15 = true;
						ABMainScript.mainScriptObj.EnableDisableSelctableObjects(false);
						ABMainScript.mainScriptObj.undoButton.interactable = false;
						ABMainScript.mainScriptObj.clearButton.interactable = false;
						ABMainScript.mainScriptObj.deleteBetToggle.isOn = false;
						ABMainScript.mainScriptObj.deleteBetToggle.interactable = false;
						ABMainScript.mainScriptObj.m_doubleUp.interactable = false;
						ABMainScript.mainScriptObj.undoButton.interactable = false;
						ABMainScript.mainScriptObj.historyButton.interactable = false;
						ABMainScript.mainScriptObj.infoButton.interactable = false;
						ABMainScript.mainScriptObj.lastBetButton.interactable = false;
						ABMainScript.mainScriptObj.spinButton.interactable = false;

						ABMainScript.mainScriptObj.closeInformation();
						ABMainScript.mainScriptObj.homeButton.interactable = false;
						ABMainScript.mainScriptObj.autoButton.interactable = false;
						// A placed bet is spun automatically when time runs out, and
						// timerBetPlaced records whether that happened.
						if (Globals.TotalBet > 0) {
							ABMainScript.mainScriptObj.deleteBetToggle.isOn = false;
							GetComponent<ABMainScript>().OnClickSpinHandler();
							Globals.timerBetPlaced = true;
						}
						else {
							Globals.timerBetPlaced = false;
						}
						boolclipUnder5 = false;
						StartCoroutine("PlayClipUnder5");
						
					}
					// At zero the five-second clip is stopped and the final phase is re-armed for
					// the next round.
					if(Globals.timeRemaining.Minutes == 0 && Globals.timeRemaining.Seconds == 0){
						StopCoroutine("PlayClipUnder5");
						boolclipUnder5 = true;
					}
					
					// Red at 5 seconds or less, yellow up to 15, white otherwise; red and yellow
					// apply only when minutes are zero.
					if(Globals.timeRemaining.Seconds <= 5 && Globals.timeRemaining.Minutes == 0){
						countDownText.color = Color.red;
					}else if (Globals.timeRemaining.Seconds <= 15 && Globals.timeRemaining.Minutes == 0){
						countDownText.color = Color.yellow;
					}else {
						countDownText.color = Color.white;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the warning clip once a second, ten times, staying silent while Globals.ABStarted is
	/// false.
	/// </summary>
	IEnumerator PlayClipUnder15(){
		int countUner15 = 0;
		while(countUner15 < 10){

			if(Globals.ABStarted){
				GetComponent<AudioSource>().PlayOneShot(clipUnder15);
			}
			countUner15++;
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Plays the no-more-bets clip once, then the five-second clip once a second, five times.
	/// </summary>
	IEnumerator PlayClipUnder5(){
		if (Globals.ABStarted) { 
			GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
		}
		int countUner5 = 0;
		while(countUner5 < 5){
			if(Globals.ABStarted){
				
				GetComponent<AudioSource>().PlayOneShot(clipUnder5);
			}
			countUner5++;
			yield return new WaitForSeconds(1f);
		}
	}
	public void PlayNoMoreBets(){
		GetComponent<AudioSource>().PlayOneShot(clipNoMoreBets);
	}
	public IEnumerator Lastbet()
	{
		lastchance.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		lastchance.SetActive(false);
		
	}
	public IEnumerator NoMoreBets()
	{
		Nomorebets.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		Nomorebets.SetActive(false);
		
	}

}
