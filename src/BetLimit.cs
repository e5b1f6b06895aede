/*
 * Holds one integer limit for each bet group: Akda, SP, DP and Triple.
 */
using UnityEngine;


public struct BetLimit
{
    public int Akda;
    public int SP;
    public int DP;
    public int Triple;
}
