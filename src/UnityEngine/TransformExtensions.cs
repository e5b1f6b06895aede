/*
 * Destroys a transform's children from the last one backward until only keep remain. A keep of 0
 * removes them all.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class TransformExtensions
    {

        public static void DestroyChilds(this Transform parent, int keep)
        {
            var childCount = parent.childCount - 1;
            while (parent.childCount > keep)
            {
                // DestroyImmediate lowers childCount at once, which is what lets the loop end.
                Object.DestroyImmediate(parent.GetChild(childCount).gameObject);
                childCount--;
            }
        }
    }
}
