using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A slide-in of a UI item: after delayTime it moves in local space from startValue to endValue.
/// </summary>
public class UIDotweenEffect : MonoBehaviour
{
    private const float duration = 0.3f;

    public Vector3 startValue;

    public Vector3 endValue;

    public float delayTime;

    /// <summary>
    /// Puts the item at startValue and plays the move to endValue after delayTime, then calls
    /// onComplete if it is not null. A slide still running on the item is stopped first.
    /// </summary>
    public void DotweenEffectPlay(Action onComplete)
    {
        transform.DOKill();
        transform.localPosition = startValue;
        Tweener tween = transform.DOLocalMove(endValue, duration).SetDelay(delayTime);
        if (onComplete != null)
        {
            tween.OnComplete(() => onComplete());
        }
    }
}
