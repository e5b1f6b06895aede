/*
 * Extension methods that jump a ScrollRect to an edge by setting normalizedPosition. Each one sets
 * both axes, so ScrollToRight also moves to the bottom, and ScrollToLeft gives the same position
 * as ScrollToBottom.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public static class ScrollRectExtensions
    {
        public static void ScrollToTop(this ScrollRect scrollRect)
        {
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }

        public static void ScrollToBottom(this ScrollRect scrollRect)
        {
            scrollRect.normalizedPosition = new Vector2(0, 0);
        }

        public static void ScrollToLeft(this ScrollRect scrollRect)
        {
            scrollRect.normalizedPosition = new Vector2(0, 0);
        }

        public static void ScrollToRight(this ScrollRect scrollRect)
        {
            scrollRect.normalizedPosition = new Vector2(1, 0);
        }
    }
}
