// Stands in for the tween library's Tween, Tweener and Sequence: a tween sets its target from a start to an end value
// over its duration, after its delay, for its loops; a Sequence places tweens on a time line.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal bool isNested;
        internal bool killed;
        internal bool started;
        internal bool completeCalled;
        private float elapsed;

        // One loop, delay not included.
        internal abstract float LoopDuration { get; }

        internal virtual bool TargetGone { get { return false; } }

        // Takes the start value when the tween first plays.
        internal virtual void Startup() { }

        // Sets the target at a fraction (0..1) of one loop.
        internal abstract void Render(float fraction);

        // The length it takes inside a sequence, where infinite loops count once.
        internal float NestedDuration { get { return delay + LoopDuration * (loops < 0 ? 1 : loops); } }

        // Puts the tween at time t (delay included) of its whole run.
        internal void Goto(float t)
        {
            if (killed)
                return;
            if (TargetGone)
            {
                killed = true;
                return;
            }
            float local = t - delay;
            if (local < 0f)
            {
                if (started)
                    Render(0f);
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float d = LoopDuration;
            int loop;
            float fraction;
            if (d <= 0f)
            {
                loop = loops < 0 ? 0 : loops - 1;
                fraction = 1f;
            }
            else
            {
                loop = (int)Math.Floor(local / d);
                fraction = (local - loop * d) / d;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    fraction = 1f;
                }
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                fraction = 1f - fraction;
            Render(fraction);
        }

        // A tween on its own: moved on by the engine's frames, completed and removed at its end.
        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            float full = loops < 0 ? float.PositiveInfinity : delay + LoopDuration * loops;
            Goto(Math.Min(elapsed, full));
            if (killed || elapsed < full)
                return;
            killed = true;
            if (onComplete != null)
                onComplete();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 4) / 2f;
                case Ease.InBounce:
                    return 1f - OutBounce(1f - t);
                default:
                    return t;
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f)
                return 7.5625f * t * t;
            if (t < 2f / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    public abstract class Tweener : Tween
    {
        // Jumps to the given value now and tweens back to where the target was.
        internal abstract void MakeFrom();
    }

    // A tweener of one value: read with the getter, written with the setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly UnityEngine.Object target;
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private readonly T changeValue;
        private readonly float duration;
        private T startValue;
        private T endValue;

        internal TweenerCore(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.changeValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
            DOTween.Add(this);
        }

        internal override float LoopDuration { get { return duration; } }

        internal override bool TargetGone { get { return !ReferenceEquals(target, null) && target == null; } }

        internal override void Startup()
        {
            startValue = getter();
            endValue = isRelative && add != null ? add(startValue, changeValue) : changeValue;
        }

        internal override void MakeFrom()
        {
            if (TargetGone)
                return;
            T current = getter();
            startValue = isRelative && add != null ? add(current, changeValue) : changeValue;
            endValue = current;
            started = true;
            setter(startValue);
        }

        internal override void Render(float fraction)
        {
            setter(lerp(startValue, endValue, Evaluate(ease, fraction)));
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float start;
            public Tween tween;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastStart;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal void Place(float at, Tween tween)
        {
            tween.isNested = true;
            items.Add(new Item { start = at, tween = tween });
            lastStart = at;
        }

        internal float LastStart { get { return lastStart; } }

        internal override float LoopDuration
        {
            get
            {
                float d = 0f;
                foreach (Item item in items)
                    d = Math.Max(d, item.start + item.tween.NestedDuration);
                return d;
            }
        }

        internal override void Render(float fraction)
        {
            float p = fraction * LoopDuration;
            // Parts not reached go back to their start, the latest first; then the reached ones play in order.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Tween tween = items[i].tween;
                if (items[i].start > p && tween.started)
                {
                    tween.Goto(0f);
                    tween.completeCalled = false;
                }
            }
            foreach (Item item in items.ToArray())
            {
                if (item.start > p)
                    continue;
                Tween tween = item.tween;
                float t = Math.Min(p - item.start, tween.NestedDuration);
                tween.Goto(t);
                if (tween.killed)
                    continue;
                if (t < tween.NestedDuration)
                    tween.completeCalled = false;
                else if (!tween.completeCalled)
                {
                    tween.completeCalled = true;
                    if (tween.onComplete != null)
                        tween.onComplete();
                }
            }
        }
    }
}
