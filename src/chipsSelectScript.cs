/*
 * Expands or collapses a chip selection panel when its toggle changes, growing or shrinking a
 * mask's height by 20 each frame. While it animates, the toggle and the sound settings toggle are
 * locked, and opening also switches the settings toggle off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class chipsSelectScript : MonoBehaviour
{

	public float chipMaskMaxHeight;
	public Toggle selectChipToggle;
	public RectTransform selectChipMask;
	public static chipsSelectScript objChipsSelectScript;

	// Use this for initialization
	void Start ()
	{
		objChipsSelectScript = this;

		selectChipToggle.onValueChanged.AddListener (delegate(bool a) {
			OnClickSelectChip (selectChipToggle);
		});

		// A maximum height left at 0 in the inspector defaults to 300.
		if (chipMaskMaxHeight == 0) {
			chipMaskMaxHeight = 300;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void OnClickSelectChip (Toggle selectChip)
	{
		StartCoroutine (SelectChipExpand(selectChip.isOn,selectChip));
	}

	IEnumerator SelectChipExpand(bool flag,Toggle selectChips)
	{
		selectChips.interactable = false;
		SoundController.obj.settings.interactable = false;

		if (flag) {
			if (SoundController.obj.settings != null)
				SoundController.obj.settings.isOn = false;
			
			// Stops at the first height not below the maximum, so the last step can go past it.
			while (selectChipMask.rect.height < chipMaskMaxHeight) {
				selectChipMask.sizeDelta = new Vector2 (selectChipMask.sizeDelta.x, selectChipMask.sizeDelta.y + 20);
				yield return new WaitForEndOfFrame ();
			}
			selectChips.interactable = true;
			SoundController.obj.settings.interactable = true;

		} else {

			// Collapses until the height is 10 or less.
			while (selectChipMask.rect.height > 10) {
				selectChipMask.sizeDelta = new Vector2 (selectChipMask.sizeDelta.x, selectChipMask.sizeDelta.y - 20);
				yield return new WaitForEndOfFrame ();
			}
			selectChips.interactable = true;
			SoundController.obj.settings.interactable = true;
		}
	}
}
