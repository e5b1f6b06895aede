/*
 * Adds the current bet to the cart table. AddRow gets an entry from DerbyMainScript.SetCart and
 * merges it into an existing entry with the same bets and play option. Otherwise it appends the
 * entry together with a new row prefab under Viewport/Content. UpdateRow keeps
 * DerbyMainScript.TotalQuantity in step with each row's shown quantity. The static fields are set
 * in Start, so Start must run before any static call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class DerbyTableScript : MonoBehaviour
{
    public GameObject tableRow;
    public static DerbyTableScript tableScript;
    public static Transform content;
    private static GameObject tableCell;
    void Start()
    {
        tableScript = this;
        tableCell = tableRow;
        content = transform.Find("Viewport").Find("Content");
    }
    public static bool AddRow()
    {
        DerbyMyCart cart;
        cart = new DerbyMyCart();
        // A failed SetCart or an empty bet array returns false and leaves the cart untouched.
        if (DerbyMainScript.SetCart(out cart) && cart.myBets.Length > 0)
        {
            for (int i = 0; i < DerbyMainScript.cartList.Count; i++)
            {
                // Only an entry with the same bets and the same play option is merged; UpdateRow
                // adds the quantity's change to the running total.
                if (cart.myBets.SequenceEqual(DerbyMainScript.cartList[i].myBets))
                {
                    if (cart.myplayOption == DerbyMainScript.cartList[i].myplayOption)
                    {
                        var tempCart = DerbyMainScript.cartList[i];
                        // The entry is copied out, its quantity raised by the input field's value,
                        // and stored back before UpdateRow reads it.
                        tempCart.myQuantity += int.Parse(DerbyMainScript.mainScript.quantityInputField.text);
                        DerbyMainScript.cartList[i] = tempCart;
                        UpdateRow(i);

                        DerbyMainScript.mainBet = new List<int>();
                        return true;
                    }
                }
            }

        }
        else
        {
            return false;
        }

        // The ten-entry cap applies only to new entries; merges above return before reaching it.
        if (DerbyMainScript.cartList.Count >= 10)
        {
            MessageBox.Show("No More than 10 bets");
            return false;
        }

        DerbyMainScript.cartList.Add(cart);
        try
        {
            var rowPrefab = Instantiate(tableCell);
            rowPrefab.transform.SetParent(content, false);
            DerbyMainScript.rows.Add(rowPrefab.GetComponent<DerbyRowScript>());
            // bets must be set before the row's Start runs, since SetJerseyImages reads it there.
            rowPrefab.GetComponent<DerbyRowScript>().bets = DerbyMainScript.cartList[DerbyMainScript.cartList.Count - 1].myBets;
            UpdateRow(DerbyMainScript.cartList.Count - 1);
            DerbyMainScript.mainBet = new List<int>();
            return true;
        }
        catch (System.ArgumentException e)
        {
            // On ArgumentException the just-added cart entry is taken out again.
            DerbyMainScript.cartList.RemoveAt(DerbyMainScript.cartList.Count - 1);
            print(e.Message + "CartWindow Needs to be instantiate first");
            return false;
        }
    }
    public static void UpdateRow(int index)
    {
        try
        {
            // Adds the difference between the stored and shown quantity: a new row showing 0 that
            // becomes 5 adds 5, and a merge from 5 to 8 adds 3.
            DerbyMainScript.TotalQuantity += DerbyMainScript.cartList[index].myQuantity - DerbyMainScript.rows[index].Quantity;
            DerbyMainScript.rows[index].Quantity = DerbyMainScript.cartList[index].myQuantity;
        }
        catch (System.ArgumentOutOfRangeException e)
        {
            print("Exception:" + e.ParamName);
        }
    }
    public static void ClearCart()
    {
        if (DerbyMainScript.cartList.Count > 0)
        {
            DerbyMainScript.cartList = new List<DerbyMyCart>();
            DerbyMainScript.rows = new List<DerbyRowScript>();
            // Destroys rows from the last content child down to index 0 by recursion.
            tableScript.Clear(content.childCount - 1);
            DerbyMainScript.mainBet = new List<int>();
            DerbyMainScript.TotalQuantity = 0;
        }
    }
    void Clear(int rowNumber)
    {
        if (rowNumber >= 0)
        {
            Destroy(content.GetChild(rowNumber).gameObject);
            Clear(--rowNumber);
        }

    }
}
