/*
 * Holds one button's command handler, its bet amount and a last-bet flag.
 */
using UnityEngine;


public struct SingleButtonDataStruct
{
    public bool IsLastBetHere;
    public IButtonData ButtonCommands;
    public int BetAmount;
}
