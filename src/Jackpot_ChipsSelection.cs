/*
 * On a left press, sets the shared Jackpot_GameManger.ChipSelecte from this chip object's name,
 * which must match one of the listed denominations exactly. Jackpot_BetClick reads that value when
 * it adds or removes stakes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Jackpot_ChipsSelection : MonoBehaviour,IPointerDownHandler
{
    // Use this for initialization
    void Start () {
		
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Any other name goes to the default case and leaves the previously selected chip
            // unchanged, so a chip object with a different name has no effect.
            switch (gameObject.name)
            {
                case "1":
                    Jackpot_GameManger.ChipSelecte = 1;
                    break;
                case "5":
                    Jackpot_GameManger.ChipSelecte = 5;
                    break;
                case "10":
                    Jackpot_GameManger.ChipSelecte = 10;
                    break;
                case "50":
                    Jackpot_GameManger.ChipSelecte = 50;
                    break;
                case "100":
                    Jackpot_GameManger.ChipSelecte = 100;
                    break;
                case "500":
                    Jackpot_GameManger.ChipSelecte = 500;
                    break;
                case "1000":
                    Jackpot_GameManger.ChipSelecte = 1000;
                    break;
                default:
                    break;

            }
            Debug.Log(Jackpot_GameManger.ChipSelecte);

        }
    }
}
