// Stands in for the engine's KeyCode: the keys the scripts test.
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Tab,
        Return,
        Escape,
        A,
        B,
        M,
        N,
        P,
        KeypadEnter,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        PageUp,
        PageDown,
        F5,
        F6,
        RightShift,
        LeftShift,
        AltGr
    }
}
