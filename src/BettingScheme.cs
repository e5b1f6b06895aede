/*
 * Numbers the betting schemes; ZOCorzC is an alias with MainScheme's value, zero.
 */
using UnityEngine;

public enum BettingScheme
{
    MainScheme = 0,
    ZOCorzC = MainScheme,
    _1st2ndPosition = 1,
    _2nd3rdPosition = 2,
    _1st3rdPosition = 3,
    Sequence = 4,
    Position = 5,
    Box = 6,
    BoxCombinations = 7
}
