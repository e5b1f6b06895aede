// Stands in for the tween library's extension methods: settings (TweenSettingsExtensions), Duration (TweenExtensions),
// the Transform shortcuts (ShortcutExtensions) and the UI ones (DOTweenModuleUI).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener From(this Tweener t)
        {
            t.MakeFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Place(s.LoopDuration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Place(s.LastStart, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Place(atPosition, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (!includeLoops)
                return t.LoopDuration;
            return t.loops < 0 ? float.PositiveInfinity : t.LoopDuration * t.loops;
        }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }

        private static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        private static float Add(float a, float b) { return a + b; }

        /// <summary>
        /// Snapping is ignored in this stub, here and in DOMoveX and DOMoveY, unlike DOTween, where
        /// true rounds every tweened value to a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Vector3.Lerp, Add);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<float>(target, () => target.position.x,
                v => { Vector3 p = target.position; p.x = v; target.position = p; }, endValue, duration, Lerp, Add);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<float>(target, () => target.position.y,
                v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration, Lerp, Add);
        }

        // Fast takes the shortest way to the end rotation; FastBeyond360 turns through the whole angle given.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.Fast)
                return target.DORotateQuaternion(Quaternion.Euler(endValue), duration);
            return new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Vector3.Lerp, Add);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return new TweenerCore<Quaternion>(target, () => target.rotation, v => target.rotation = v, endValue, duration, Quaternion.Lerp, null);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp, Add);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.localScale.y,
                v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration, Lerp, Add);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.color.a,
                v => { Color c = target.color; c.a = v; target.color = c; }, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        /// <summary>
        /// Snapping is ignored in this stub as well, unlike DOTween, where true rounds the anchored
        /// position to whole numbers.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration,
                Vector2.Lerp, (a, b) => a + b);
        }
    }
}
