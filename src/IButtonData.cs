using UnityEngine;

/// <summary>
/// The Button Data interface.
/// </summary>
public interface IButtonData
{
    /// <summary>
    /// Buttons clicked actions.
    /// </summary>
    /// <param name="bet"></param>
    void ButtonClickedActions(int bet);
}
