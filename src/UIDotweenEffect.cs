using System;
using UnityEngine;

/// <summary>
/// A slide or scale-in tween on a UI item.
/// </summary>
public class UIDotweenEffect : MonoBehaviour
{
    public Vector3 startValue;

    public Vector3 endValue;

    public float delayTime;

    /// <summary>
    /// Plays the tween from startValue to endValue after delayTime, then calls onComplete if it is
    /// not null.
    /// </summary>
    public void DotweenEffectPlay(Action onComplete)
    {
        throw new System.NotImplementedException();
    }
}
