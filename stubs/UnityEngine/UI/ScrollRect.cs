// Stands in for the engine's UI ScrollRect: holds the scroll position and raises onValueChanged when it is set.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public UnityEvent<Vector2> onValueChanged { get; set; } = new UnityEvent<Vector2>();

        public Scrollbar horizontalScrollbar { get; set; }

        public Scrollbar verticalScrollbar { get; set; }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                m_NormalizedPosition = value;
                if (horizontalScrollbar != null)
                    horizontalScrollbar.value = value.x;
                if (verticalScrollbar != null)
                    verticalScrollbar.value = value.y;
                onValueChanged.Invoke(value);
            }
        }
    }
}
