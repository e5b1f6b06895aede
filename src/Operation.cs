/*
 * Six bet operations: add, all, last bet, remove, vertical and horizontal.
 */
using UnityEngine;

public enum Operation
{
    Add,
    All,
    LastBet,
    Remove,
    Vertical,
    Horizontal
}
