/*
 * Represents one bet row in the cart table: it shows a play option, the chosen jerseys, and a
 * quantity with its amount, and it can remove itself from the shared cart. DerbyTableScript
 * creates rows and sets their bets and quantity. DerbyMainScript.rows and DerbyMainScript.cartList
 * hold rows and cart entries at matching indices, and RemoveRow depends on that match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class DerbyRowScript : MonoBehaviour
{
    static Dictionary<string, int> oc;
    [SerializeField] public string playOption;
    public int[] bets;
    public int quantity;
    /// <summary>
    /// -1 means the row takes its play option from the current DerbyMainScript.playOptionName; any
    /// other value reads it from that cart entry.
    /// </summary>
    public int cartlistindex = -1;
    public Text playOptionText;
    public Text quantityText;
    public Text amountText;
    public Button removeButton;
    public Image[] jerseyContainers;
    void Start()
    {
        removeButton.onClick.AddListener(() => { RemoveRow(); });
        // Start runs after the instantiating code has returned, so AddRow has already assigned
        // bets by the time the jersey images are chosen here.
        playOption = (cartlistindex == -1) ? DerbyMainScript.playOptionName : DerbyMainScript.cartList[cartlistindex].myplayOption;
        playOptionText.text = playOption;
        SetJerseyImages();
    }
    /// <summary>
    /// Setting the value also refreshes both labels; the amount is quantity times
    /// DerbyMainScript.betToAmountMuliplier, so 3 with a multiplier of 10 shows 30.
    /// </summary>
    public int Quantity
    {
        set
        {
            quantity = value;
            quantityText.text = quantity.ToString();
            amountText.text = (quantity * DerbyMainScript.betToAmountMuliplier).ToString();
        }
        get { return quantity; }
    }
    public void RemoveRow()
    {
        for (int i = 0; i < DerbyMainScript.cartList.Count; i++)
        {
            // Rows are matched on bets and play option, as AddRow merges them, so the index into
            // rows and cartList must stay aligned for both removals to hit the same entry.
            if (DerbyMainScript.cartList[i].myBets.SequenceEqual(bets) && DerbyMainScript.cartList[i].myplayOption == playOption)
            {
                // The total is reduced before removal, because the entry's quantity can't be read
                // once it is gone.
                DerbyMainScript.TotalQuantity -= DerbyMainScript.cartList[i].myQuantity;
                DerbyMainScript.rows.RemoveAt(i);
                DerbyMainScript.cartList.RemoveAt(i);
            }
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Fills three jersey slots for first, second and third place: slots named by the play option
    /// get jerseyImages[bets[n]] in bet order, and the others get jerseyImages[10]. For example,
    /// Split Pair with bets {2, 7} gives image 2, image 10, image 7. A play option matching no case
    /// leaves the sprites unchanged.
    /// </summary>
    public void SetJerseyImages()
    {
        switch (playOption)
        {
            case "First Position":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[10];
                break;
            case "Second Position":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[10];
                break;
            case "Front Pair":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[bets[1]];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[10];
                break;
            case "Third Position":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[bets[0]];
                break;
            case "Split Pair":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[bets[1]];
                break;
            case "Back Pair":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[10];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[bets[1]];
                break;
            case "Sequence":
                jerseyContainers[0].sprite = DerbyMainScript.jerseyImages[bets[0]];
                jerseyContainers[1].sprite = DerbyMainScript.jerseyImages[bets[1]];
                jerseyContainers[2].sprite = DerbyMainScript.jerseyImages[bets[2]];
                break;

        }
    }
}
