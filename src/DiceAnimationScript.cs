using UnityEngine;
/// <summary>
/// Below is script attach to dice animation to get perform custom events after and during animation
/// </summary>
public class DiceAnimationScript : MonoBehaviour {

	/// <summary>
	/// This method is called on animation end
	/// </summary>
	public void AnimationEnd(){
		// Runs from the roll animation's end event. The win sound reads m_winObj only after
		// CheckWin has run.
		StartCoroutine (ThreeDiceChipScript.objTDChipScript.updatePanel (true));
		ThreeDiceMainScript.mainScript.ResultBar ();
		ThreeDiceMainScript.mainScript.CheckWin ();

		if (Globals.m_winObj.Count > 0) {
			ThreeDiceMainScript.mainScript.m_audio.PlayOneShot (ThreeDiceMainScript.mainScript.win);
		}
		// Move is started by name on the main script, so it runs under that object, not under this
		// one.
		ThreeDiceMainScript.mainScript.StartCoroutine ("Move");
	}

	/// <summary>
	/// This method is called to play audio
	/// </summary>
	public void PlayAudio(){
		
		// Called from an animation event during the roll.
		ThreeDiceMainScript.mainScript.m_audio.PlayOneShot (ThreeDiceMainScript.mainScript.m_diceRoll, 1f);
	}
}
