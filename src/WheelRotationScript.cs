/*
 * Runs the three-wheel draw display. RotateWheels splits the winning number into three digits in
 * the static winners array, labels each wheel's ten faces starting from its digit, and triggers
 * the wheel animation. ShowResult writes those digits to the result labels and triggers the result
 * animation. On mobile it also finishes the round: it plays the win sound, waits 4.5 seconds,
 * clears bets and win images, re-enables exit, restarts the broadcast receiver, and re-labels the
 * wheels if the latest draw result differs from the shown number.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class WheelRotationScript : MonoBehaviour {

	public GameObject wheel1, wheel2, wheel3, gear, arrow,m_exBT;
	public Text []wheel1Text, wheel2Text, wheel3Text, resultText;
	public Animator WheelAnimator, ResultAnimator;
	/// <summary>
	/// Shared digits of the winning number, hundreds to units. SeparateNumbers must fill them
	/// before SetWheelNumbers or ShowResult read them.
	/// </summary>
	public static int[] winners = new int[3];
	public Button m_exitButton;
	public AudioClip clipSpindle;
	public static bool m_animDone = false;
	/// <summary>
	/// Instance set in Start; ShowResult reads resultText through it.
	/// </summary>
	public static WheelRotationScript wheelRotationScript;
	public InputField autoInputField;
	/// <summary>
	/// Filled only on mobile in Start.
	/// </summary>
	Rigidbody2D[] rb=new Rigidbody2D[3];
	float torque;
	// Use this for initialization
	void Start ()
	{
		wheelRotationScript = this;
		// Stores the active EventSystem so RotateWheels can move the UI selection.
		VirtualKeybourdScript.current = UnityEngine.EventSystems.EventSystem.current;
		if (Globals.isMobile) {
			rb [0] = wheel1.GetComponent<Rigidbody2D> ();
			rb [1] = wheel2.GetComponent<Rigidbody2D> ();
			rb [2] = wheel3.GetComponent<Rigidbody2D> ();
		}
	}
	/// <summary>
	/// Waits 20 seconds, then starts ShowResult.
	/// </summary>
	IEnumerator showresult()
	{
		yield return new WaitForSeconds (20f);
		this.StartCoroutine (ShowResult ());
	}
	public void RotateWheels()
	{
		// Marks the animation as running; the mobile path of ShowResult sets it back to true.
		TripleMainScript.boolAnimover = false;
		if (TripleMainScript.mainScript.txttranid != null) {
			// A transaction ID is shown only when a bet was placed this round.
			if (Globals.TotalBet > 0) {
				TripleMainScript.mainScript.txttranid.text = "TranID : " + Client.clientObj.trans_id.ToString ();
			} else {
				TripleMainScript.mainScript.txttranid.text = string.Empty;

			}
		}
		// Exit and auto input stay locked during the spin; on mobile, ShowResult re-enables exit.
		m_exitButton.interactable = false;
		autoInputField.interactable = false;
		VirtualKeybourdScript.current.SetSelectedGameObject (this.transform.root.gameObject);
		// Order matters: the digits must be split before the wheel faces are labelled from
		// winners.
		SeparateNumbers (TripleMainScript.GetWinningNumber());
		SetWheelNumbers (winners);
		WheelAnimator.SetTrigger ("Play");
	}

	/// <summary>
	/// Splits into decimal digits: 407 gives 4, 0, 7. Digits above hundreds are dropped, so 1234
	/// gives 2, 3, 4.
	/// </summary>
	public void SeparateNumbers(int input)
	{
		winners [0] = input / 100 % 10;
		winners [1] = input / 10 % 10;
		winners [2] = input % 10;
	}
	void SetWheelRotation(GameObject wheel, int number)
	{
		// Rotate adds to the current angle, at 36 degrees per number for ten faces: number 3 turns
		// the wheel a further 108 degrees.
		wheel.transform.Rotate (new Vector3 (0, 0, number * 36));	
	}
	/// <summary>
	/// Each wheel's ten labels count up from its digit and wrap after 9. A digit of 7 gives 7, 8,
	/// 9, 0, 1, … 6. Each text array needs at least ten entries.
	/// </summary>
	public void SetWheelNumbers(int[] input)
	{
		int value = input [0];
		for(int i = 0; i< 10; i++)
		{
			wheel1Text[i].text = value .ToString();
			value++;
			if (value >= 10)
				value = 0;
		}

		value = input [1];
		for(int i = 0; i< 10; i++)
		{
			wheel2Text[i].text = value .ToString();
			value++;
			if (value >= 10)
				value = 0;
		}

		value = input [2];
		for(int i = 0; i< 10; i++)
		{
			wheel3Text[i].text = value .ToString();
			value++;
			if (value >= 10)
				value = 0;
		}
	}
	public IEnumerator ShowResult()
	{
		// The loop runs over resultText's length, but winners has three entries, so resultText
		// must not exceed three.
		for(int i = 0; i< wheelRotationScript.resultText.Length ; i ++)
			wheelRotationScript.resultText[i].text = winners[i].ToString();
		
		ResultAnimator.SetTrigger("Play");

		// Only on mobile does this coroutine close the round; elsewhere it ends after the
		// animation trigger.
		if(Globals.isMobile)
		{
			TripleMainScript.boolAnimover = true;
			TripleMainScript.mainScript.ShowTripleResult(false);
			Globals.boolInteractable = true;
			string drtype= System.Text.Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);

				// For draw types containing F, it fetches the last draw and restarts the
				// countdown.
				if (drtype.Contains("F")) {
					print(drtype+" ========"+Globals.CurrentGameNumber);
					Globals.GetLastDraw ();
					StartCoroutine (TripleMainScript.mainScript.Countdown ());
				}
				// The win sound plays if any single, double or triple win image is showing.
				if(TripleMainScript.mainScript.m_singleWinImg.IsActive() || TripleMainScript.mainScript.m_doubleWinImg.IsActive() || TripleMainScript.mainScript.m_tripleWinImg.IsActive())
				{
					TripleMainScript.mainScript.GetComponent<AudioSource>().PlayOneShot(TripleMainScript.mainScript.win);
				}
			TripleMainScript.mainScript.totalWinText.text=Globals.ConvertToDisplayMoney(Globals.TotalWin);
				// Holds the result on screen for 4.5 seconds before the reset.
				yield return new WaitForSeconds(4.5f);

				TripleMainScript.mainScript.ClearBets();
				// Resets all three win labels to "WIN:0".
				TripleMainScript.mainScript.m_trippleWinText.text=TripleMainScript.mainScript.m_doubleWIntext.text=TripleMainScript.mainScript.m_singleWintext.text="WIN:"+0;

				if(TripleMainScript.mainScript.m_singleWinImg.IsActive())
				{
					TripleMainScript.mainScript.m_singleWinImg.gameObject.SetActive(false);
				}
				if(TripleMainScript.mainScript.m_doubleWinImg.IsActive())
				{
					TripleMainScript.mainScript.m_doubleWinImg.gameObject.SetActive(false);
				}
				if(TripleMainScript.mainScript.m_tripleWinImg.IsActive())
				{
					TripleMainScript.mainScript.m_tripleWinImg.gameObject.SetActive(false);
				}
				m_exitButton.interactable = true;
				Globals.RestartBroadcastReseiver(false);

				// Reads the newest draw result. The list must be non-empty and slno must hold
				// decimal digits, or indexing or Convert.ToInt32 throws.
				string s = System.Text.Encoding.ASCII.GetString (Globals.DrawResultList [Globals.DrawResultList.Count-1].slno);

		// If the server's latest result differs from the number shown, it is stored and the wheels
		// are re-labelled to match.
		if (TripleMainScript.GetWinningNumber () != Convert.ToInt32 (s)) {
			TripleMainScript.SetWinningNumber (Convert.ToInt32 (s));
			wheelRotationScript.SeparateNumbers (TripleMainScript.GetWinningNumber());
			wheelRotationScript.SetWheelNumbers (winners);
		} 
			}
		yield return null;
	}
	public void PlayWheelAudio()
	{
		// Plays the spindle clip once on this object's AudioSource.
		this.GetComponent<AudioSource>().PlayOneShot(clipSpindle);
	}
}
