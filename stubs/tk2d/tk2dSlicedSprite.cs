// Stand-in for 2D Toolkit: tk2dSlicedSprite.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions { get; set; }
}
