// Stand-in for DOTween: the TweenCallback, DOGetter and DOSetter delegates.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
