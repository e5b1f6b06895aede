using UnityEngine;


/// <summary>
/// A model class for buttons.
/// </summary>
public struct ButtonDataStruct
{
    /// <summary>
    /// Holds one command per button alongside its bet amount.
    /// </summary>
    public IButtonData[] ButtonCommands;
    public int[] BetAmount;

}
