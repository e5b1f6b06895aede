/*
 * One row of the cart table, showing a bet set and its quantity. Its remove button deletes cart
 * entries with the same bet sequence, together with the row entry at that index, lowers PlayCount,
 * and resets the main buttons when the cart becomes empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowScript : MonoBehaviour
{
    public int[] bets;
    public int quantity;
    public Text[] betsText;
    public Text quantityText;
    public Button removeButton;
    AudioSource recycle;
    void Start()
    {
        recycle = TableScript.tableScript.recycle;
        removeButton.onClick.AddListener(() => {
            RemoveRow();
        });

        for (int i = 0; i < bets.Length; i++)
        {
            // Bets are stored zero-based, so bet 0 is shown as "1"; betsText needs at least as
            // many entries as bets.
            betsText[i].text = (bets[i] + 1).ToString();
        }
    }
    void Update()
    {
        // Refreshed every frame because TableScript.UpdateRow changes quantity from outside.
        quantityText.text = quantity.ToString();
    }

    public void RemoveRow()
    {
        for (int i = 0; i < KenoMainScript.cartList.Count; i++)
        {
            if (System.Linq.Enumerable.SequenceEqual(KenoMainScript.cartList[i].myBets, bets))
            {
                KenoMainScript.rows.RemoveAt(i);
                KenoMainScript.cartList.RemoveAt(i);
                KenoMainScript.PlayCount -= quantity;
                recycle.Play();
            }
        }
        if (KenoMainScript.cartList.Count == 0)
        {
            KenoMainScript.mainScript.playButton.interactable = false;
            TableScript.tableScript.removeAllButton.interactable = false;
            KenoMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
            KenoMainScript.mainScript.m_lastBet.gameObject.SetActive(true);
            KenoMainScript.lastBet1 = false;
        }
        Destroy(gameObject);
        KenoMainScript.counterCart--;
    }
}
