// Stands in for the engine's UI Mask and RectMask2D: components that are only enabled or disabled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
    }

    public class RectMask2D : UIBehaviour
    {
    }
}
