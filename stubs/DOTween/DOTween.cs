// Stand-in for DOTween: DOTween and its hidden frame runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return Add(new Tweener(null, duration, () => start = getter(),
                e => setter(start + (endValue - start) * e)));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            return Add(new Tweener(null, duration, () => start = getter(),
                e => setter((int)Math.Round(start + (endValue - start) * (double)e))));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            // This stub matches only the tween's target, unlike DOTween, whose Kill also kills
            // tweens whose id equals targetOrId.
            return KillWhere(t => targetOrId != null && t.target == targetOrId, complete);
        }

        internal static int KillWhere(Predicate<Tween> match, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !match(t))
                {
                    continue;
                }
                count++;
                if (complete && t.loops >= 0 && !t.TargetGone)
                {
                    t.Finish(Math.Max(t.loops, 1) - 1);
                }
                t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
            return count;
        }

        internal static Tweener Add(Tweener tween)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                try
                {
                    if (!t.Step(dt))
                    {
                        t.killed = true;
                    }
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogError("DOTween: a tween stopped on an error: " + e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
