/*
 * Handles pointer input on a betting chip: a click records the chip's value and its slot index as
 * the selection, and hovering gives a sound and, off mobile, a slightly larger chip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ABChipClickScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
	
	public AudioClip clip;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		string objName = gameObject.name;
		// TrimEnd drops any trailing characters from the set in "(Clone)", so an instantiated chip
		// named "100(Clone)" parses as 100; a name that is not a number after trimming makes
		// int.Parse throw.
		ABMainScript.ChipSelected=int.Parse(gameObject.name.TrimEnd("(Clone)".ToCharArray()));

		// Maps the chip value to index 0 to 9; any other value leaves the previous index in place.
		switch (ABMainScript.ChipSelected)
		{

		case 1:	
			Globals.m_selectedChipIndex = 0;	
			break;
		case 10:
			Globals.m_selectedChipIndex = 1;	
			break;
		case 50:	
			Globals.m_selectedChipIndex = 2;	

			break;
		case 100:
			Globals.m_selectedChipIndex = 3;	

			break;
		case 500:
			Globals.m_selectedChipIndex = 4;	
			break;
		
		case 1000:
			Globals.m_selectedChipIndex = 5;	 

			break;
		
		case 5000:
			Globals.m_selectedChipIndex = 6;	

			break;
			
		case 10000:
			Globals.m_selectedChipIndex = 7;	

			break;
			
		case 25000:
			Globals.m_selectedChipIndex = 8;	
			
			break;

		case 100000:
			Globals.m_selectedChipIndex = 9;	

			break;
		}

		// The click sound plays only when m_id is 2; otherwise the sound comes from
		// OnPointerEnter.
		if (FileReader.m_fileReader.m_id == 2)
		{
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		if (FileReader.m_fileReader.m_id != 2)
		{
			GetComponent<AudioSource>().PlayOneShot(clip);

			if (!Globals.isMobile)
			{
				GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
			}
		}	
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		if (!Globals.isMobile)
		{
			GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
}
