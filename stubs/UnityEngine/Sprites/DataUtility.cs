// Stand-in for the UnityEngine.Sprites namespace: STMainScript.cs imports it and uses none of its members,
// so it holds only the namespace's utility class, empty.
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
    }
}
