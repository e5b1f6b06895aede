/*
 * Animation-event handler that, outside mobile builds, ends the triple-result animation: it
 * unlocks interaction, hides the result, shows wins, plays the win sound when win objects exist,
 * and re-syncs the wheel with the last draw's serial number.
 */
using UnityEngine;
using System.Text;

public class TripleJPResultAnimScript : MonoBehaviour {
	public void TripleResultAnimEnd () {
		if (!Globals.isMobile) {
			TrippleJPMainScript.boolAnimover = true;
			Globals.boolInteractable = true;
			print ("boolAnimover= true");
			TrippleJPMainScript.mainScript.ShowTripleResult (false);
			TrippleJPMainScript.mainScript.ShoWin ();

			if (Globals.m_winObj.Count > 0) {
				TrippleJPMainScript.mainScript.GetComponent<AudioSource> ().PlayOneShot (TrippleJPMainScript.mainScript.win);
			}

			// The last entry's slno bytes are read as ASCII digits so they can be parsed as an
			// int.
			string rString = Encoding.ASCII.GetString (Globals.DrawResultList [Globals.DrawResultList.Count - 1].slno);

			// The wheel is rebuilt only when the parsed number differs from the stored one.
			if (TrippleJPMainScript.GetWinningNumber () != System.Convert.ToInt32(rString)) {
				TrippleJPMainScript.SetWinningNumber (System.Convert.ToInt32(rString));
				TrippleJPWheelRotationScript.wheelRotationScript.SeparateNumbers (TrippleJPMainScript.GetWinningNumber ());
				TrippleJPWheelRotationScript.wheelRotationScript.SetWheelNumbers (TrippleJPWheelRotationScript.winners);
				TrippleJPWheelRotationScript.wheelRotationScript.SetJackpotNumber (TrippleJPMainScript.GetJackpotNumber ());

			}

		}
	}
}
