// Stands in for the tween library's DOTween and DOVirtual statics: creates tweens and moves every live tween on
// by Time.deltaTime in each engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> live = new List<Tween>();
        private static bool hooked;

        /// <summary>
        /// Init ignores all its arguments and does nothing in this stub, unlike DOTween, where it
        /// applies the recycling, safe-mode and logging settings it is given.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(null, getter, setter, endValue, duration, Vector3.Lerp, (a, b) => a + b);
        }

        internal static void Add(Tween tween)
        {
            if (!hooked)
            {
                hooked = true;
                Runner.Tick += Update;
            }
            live.Add(tween);
        }

        private static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in live.ToArray())
            {
                if (tween.killed || tween.isNested)
                    continue;
                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    tween.killed = true;
                    Debug.Log(e);
                }
            }
            live.RemoveAll(t => t.killed || t.isNested);
        }
    }

    public static class DOVirtual
    {
        // Tweens a plain value from `from` to `to`, calling onVirtualUpdate with each new value.
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return new TweenerCore<float>(null, () => value, v => { value = v; onVirtualUpdate(v); }, to, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
    }
}
