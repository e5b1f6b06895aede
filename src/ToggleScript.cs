/*
 * Keeps Globals.listTimeSelected in step with the child Toggle: the child Text's string is added
 * when it is on and removed when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleScript : MonoBehaviour
{

	public void AddTimeToListForBet()
	{
		if (this.transform.GetComponentInChildren<Toggle> ().isOn) {
			Globals.listTimeSelected.Add (this.transform.GetComponentInChildren<Text> ().text);
		} else {
			// IndexOf finds the first match, so only one copy is removed when there are
			// duplicates.
			int indexValue = Globals.listTimeSelected.IndexOf (this.transform.GetComponentInChildren<Text> ().text);
			Globals.listTimeSelected.RemoveAt (indexValue);
		}
	}

}
