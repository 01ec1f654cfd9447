// Stand-in for 2D Toolkit: tk2dUIScrollableArea.
using System;
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    private float value;

    public event Action<tk2dUIScrollableArea> OnScroll;

    public float ContentLength { get; set; }

    public float VisibleAreaLength { get; set; }

    public float Value
    {
        get { return value; }
        set
        {
            float clamped = Math.Clamp(value, 0f, 1f);
            if (clamped == this.value)
            {
                return;
            }
            this.value = clamped;
            if (OnScroll != null)
            {
                OnScroll(this);
            }
        }
    }
}
