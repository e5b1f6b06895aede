/*
 * Handles pointer events on one chip button. A click makes this chip the current bet chip in the
 * shared RouletteMainScript state, and hovering changes its scale and can play a sound. Scales
 * across the chip row are 1.2 for the selected chip, 0.8 for others at rest, and 1 while hovered
 * on desktop or American layouts. A click first hides any trophy object. Only when
 * Globals.boolInteractable is true does it update the selection and, on the mobile non-American
 * layout, copy the chip's sprite and label onto the coin button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;


public class ChipClickScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler{

    public AudioClip clip;
    public GameObject m_AudioSrcObj;
	// Use this for initialization
	void Awake ()
    {
        // OnPointerEnter plays its clip through the AudioSource on this object, so that named
        // object needs an AudioSource or the call throws.
        m_AudioSrcObj = GameObject.Find("ChipContainer");
    }

    public void OnPointerClick(PointerEventData eventData) 
    {
        if(StopBall.tempObjTrophy!=null)
        {
            StopBall.tempObjTrophy.SetActive(false);
            if(Globals.isMobile &&!Globals.isAmericanRoullete)
            StopBall.m_stopBall.M_canvasTrophy.SetActive(false);
        }
        if (Globals.boolInteractable == true)
        {
            string tempname;
            // TrimEnd removes any trailing run of the listed characters, so "25(Clone)" becomes
            // "25"; int.Parse throws if the rest is not a number.
            tempname = gameObject.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' });
            RouletteMainScript.ChipSelected = int.Parse(tempname);
            Globals.RouletteChipSelected = this.gameObject.name;
            if (RouletteMainScript.Coin != null)
            {
                // Shrinks the previously selected chip back to normal size before this chip takes
                // over the selection.
                RouletteMainScript.Coin.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if(Globals.isMobile&&Globals.isAmericanRoullete==false&&!RouletteMainScript.m_roulMainScript.TierZoomBoolVal)
            {
                // Re-enables the line renderer on the first 157 bet buttons, so BetButtonsChilds
                // must hold at least that many entries.
                for(int i=0;i<157;i++)
                {
                    RouletteMainScript.m_roulMainScript.BetButtonsChilds[i].GetComponent<LineRendering>().enabled = true;
                }
            }
            RouletteMainScript.Coin = this.gameObject;
            RouletteMainScript.Coin.transform.localScale = new Vector3(1.2f,1.2f, 1.2f);
            if(Globals.isMobile &&Globals.isAmericanRoullete==false)
            {
                RouletteMainScript.m_roulMainScript.m_coinbuttimage.transform.GetComponent<Transform>().GetComponent<UnityEngine.UI.Image>().sprite = RouletteMainScript.Coin.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
                RouletteMainScript.m_roulMainScript.m_coinbuttimage.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = RouletteMainScript.Coin.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text;
                if(RouletteMainScript.m_roulMainScript.m_sideMenu.activeSelf)
                RouletteMainScript.m_roulMainScript.m_sideMenu.SetActive(false);
            }

        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if ((Globals.isMobile && Globals.isAmericanRoullete == false)&&Globals.RouletteStarted)
        {
            m_AudioSrcObj.GetComponent<AudioSource>().PlayOneShot(clip);
        }
        if (!Globals.isMobile ||Globals.isAmericanRoullete)
        {
            this.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);

        }
    }
    
     public void OnPointerExit(PointerEventData eventData)
    {
        if (!Globals.isMobile||Globals.isAmericanRoullete)
        {
            // The selected chip keeps its enlarged 1.2 scale when the pointer leaves.
            if (RouletteMainScript.Coin != gameObject)
                this.GetComponent<Transform>().localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }
}
