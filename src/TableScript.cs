/*
 * Cart window for Keno bets, coordinating KenoMainScript.cartList, the parallel rows list and the
 * UI rows under Content. OnEnable publishes the instance statically and enables remove-all only
 * for a non-empty cart; Start caches the row prefab and Content, which the static AddRow needs.
 * AddRow validates quantity and the 100 limit, then either adds the quantity to an entry with the
 * same bets or appends a new entry and row. ClearCart and PlayResetFunc empty the cart and destroy
 * the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TableScript : MonoBehaviour
{
    public AudioSource recycle;
    public Button closeButton;
    public Button removeAllButton;
    public GameObject tableRow;
    public static Transform content;
    static GameObject tableCell;
    public static TableScript tableScript;

    void OnEnable()
    {
        tableScript = this;
        if (KenoMainScript.cartList != null)
		{
			if(KenoMainScript.cartList.Count > 0)
			{
				removeAllButton.interactable = true;
			}
			else
			{
				removeAllButton.interactable = false;
			}
		}
		else
		{
			removeAllButton.interactable = false;
		}
    }

    void Start()
    {
        tableCell = tableRow;
        // This exact hierarchy must exist under the window.
        content = transform.Find("Scroll View").Find("Viewport").Find("Content");
        closeButton.onClick.AddListener(() => {
            CloseWindow();
        });
        removeAllButton.onClick.AddListener(() => {
            ClearCart();
        });
    }

    public static bool AddRow()
    {
        if (KenoMainScript.GetQuantity() > 0)
        {
            GameObject TableRow;
            MyCart cart = new MyCart();
            if (KenoMainScript.SetCart(out cart) && cart.myBets.Length > 0)
            {
                // Checks the running total plus quantity against 100: with TotalBet 95 and
                // quantity 10 the sum 105 is refused.
                if (Globals.TotalBet + KenoMainScript.quantity > 100f)
                {
                	MessageBox.Show("Upper Limit Reached");
                	return false ;
                }
                // PlayCount rises before the duplicate search, so it counts merged and new entries
                // alike.
                KenoMainScript.PlayCount += KenoMainScript.quantity;
                for (int i = 0; i < KenoMainScript.cartList.Count; i++)
                {
                    // Order-sensitive match: an identical bet sequence gets a new entry with both
                    // quantities summed, for example 3 plus 2 gives 5, and no new row.
                    if (System.Linq.Enumerable.SequenceEqual(cart.myBets, KenoMainScript.cartList[i].myBets))
                    {
                        KenoMainScript.cartList[i] = new MyCart(KenoMainScript.cartList[i].myBets, KenoMainScript.cartList[i].myQuantity + KenoMainScript.GetQuantity());
                        UpdateRow(i);
                        return true;
                    }
                }

            }
            else
            {
                MessageBox.Show("Place your BETs please!");
                return false;
            }
            // Reached only when no existing entry had the same bets.
            KenoMainScript.cartList.Add(cart);
            try
            {
                TableRow = Instantiate(tableCell);
                TableRow.transform.SetParent(content);
                TableRow.GetComponent<RectTransform>().localScale = new Vector2(Screen.width / 1600f * TableRow.GetComponent<RectTransform>().localScale.y, Screen.width / 1600f * TableRow.GetComponent<RectTransform>().localScale.y);
                KenoMainScript.rows.Add(TableRow.GetComponent<RowScript>());
                // The row shares the cart entry's bets array; RowScript.RemoveRow compares against
                // it.
                TableRow.GetComponent<RowScript>().bets = KenoMainScript.cartList[KenoMainScript.cartList.Count - 1].myBets;
                UpdateRow(KenoMainScript.cartList.Count - 1);
				KenoMainScript.counterCart++;
				tableScript.removeAllButton.interactable = true;

			}
            catch (ArgumentException ex)
            {
                // Undoes the append and the PlayCount increase when the row cannot be created, for
                // example while tableCell is still null.
                KenoMainScript.cartList.RemoveAt(KenoMainScript.cartList.Count - 1);
                KenoMainScript.PlayCount -= KenoMainScript.quantity;
                print(ex.Message + " CartWindow Needs to be instantiate first");
                return false;
            }
        }
        else
        {
            MessageBox.Show("The QUANTITY should be more than 0!");
            return false;
        }
        return true;

    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public static void UpdateRow(int index)
    {
        try
        {
            // rows and cartList are kept index-aligned; a bad index is logged, not thrown.
            KenoMainScript.rows[index].quantity = KenoMainScript.cartList[index].myQuantity;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            print("Exception: " + ex.ParamName + " index=" + index);
        }
    }

    public static void ClearCart()
    {
        try
        {
            if (KenoMainScript.cartList.Count > 0)
            {
                KenoMainScript.counterCart = 0;
                tableScript.recycle.Play();
                tableScript.removeAllButton.interactable = false;
                KenoMainScript.cartList.Clear();
                KenoMainScript.PlayCount = 0;
                KenoMainScript.rows.Clear();
                // Stops at index 1, so the first child of Content is kept.
                for (int i = content.childCount - 1; i > 0; i--)
                {
                    Destroy(content.GetChild(i).gameObject);
                }
                // Main buttons are reset when drtype starts with 'F', or with 'O' while the
                // auto-spin count is zero.
                if(KenoMainScript.drtype[0] == 'F'||(KenoMainScript.drtype [0] =='O' && AutoSpinControler.thisObj != null && AutoSpinControler.thisObj.spin == 0))
                   {
                    KenoMainScript.mainScript.playButton.interactable = false;
					TableScript.tableScript.removeAllButton.interactable = false;
					KenoMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
                    KenoMainScript.mainScript.m_lastBet.gameObject.SetActive(true);
                    KenoMainScript.lastBet1 = false;
                    KenoMainScript.mainScript.autoButton.interactable = true;
                    }
            }
            // In 'O' mode the auto loop is stopped even when the cart was already empty.
            if (KenoMainScript.drtype[0] == 'O')
            {
                AutoSpinControler.thisObj.loop = false;
            }
        }
        catch (UnityException)
        {

        }
    }
    public static void PlayResetFunc()
    {
        if (KenoMainScript.cartList.Count > 0)
        {
            tableScript.recycle.Play();
            tableScript.removeAllButton.interactable = false;
            // Assigns new lists instead of clearing, so code holding the old lists still sees
            // their contents; PlayCount and counterCart are left as they are.
            KenoMainScript.cartList = new List<MyCart>();
            KenoMainScript.rows = new List<RowScript>();
            for (int i = content.childCount - 1; i > 0; i--)
            {
                Destroy(content.GetChild(i).gameObject);
            }
            
            KenoMainScript.mainScript.playButton.interactable = false;

        }
    }

}
