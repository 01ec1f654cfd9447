// Stand-in for DOTween: the Ease, LoopType and RotateMode enums.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCubic,
        OutBack,
        OutBounce,
        OutElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }
}
