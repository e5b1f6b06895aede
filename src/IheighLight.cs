/*
 * Contract for turning a win highlight on and off, keyed by a string.
 */
using UnityEngine;

public interface IheighLight
{
    void WinLightOn(string win);
    void WinLightOff(string win);
}
