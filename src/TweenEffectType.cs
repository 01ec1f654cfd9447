/// <summary>
/// Tween effect kinds: Move is 0 and Scale is 1.
/// </summary>
public enum TweenEffectType
{
    Move,
    Scale,
}
