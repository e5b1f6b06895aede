/*
 * Shows the win popup. Enabling it hides the listed objects, shows TotalWin, cycles the sprites on
 * a repeating timer and scales the popup up. After OffWinTime it scales back down. It then
 * restores the hidden objects, stops the cycle, raises ACTION_OFF_WINOBJECT so listeners can move
 * on, and deactivates itself.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WinningPopup : MonoBehaviour
{

    [SerializeField] private int ScaleSize = 5;
    [SerializeField] private float TimeToScale = .5f;
    [SerializeField] private Ease ease;
    [SerializeField] private Sprite[] LoopImages;
    [SerializeField] private GameObject[] HideObjectsFromImages;
    [SerializeField] private TMP_Text WinAmountText;
    [SerializeField] private Image WinImage;
    int count;
    [Range(0, 1)]
    [SerializeField] float ImagePerLoopTimeInSeconds = .02f;
    [Range(3, 5)]
    [SerializeField] float OffWinTime = 3f;
    void Start()
    {

    }
    void OnEnable()
    {
        GameobjectHideAndShow(false);
        WinAmountText.text = Globals.TotalWin.ToString();
        // A repeat rate of 0 would make InvokeRepeating do nothing.
        InvokeRepeating("LoopingImage", 0, ImagePerLoopTimeInSeconds);
        Invoke("StopWin", OffWinTime);
        transform.DOScale(Vector3.one * ScaleSize, TimeToScale).SetEase(ease);
    }

    void LoopingImage()
    {
        // The modulo wraps the index: with 4 sprites, a count of 5 shows sprite 1. count is never
        // reset, so the next showing continues from there.
        WinImage.sprite = LoopImages[count % LoopImages.Length];
        count++;
    }
    void StopWin()
    {
        transform.DOScale(Vector3.one, TimeToScale).SetEase(ease).OnComplete(() =>
        {
            AllOff();
        });
    }
    void AllOff()
    {
        GameobjectHideAndShow(true);
        CancelInvoke("LoopingImage");
        // Raised before deactivation; SingleJP uses it to reopen betting.
        Globals.ACTION_OFF_WINOBJECT();
        gameObject.SetActive(false);
    }
    void GameobjectHideAndShow(bool b)
    {
        // With an empty list there is nothing to hide or show.
        if (HideObjectsFromImages.Length <= 0) return;
        for (int i = 0; i < HideObjectsFromImages.Length; i++)
        {
            HideObjectsFromImages[i].SetActive(b);
        }
    }

}
