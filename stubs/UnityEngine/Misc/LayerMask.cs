// Stands in for the engine's LayerMask: layer numbers by name (the built-in ones, then 8, 9, ... in order of first use).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        static int s_NextLayer = 8;

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName == null)
                return -1;
            if (!s_Layers.TryGetValue(layerName, out layer))
            {
                if (s_NextLayer > 31)
                    return -1;
                layer = s_NextLayer++;
                s_Layers[layerName] = layer;
            }
            return layer;
        }
    }
}
