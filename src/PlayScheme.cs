/*
 * Play groups named like BetLimit's fields, plus Else for anything outside them.
 */
using UnityEngine;

public enum PlayScheme
{
    Akda, SP, DP, Triple, Else
}
