/*
 * Result of a bet-box read: an error flag, its message and an amount.
 */
using UnityEngine;


public struct GetBetBoxData
{
    public bool IsEroor;
    public string Error;
    public int Amount;

}
