/*
 * Value type pairing an array of bets with a quantity.
 */
using UnityEngine;
using DG.Tweening;





public struct MyCart
{
    public MyCart(int[] betsVal, int quantityVal) : this()
    {
        // Stores the caller's array reference, not a copy.
        myBets = betsVal;
        myQuantity = quantityVal;
    }

    public int[] myBets { get; set; }
    public int myQuantity { get; set; }
}
