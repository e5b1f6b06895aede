/*
 * Undo record: a cart item plus a one-character operation code.
 */
using UnityEngine;


public struct TDUndo
{
    public TDMyCart cartItem;
    public char operation;
}
