/*
 * Extension that sets a GameObject's layer and, unless includeChildren is false, the layer of
 * every descendant, inactive ones included.
 */
using UnityEngine;

namespace Velvero
{
    public static class GameObjectEx
    {
        public static void setLayer(this GameObject self, int layer, bool includeChildren = true)
        {
            self.layer = layer;
            if (includeChildren)
            {
                // The result also contains this object's own Transform.
                var children = self.transform.GetComponentsInChildren<Transform>(true);
                for (var i = 0; i < children.Length; ++i)
                {
                    children[i].gameObject.layer = layer;
                }
            }
        }
    }
}
