// Stand-in for 2D Toolkit: tk2dClippedSprite.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect { get; set; }
}
