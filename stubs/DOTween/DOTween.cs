// Stand-in for the DOTween library (DG.Tweening): DOTween.To, KillAll and the tweens themselves.
// Tweens run on the host's clock: each UnityEngine.Engine.FrameTick advances every live tween by
// Time.deltaTime (linear ease), writes the value through its setter, then calls OnUpdate, and on
// the last step OnComplete. SetLoops(-1) never completes. A tween whose target object was
// destroyed stops without completing.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool killed;
        bool started;
        double elapsed;
        int completedLoops;

        // Reads the start value (on the first step, as DOTween does).
        internal abstract void Startup();

        // Writes the value at position t (0 = start, 1 = end).
        internal abstract void Apply(float t);

        internal void Step(float deltaTime)
        {
            if (target is UnityEngine.Object obj && obj == null)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    killed = true;
                    Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 0 ? 0f : 1f);
                    onUpdate?.Invoke();
                    onComplete?.Invoke();
                    return;
                }
                elapsed = duration > 0f ? elapsed % duration : 0.0;
            }
            float position = duration > 0f ? (float)(elapsed / duration) : 1f;
            Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1f - position : position);
            onUpdate?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(null, getter, setter, endValue, duration, Mathf.Lerp);
        }

        public static int KillAll()
        {
            return Kill(t => true);
        }

        // A tween from the getter's value at its first step to endValue, written through setter.
        internal static Tweener Play<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T startValue = default(T);
            Tweener tween = new Tweener(target, duration, () => startValue = getter(), t => setter(lerp(startValue, endValue, t)));
            if (!hooked)
            {
                hooked = true;
                Engine.FrameTick += Update;
            }
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Predicate<Tween> match)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (!tween.killed && match(tween))
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }

        // Tweens started or killed by a callback take effect at once; new ones step from the next
        // frame.
        static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed)
                {
                    tween.Step(Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
