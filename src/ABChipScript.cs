/*
 * Rebuilds the row of selectable chips from the chip prefabs, keeping those enabled in
 * Globals.m_chipON_OFF and switching the selected one on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ABChipScript : MonoBehaviour {
	
	public Transform chipContainer;
	public Toggle[] chips;
	public static readonly int space = 80;
	static Vector2 chipPosition = new Vector2(0, 0);

	public static ABChipScript thisObj;
    private void OnEnable()
    {
		thisObj = this;
    }

    /// <summary>
    /// The body runs fully on the first step, before its single yield. When isFirstTimeStarted is
    /// true, chips whose name value exceeds the current level's ld1[0] limit are switched off in
    /// Globals.
    /// </summary>
    public IEnumerator updatePanel(bool isFirstTimeStarted) {

		ResetChipPosition();
		for (int i = 0; i <10; i++) {
			if (isFirstTimeStarted && int.Parse(chips[i].gameObject.name) > int.Parse(Globals.limit[Globals.currentGameLevel -1].ld1[0]))
            {
				Globals.m_chipON_OFF[i] = false;
            }
			if (Globals.m_chipON_OFF[i]) {
				var toggle = Instantiate(chips [i]);
				toggle.transform.SetParent (chipContainer, false);
				toggle.group = chipContainer.GetComponent<ToggleGroup> ();
				toggle.transform.localPosition = chipPosition;
				// Chips are placed 80 units apart starting at -360, so ten enabled chips span -360
				// to 360.
				chipPosition = new Vector2 ((chipPosition.x) + space, 0f);
				if (Globals.m_selectedChipIndex == i)
				{ 
					toggle.isOn=true;
					ABMainScript.ChipSelected = Globals.m_Chipvalue[Globals.m_selectedChipIndex];
				}
			}
		}
		yield return null;
	}
	
	void ResetChipPosition() {
		chipPosition = new Vector2(-360, 0);
		for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++) {
			// Destroy takes effect at the end of the frame, so childCount and the child indices
			// stay stable while this loop runs.
			Destroy (chipContainer.GetComponent<Transform>().GetChild (i).gameObject);
		}
	}
}
