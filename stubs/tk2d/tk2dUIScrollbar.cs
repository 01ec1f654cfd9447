// Stand-in for 2D Toolkit: tk2dUIScrollbar.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
    private float value;

    // The example sets Value while a drag is held, as dragging the real thumb does.
    public float Value
    {
        get { return value; }
        set { this.value = Math.Clamp(value, 0f, 1f); }
    }
}
