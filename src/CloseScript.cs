using UnityEngine;
/// <summary>
/// Below is script written for close panel feature of Menu and main scene accordingly
/// </summary>
public class CloseScript : MonoBehaviour {

	/// <summary>
	/// This hides the panel rather than destroying it, so it can be shown again.
	/// </summary>
	public void CloseButtonClick(){
		this.gameObject.SetActive (false);
	}
}
