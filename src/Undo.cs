/// <summary>
/// An entry of the undo stack: the bet and whether it was added ('A') or removed ('R').
/// </summary>
public class Undo
{
    public ABCart cartItem;
    /// <summary>
    /// ABMouseEventScript pushes only 'A' and 'R'.
    /// </summary>
    public char operation;
}
