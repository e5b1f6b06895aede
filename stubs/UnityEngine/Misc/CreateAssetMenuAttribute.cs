// Stand-in for UnityEngine.CreateAssetMenuAttribute: an editor menu entry for ScriptableObject assets; holds its values only.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
