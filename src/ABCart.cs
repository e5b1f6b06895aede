/// <summary>
/// A bet placed on one area of the table.
/// </summary>
public class ABCart
{
    /// <summary>
    /// Set to the area's game object name in ABMouseEventScript.Start and copied into every undo
    /// entry.
    /// </summary>
    public string cartObject;
    /// <summary>
    /// In an area's own cart this is the running stake. In an undo entry it is the single amount
    /// added or removed.
    /// </summary>
    public int betamt;
}
