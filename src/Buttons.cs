/*
 * Names the command buttons, numbered from zero in declaration order.
 */
using UnityEngine;

public enum Buttons
{
    Next,
    Box,
    Add,
    LP,
    Print,
    Clear,
    AdvGame,
    CanTran,
    Reprint,
    Lobby,
    History,
    Main,
    Scheme,
    Play
}
