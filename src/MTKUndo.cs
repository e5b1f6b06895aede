/*
 * Records one undoable bet action: its cart item, the kind of operation and the play scheme.
 */
using UnityEngine;


public struct MTKUndo
{
    public MTKCart cartItem;
    public Operation operation;
    public PlayScheme scheme;
}
