/*
 * Turns a click on a chip into the selected bet value and its slot index, and scales the chip on
 * hover. The value is read from the object's name, so a clone named "500(Clone)" gives 500 and
 * slot 4. Both values are stored globally so that a panel rebuild can reselect the same chip.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ThreeDiceChipClickScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public AudioClip clip;
    public void OnPointerClick(PointerEventData eventData)
    {
        // TrimEnd strips any trailing characters from this set rather than the exact suffix, which
        // removes Unity's "(Clone)" and keeps the digits. If what remains is not a plain integer,
        // int.Parse throws.
        string getChipValue = gameObject.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')'});
        ThreeDiceMainScript.ChipSelected = int.Parse(getChipValue);

        // A value other than the ten listed leaves the previous index unchanged.
        switch (ThreeDiceMainScript.ChipSelected)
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

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The sound plays on every hover, including on mobile, where only the scaling is skipped.
        GetComponent<AudioSource>().PlayOneShot(clip);
        if (!Globals.isMobile)
            GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Returns the chip to unit scale, undoing the 1.1 enlargement from hover.
        if (!Globals.isMobile)
            GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
    }
}
