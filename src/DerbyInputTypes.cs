/*
 * Three kinds of positive-integer input, differing in preceding zeros and a Z character.
 */
using UnityEngine;

public enum DerbyInputTypes
{
    PositiveIntegers,
    PositiveIntegersWithoutPreceding0,
    PositiveIntegersWithZCharacter
}
