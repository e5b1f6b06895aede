/*
 * Cart entry holding a play option, a quantity, and bets marshalled inline as four unsigned 32-bit
 * values.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public struct DerbyMyCart
{
    public string myplayOption;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
    public int[] myBets;

    public int myQuantity;

}
