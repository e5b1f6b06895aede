/*
 * Sets the shared chip value in MatkaMainScript when an interactable chip toggle is pressed, and
 * plays a chip sound whenever the pointer enters it. The chip value is taken from the GameObject's
 * name, so renaming a toggle changes or removes its value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MatkaChipToggleScript : MonoBehaviour ,IPointerDownHandler, IPointerEnterHandler
{
	public AudioSource chipAudio;
	/// <summary>
	/// Six bet categories, each starting at zero; static, so one dictionary is shared by every chip
	/// toggle.
	/// </summary>
	static Dictionary<string ,int> mh = new Dictionary<string, int>

	{
			{"odd",0},{"single digit",0},{"andar",0},{"double digit",0},{"bahar",0},{"even",0}
	};
	
	public void OnPointerDown (PointerEventData eventData)
	{
		// Non-interactable toggles are ignored on press, though hovering still plays the sound.
		if (GetComponent<Toggle>().interactable)
		{
			// The chip value comes from the GameObject name. A toggle with any other name leaves
			// ChipSelected unchanged. Toggle0 to Toggle9 map to 1, 2, 5, 10, 20, 30, 40, 50, 75, 100.
			switch (gameObject.name)
			{
			case "Toggle0":MatkaMainScript.ChipSelected = 1;
				break;
			case "Toggle1":MatkaMainScript.ChipSelected = 2;
				break;
			case "Toggle2":MatkaMainScript.ChipSelected = 5;
				break;
			case "Toggle3":MatkaMainScript.ChipSelected = 10;
				break;
			case "Toggle4":MatkaMainScript.ChipSelected = 20;
				break;
			case "Toggle5":MatkaMainScript.ChipSelected = 30;
				break;
			case "Toggle6":MatkaMainScript.ChipSelected = 40;
				break;
			case "Toggle7":MatkaMainScript.ChipSelected = 50;
				break;
			case "Toggle8":MatkaMainScript.ChipSelected = 75;
				break;
			case "Toggle9":MatkaMainScript.ChipSelected = 100;
				break;
			}
		}
	}
	public void OnPointerEnter(PointerEventData eventData)
	{
		chipAudio.Play();
	}
}
