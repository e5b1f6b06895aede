/*
 * Chip selector: a left press on a chip toggle sets SingleJPMainScript.chipSelected from the
 * toggle's GameObject name, and the pointer entering plays clip through the object's AudioSource.
 * The bet slots read chipSelected when staking.
 */
using System.Collections.Generic;
using Kimaya;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SingleJPChipsScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    public AudioClip clip;
    static Dictionary<string, int> jk;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Names map Toggle00 to 1, Toggle0 to 2, and Toggle1 through Toggle7 to 5, 10, 25, 50,
            // 100, 500 and 1000. Any other name, and any press that isn't left, leaves the
            // previous selection unchanged.
            switch (gameObject.name)
            {
                case "Toggle00":
                    {
                        SingleJPMainScript.chipSelected = 1;
                        break;
                    }
                case "Toggle0":
                    {
                        SingleJPMainScript.chipSelected = 2;
                        break;
                    }
                case "Toggle1":
                    {
                        SingleJPMainScript.chipSelected = 5;
                        break;
                    }
                case "Toggle2":
                    {
                        SingleJPMainScript.chipSelected = 10;
                        break;
                    }
                case "Toggle3":
                    {
                        SingleJPMainScript.chipSelected = 25;
                        break;
                    }
                case "Toggle4":
                    {
                        SingleJPMainScript.chipSelected = 50;
                        break;
                    }
                case "Toggle5":
                    {
                        SingleJPMainScript.chipSelected = 100;
                        break;
                    }
                case "Toggle6":
                    {
                        SingleJPMainScript.chipSelected = 500;
                        break;
                    }
                case "Toggle7":
                    {
                        SingleJPMainScript.chipSelected = 1000;
                        break;
                    }
            }
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Needs an AudioSource on the same object; PlayOneShot lets overlapping hover sounds play
        // together.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
