// Stands in for the engine's UnityAction delegates (no argument and one argument).
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
