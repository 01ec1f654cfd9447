/*
 * Fires the named triggers of the NPC's Animator, one per state or action, such as normal or weak
 * idle, hurt, shoot and death. Init must run first, because every other method uses the cached
 * Animator.
 */
using UnityEngine;

public class NpcAnimatorManager : MonoBehaviour
{
    private Animator anim;

    public void Init()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }
    public void Idle()
    {
        anim.SetTrigger("IdleTrigger");
    }
    public void WeakIdle()
    {
        anim.SetTrigger("WeakIdleTrigger");
    }
    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
    }
    public void Weak()
    {
        anim.SetTrigger("WeakTrigger");
    }
    public void WeakHurt()
    {
        anim.SetTrigger("WeakHurtTrigger");
    }
    public void Shoot()
    {
        anim.SetTrigger("ShootTrigger");
    }
    public void WeakShoot()
    {
        anim.SetTrigger("WeakShootTrigger");
    }
    public void Dead()
    {
        anim.SetTrigger("DeadTrigger");
    }
}
