/*
 * Tweens this object's local rotation with DOTween: a short sideways jolt that springs back on a
 * hit, a bouncing topple on death, and a snap back to zero on rebirth.
 */
using UnityEngine;
using DG.Tweening;
public class EffectManager : MonoSingletonBase<EffectManager>
{
    private Vector3 hurtValue;
    private Vector3 deadValue;
    public override void Init()
    {

    }
    public void HurtEffect(bool isLeft)
    {
        // Stops any running tween without completing it, so a new hit restarts from the current
        // angle.
        transform.DOKill(false);
        if (isLeft)
        {
            hurtValue = new Vector3(0, 15, 0);
        }
        else
        {
            hurtValue = new Vector3(0, -15, 0);
        }
        // Turns 15 degrees of yaw toward the hit side in 0.1 s; the callback then returns to zero
        // over 0.3 s.
        transform.DOLocalRotate(hurtValue, 0.1f).SetEase(Ease.Linear).OnComplete(HurtEffectCallBack);
    }
    private void HurtEffectCallBack()
    {
        transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.Linear);
    }
    public void DeadEffect(bool isLeft)
    {
        transform.DOKill(false);
        if (isLeft)
        {
            deadValue = new Vector3(30, 90, 0);
        }
        else
        {
            deadValue = new Vector3(30, -90, 0);
        }
        // Pitches 30 degrees and turns 90 toward the side over one second, ending with a bounce.
        transform.DOLocalRotate(deadValue, 1f).SetEase(Ease.OutBounce);
    }
    public void Reborn()
    {
        transform.localEulerAngles = Vector3.zero;
    }
}
