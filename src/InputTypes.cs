/*
 * Three positive-integer input modes: plain, excluding preceding zeros, and accepting Z.
 */
using UnityEngine;

public enum InputTypes
{
    PositiveIntegers,
    PositiveIntegersExceptPreceding0,
    PositiveIntegersWithZCharacter
}
