/*
 * Lower and upper integer limits attached to a string index.
 */
using UnityEngine;

public struct SetLimit
{
    public string Index;
    public int LowerLimit;
    public int UpperLimit;
}
