using UnityEngine;


/// <summary>
/// Last bet button action performing class.
/// </summary>
public interface ILastBet
{
    /// <summary>
    /// Stake of the last bet, used to repeat it.
    /// </summary>
    int lastbet
    {
        get;
        set;
    }
}
