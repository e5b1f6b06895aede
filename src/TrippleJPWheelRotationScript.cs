/*
 * Runs the three-wheel draw display for the triple jackpot game. RotateWheels splits the winning
 * number into three digits in the static winners array, labels each wheel's faces starting from
 * its digit, sets the jackpot sphere material and fires the animations. ShowResult writes the
 * digits to the result texts. On mobile it also shows any win, clears bets and win displays after
 * 4.5 seconds, and re-syncs the wheels with the newest draw result if it differs.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using UnityEngine.EventSystems;
using System.Collections.Generic;
public class TrippleJPWheelRotationScript : MonoBehaviour {

	public GameObject wheel1, wheel2, wheel3;
	public GameObject gear;
	public GameObject arrow;
	/// <summary>
	/// Hundreds, tens and units digits of the current winning number, shared statically.
	/// </summary>
	public static int[] winners = new int[3];
	public GameObject m_exBT;
  public Text[] wheel1Text;
  public Text[] wheel2Text;
  public Text[] wheel3Text;
  public Text[] resultText;
	public Animator WheelAnimator;
	public Animator ResultAnimator;

	public Button m_exitButton;
	public AudioClip clipSpindle;
	public static bool m_animDone;
	public static TrippleJPWheelRotationScript wheelRotationScript;
	private float torque;
	public InputField autoInputField;
	public MeshRenderer sphere;
	public Material[] sphreMaterial;
	Rigidbody2D[] rb=new Rigidbody2D[3];
	public Animator TrippleJackpotAnimator;
    void Start()
    {
		wheelRotationScript = this;

		VirtualKeybourdScript.current =EventSystem.current;
		if (Globals.isMobile) {
			rb [0] = wheel1.GetComponent<Rigidbody2D> ();
			rb [1] = wheel2.GetComponent<Rigidbody2D> ();
			rb [2] = wheel3.GetComponent<Rigidbody2D> ();
		}
    }

	IEnumerator showresult()
	{
		yield return new WaitForSeconds (20f);

		StartCoroutine (ShowResult ());
	}




	public void RotateWheels ()
	{
		TrippleJPMainScript.boolAnimover = false;
		if (TrippleJPMainScript.mainScript.txttranid != null) {
			// The transaction id is shown only when a bet was placed; otherwise the label is
			// cleared.
			if (Globals.TotalBet > 0) {
				TrippleJPMainScript.mainScript.txttranid.text = "TranID : " + Client.clientObj.trans_id.ToString ();
			} else {
				TrippleJPMainScript.mainScript.txttranid.text = string.Empty;
			}
		}
	
		m_exitButton.interactable = false;
		autoInputField.interactable = false;

		VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);

		SeparateNumbers (TrippleJPMainScript.GetWinningNumber ());
		// The jackpot number is used directly as an index into sphreMaterial, so it must lie
		// within that array.
		wheelRotationScript.SetJackpotNumber (TrippleJPMainScript.GetJackpotNumber ());
	
	

		SetWheelNumbers (winners);

		WheelAnimator.SetTrigger ("Play");
		TrippleJackpotAnimator.SetTrigger ("TrippleJPPlay");
	}

   	


	public void SeparateNumbers(int input)
	{

      // For example, 472 gives 4, 7 and 2. Only the last three digits count, so 1472 gives the
      // same digits, and 47 gives 0, 4, 7.
      winners[0] = (input / 100) % 10;
      winners[1] = (input / 10) % 10;
      winners[2] = (input) % 10;
			
    }


    void SetWheelRotation(GameObject wheel, int number)
    {
        // Each step turns the wheel 36 degrees, a tenth of a turn; Rotate adds to the current
        // rotation instead of setting it.
        wheel.transform.Rotate(new Vector3(0, 0, (float)(number*36)));
    }


    public void SetWheelNumbers(int[] input)
    {
		// Labels ten texts per wheel with consecutive digits that wrap after 9, so a digit of 7
		// gives 7, 8, 9, 0, …, 6. Each array needs at least ten entries.
		int a = input [0];
		for (int i = 0; i < 10; i++) {
			wheel1Text [i].text = a.ToString();
			a++;
			if (a >= 10)
				a = 0;
		}

		 a = input [1];
		for (int i = 0; i < 10; i++) {
			wheel2Text [i].text = a.ToString();
			a++;
			if (a >= 10)
				a = 0;
		}

		 a = input [2];
		for (int i = 0; i < 10; i++) {
			wheel3Text [i].text = a.ToString();
			a++;
			if (a >= 10)
				a = 0;
		}

    }

	public void SetJackpotNumber(int input)
	{
		sphere.material=sphreMaterial[input];
		print (input + " input");
	}


	public IEnumerator ShowResult(){
		
		// resultText must have at most three entries, the length of winners.
		for (int i = 0; i < wheelRotationScript.resultText.Length; i++) {
			wheelRotationScript.resultText [i].text = winners [i].ToString ();
		}





		ResultAnimator.GetComponent<TripleJPResultAnimScript>().TripleResultAnimEnd();

		if (Globals.isMobile) {
			
			if (Globals.TotalWin > 0) {
				Debug.Log (Globals.TotalWin);
				GetComponent<AudioSource>().PlayOneShot(TrippleJPMainScript.mainScript.Winning);

				TrippleJPMainScript.mainScript.Winwindow.SetActive (true);
			}

			TrippleJPMainScript.boolAnimover = true;
			TrippleJPMainScript.mainScript.ShowTripleResult (false);

			Globals.boolInteractable = true;
			string drtype = Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);

			// Draw types containing 'F' fetch the last draw and restart the countdown.
			if (drtype.Contains ("F")) {
				Globals.GetLastDraw ();
				StartCoroutine (TrippleJPMainScript.mainScript.Countdown ());
			}

	

			if (TrippleJPMainScript.mainScript.m_singleWinImg.IsActive () || TrippleJPMainScript.mainScript.m_doubleWinImg.IsActive () || TrippleJPMainScript.mainScript.m_tripleWinImg.IsActive ()) {
				TrippleJPMainScript.mainScript.GetComponent<AudioSource> ().PlayOneShot (TrippleJPMainScript.mainScript.win);
			}

			TrippleJPMainScript.mainScript.totalWinText.text=  Globals.ConvertToDisplayMoney(Globals.TotalWin);

			// The win display stays up for 4.5 seconds before bets and win labels are cleared.
			yield return new WaitForSeconds (4.5f);

	

			if (TrippleJPMainScript.mainScript.txttranid != null)
				TrippleJPMainScript.mainScript.txttranid.text=string.Empty; 
			TrippleJPMainScript.mainScript.ClearBets ();
			TrippleJPMainScript.mainScript.m_trippleWinText.text=TrippleJPMainScript.mainScript.m_doubleWIntext.text=TrippleJPMainScript.mainScript.m_singleWintext.text=  "WIN:"+0.ToString();
			if (TrippleJPMainScript.mainScript.m_singleWinImg.IsActive ())
				TrippleJPMainScript.mainScript.m_singleWinImg.gameObject.SetActive (false);

			if (TrippleJPMainScript.mainScript.m_doubleWinImg.IsActive ())
				TrippleJPMainScript.mainScript.m_doubleWinImg.gameObject.SetActive (false);

			if (TrippleJPMainScript.mainScript.m_tripleWinImg.IsActive ())
				TrippleJPMainScript.mainScript.m_tripleWinImg.gameObject.SetActive (false);

			m_exitButton.interactable = true;



			Globals.RestartBroadcastReseiver (false);
			// Parses the slno of the newest DrawResultList entry. If it differs from the stored
			// winning number, that number is replaced and the wheels, labels and jackpot sphere
			// are redrawn to match. Convert.ToInt32 throws if slno is not an integer string.
			string s = Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count -1].slno);
			if (TrippleJPMainScript.GetWinningNumber () != Convert.ToInt32(s)) {
				TrippleJPMainScript.SetWinningNumber (Convert.ToInt32(s));
				wheelRotationScript.SeparateNumbers (TrippleJPMainScript.GetWinningNumber ());
				wheelRotationScript.SetWheelNumbers (winners);
				wheelRotationScript.SetJackpotNumber (TrippleJPMainScript.GetJackpotNumber ());
			}
		}


		yield return null;
	}
		

	public void PlayWheelAudio(){

		GetComponent<AudioSource> ().PlayOneShot (clipSpindle);
	}
    
}
