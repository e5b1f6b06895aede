/*
 * Cart line holding a bet string and its quantity.
 */
using UnityEngine;

public struct TDMyCart
{
    public string myBet;

    public int myQuantity;
}
