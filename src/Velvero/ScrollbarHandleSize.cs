/*
 * Keeps the handle size of the sibling ScrollRect's horizontal and vertical scrollbars within
 * minSize and maxSize. Awake caches the ScrollRect; the clamp runs as a listener added in OnEnable
 * and removed in OnDisable, so it applies only when the scroll position changes and only while
 * enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Velvero
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollbarHandleSize : UIBehaviour
    {
        ScrollRect scrollRect = null;
        public float maxSize = 1f;
        public float minSize = 0.1f;

        protected override void Awake()
        {
            base.Awake();

            this.scrollRect = this.GetComponent<ScrollRect>();
        }

        protected override void OnEnable()
        {
            this.scrollRect.onValueChanged.AddListener(this.onValueChanged);
        }

        protected override void OnDisable()
        {
            this.scrollRect.onValueChanged.RemoveListener(this.onValueChanged);
        }

        /// <summary>
        /// A missing scrollbar is skipped; with minSize 0.1 a handle size of 0.04 becomes 0.1.
        /// </summary>
        public void onValueChanged(Vector2 value)
        {
            // clamp horizontal size
            var horizontal = this.scrollRect.horizontalScrollbar;
            if (horizontal != null)
            {
                // Max is tested first, so if minSize exceeds maxSize an oversized handle is set to
                // maxSize.
                if (horizontal.size > maxSize)
                {
                    horizontal.size = maxSize;
                }
                else if (horizontal.size < minSize)
                {
                    horizontal.size = minSize;
                }
            }

            // clamp vertical size
            var vertical = this.scrollRect.verticalScrollbar;
            if (vertical != null)
            {
                if (vertical.size > maxSize)
                {
                    vertical.size = maxSize;
                }
                else if (vertical.size < minSize)
                {
                    vertical.size = minSize;
                }
            }
        }
    }
}
