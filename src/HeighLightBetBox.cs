/*
 * Switches a bet box's number and amount sprites between normal, highlight and win states. Pointer
 * hover shows the highlight. The global win-image events start or stop a 0.2-second blink on the
 * box whose sibling position equals the announced number. Handlers stay subscribed only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeighLightBetBox : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IheighLight
{
    [SerializeField]
    Image betAmountImage;
    [SerializeField]
    Image betNumberImage;
    [SerializeField]
    Sprite betNumberNormalImage;
    [SerializeField]
    Sprite betNumberHeightLightImage;
    [SerializeField]
    Sprite betNumberWinImage;
    [SerializeField]
    Sprite betAmountNormalImage;
    [SerializeField]
    Sprite betAmountHeightLightImage;
    [SerializeField]
    Sprite betAmountWinImage;
    [SerializeField]
    int SelfIndex;
    int blinkCount;


    void Awake()
    {
        // This overwrites any Inspector value, so the announced win number must equal the box's
        // position among its siblings.
        SelfIndex = transform.GetSiblingIndex();
    }

    private void OnEnable()
    {
        Globals.ACTION_WINIMAGE_OFF += WinLightOff;
        Globals.ACTION_WINIMAGE_ON += WinLightOn;
    }
    private void OnDisable()
    {
        Globals.ACTION_WINIMAGE_OFF -= WinLightOff;
        Globals.ACTION_WINIMAGE_ON -= WinLightOn;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        betAmountImage.sprite = betAmountHeightLightImage;
        betNumberImage.sprite = betNumberHeightLightImage;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        betAmountImage.sprite = betAmountNormalImage;
        betNumberImage.sprite = betNumberNormalImage;
    }
    public void WinLightOn(string WinNumber)
    {
        // Every listening box parses the number, so a non-integer string makes int.Parse throw.
        if (SelfIndex != int.Parse(WinNumber))
            return;
        blinkCount = 0;
        betAmountImage.sprite = betAmountWinImage;
        betNumberImage.sprite = betNumberWinImage;

        // Blink ticks alternate: count 1 shows normal, count 2 shows win, and so on, a full cycle
        // every 0.4 seconds until WinLightOff cancels it.
        InvokeRepeating("BlinkImages", 0, 0.2f);
    }

    void BlinkImages()
    {
        blinkCount++;
        if (blinkCount % 2 == 0)
        {
            betAmountImage.sprite = betAmountWinImage;
            betNumberImage.sprite = betNumberWinImage;
        }
        else
        {
            betAmountImage.sprite = betAmountNormalImage;
            betNumberImage.sprite = betNumberNormalImage;
        }
    }

    public void WinLightOff(string WinNumber)
    {
        if (SelfIndex != int.Parse(WinNumber))
            return;
        CancelInvoke("BlinkImages");
        betAmountImage.sprite = betAmountNormalImage;
        betNumberImage.sprite = betNumberNormalImage;

    }

}
