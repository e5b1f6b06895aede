/*
 * Fixed index ranges for four bet-button groups: Akda 0–9, SP 10–129, DP 130–219 and Triple
 * 220–229, with end = start + count − 1.
 */
using UnityEngine;


public struct BetButtonCounts
{
    public struct Akda
    {
        public const short start = 0, end = 9, count = 10;
    }
    public struct SP
    {
        public const short start = 10, end = 129, count = 120;
    }
    public struct DP
    {
        public const short start = 130, end = 219, count = 90;
    }
    public struct Triple
    {
        public const short start = 220, end = 229, count = 10;
    }
}
