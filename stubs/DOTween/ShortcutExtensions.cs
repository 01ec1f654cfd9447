// Stand-in for DOTween: ShortcutExtensions.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = target.localPosition,
                e => target.localPosition = new Vector3(Lerp(start.x, endValue.x, e, snapping),
                    Lerp(start.y, endValue.y, e, snapping), Lerp(start.z, endValue.z, e, snapping))));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return DOTween.Add(new Tweener(target, duration, () => start = target.localPosition.x, e =>
            {
                Vector3 p = target.localPosition;
                p.x = Lerp(start, endValue, e, snapping);
                target.localPosition = p;
            }));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                change = new Vector3(endValue.x - start.x, endValue.y - start.y, endValue.z - start.z);
                if (mode == RotateMode.Fast)
                {
                    change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                }
            }, e => target.localEulerAngles = new Vector3(start.x + change.x * e, start.y + change.y * e,
                start.z + change.z * e)));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            Transform tr = target.transform;
            // The tweens killed here include those whose target is this component's transform, not
            // only the component itself, which DOTween's DOKill, matching only the given target,
            // does not do.
            return DOTween.KillWhere(t => t.target == (object)target || t.target == (object)tr, complete);
        }

        private static float Lerp(float a, float b, float e, bool snapping)
        {
            float v = a + (b - a) * e;
            return snapping ? (float)Math.Round(v) : v;
        }

        private static float Shortest(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
