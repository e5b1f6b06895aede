/*
 * Chip selector: a left click stores the chip's value in DoubleMainSCript.chipSelected, which the
 * bet button scripts then use for staking or removing, and plays a click sound. On non-mobile
 * builds, hovering enlarges the chip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleJPChipsToggleScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    public AudioClip clip;
    static Dictionary<String, Int32> ky;
    public void OnPointerDown(PointerEventData eventData)
    {
        

        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // The value comes from the object's name. An unlisted name leaves chipSelected
            // unchanged but still plays the sound.
            switch (this.gameObject.name)
            {
                case "Chip1":
                    DoubleMainSCript.chipSelected = 1;
                    break;
                case "Chip5":
                    DoubleMainSCript.chipSelected = 5;
                    break;
                case "Chip10":
                    DoubleMainSCript.chipSelected = 10;
                    break;
                case "Chip20":
                    DoubleMainSCript.chipSelected = 20;
                    break;
                case "Chip50":
                    DoubleMainSCript.chipSelected = 50;
                    break;
                case "Chip100":
                    DoubleMainSCript.chipSelected = 100;
                    break;
                case "Chip500":
                    DoubleMainSCript.chipSelected = 500;
                    break;
                case "Chip1k":
                    DoubleMainSCript.chipSelected = 1000;
                    break;
                case "Chip5k":
                    DoubleMainSCript.chipSelected = 5000;
                    break;
                    
            }
            // Needs an AudioSource on the same object.
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
        if( !Globals.isMobile)
        {
            // Scales to 110 percent, and nothing in this class sets the scale back.
            GetComponent<Transform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }
}
