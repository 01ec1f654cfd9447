// Stand-in for DOTween: Tween and Tweener.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool killed;
        private bool started;
        private double elapsed;

        internal abstract void Startup();

        internal abstract void Apply(float eased);

        internal bool TargetGone
        {
            get
            {
                UnityEngine.Object obj = target as UnityEngine.Object;
                return !ReferenceEquals(obj, null) && obj == null;
            }
        }

        // Moves the tween on by dt seconds; returns false once it is over.
        internal bool Step(float dt)
        {
            if (killed)
            {
                return false;
            }
            if (TargetGone)
            {
                killed = true;
                return false;
            }
            elapsed += dt;
            if (elapsed < delay)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            double t = elapsed - delay;
            long loop = duration <= 0 ? long.MaxValue : (long)Math.Floor(t / duration);
            if (loops >= 0 && loop >= loops)
            {
                Finish(Math.Max(loops, 1) - 1);
                return false;
            }
            float pos = duration <= 0 ? 1f : (float)((t - loop * (double)duration) / duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                pos = 1f - pos;
            }
            Apply(Eases.Evaluate(ease, pos));
            if (onUpdate != null)
            {
                onUpdate();
            }
            return true;
        }

        // Jumps to the end (of the last loop) and calls OnComplete.
        internal void Finish(long lastLoop)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            float pos = loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : 1f;
            Apply(Eases.Evaluate(ease, pos));
            killed = true;
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> apply;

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

        internal override void Apply(float eased)
        {
            apply(eased);
        }
    }

    internal static class Eases
    {
        public static float Evaluate(Ease ease, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutCubic:
                    return 1f - u * u * u;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1f + (s + 1f) * u * u * -u + s * u * u;
                case Ease.OutBounce:
                    return Bounce(t);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t;
                    }
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                // Any ease not listed falls back to OutQuad here, unlike DOTween, which gives each
                // ease its own curve.
                default:
                    return 1f - u * u;
            }
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
