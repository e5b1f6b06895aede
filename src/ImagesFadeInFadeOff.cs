/*
 * Runs two repeating effects. A DOTween tween moves the highlight image's alpha from 0 to 1 over
 * TimeTofade seconds with an InBounce ease and loops forever. Every half second, ImagesBlinking
 * switches a sprite between Images[0] and Images[1]. It targets the countdown image when the
 * current game's dr_type contains "F", and otherwise the play button's image.
 */
using System;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ImagesFadeInFadeOff : MonoBehaviour
{
    [SerializeField]
    private Image HeighlightImage = null;

    [SerializeField]
    private float TimeTofade = 0;

    public Button PlayButton_Image;
    public Image CountdownImage;
    public Sprite[] Images;
    public int count;
    string DrType = String.Empty;

    private void Start()
    {
        // dr_type is decoded once here. Every later blink uses it to choose which image to change.
        DrType = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        InvokeRepeating("ImagesBlinking", .5f, .5f);
        DOVirtual.Float(0,1,TimeTofade, v => {HeighlightImage.color = new Color(1, 1, 1, v); }).SetEase(Ease.InBounce).SetLoops(-1);
    }

    /// <summary>
    /// Called by InvokeRepeating through its name string, so renaming the method stops the
    /// blinking. count alternates between 0 and 1, so Images needs at least two sprites.
    /// </summary>
    public void ImagesBlinking()
    {
        if (DrType.Contains("F"))
        {
            if (count == 0)
            {
                CountdownImage.sprite = Images[count];
                count = 1;
            }
            else
            {
                CountdownImage.sprite = Images[count];
                count = 0;
            }
        }
        else
        {
            if (count == 0)
            {
                PlayButton_Image.transform.GetComponent<Image>().sprite = Images[count];
                count = 1;
            }
            else
            {
                PlayButton_Image.transform.GetComponent<Image>().sprite = Images[count];
                count = 0;
            }
        }
    }
}
