using UnityEngine;

/// <summary>
/// Drives a zombie's Animator: state triggers, the attack blend and the speed.
/// </summary>
public class ZombieAnimatorManager : MonoBehaviour
{
    private Animator anim;

    /// <summary>
    /// Must run before any other call; the Animator is looked up only once.
    /// </summary>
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

    public void Walk()
    {
        anim.SetTrigger("WalkTrigger");
    }

    public void Run()
    {
        anim.SetTrigger("RunTrigger");
    }

    public void Move()
    {
        anim.SetTrigger("MoveTrigger");
    }

    /// <summary>
    /// attackBlend 0 or 1 picks the left or right claw in the attack blend tree.
    /// </summary>
    public void Attack(float attackBlend)
    {
        anim.SetFloat("AttackBlend", attackBlend);
        anim.SetTrigger("AttackTrigger");
    }

    public void Hurt()
    {
        anim.SetTrigger("HurtTrigger");
    }

    public void Dead()
    {
        anim.SetTrigger("DeadTrigger");
    }

    public void GoBack()
    {
        anim.SetTrigger("GoBackTrigger");
    }

    public void TuJin()
    {
        anim.SetTrigger("TuJinTrigger");
    }

    public void SetSpeed(float speed)
    {
        anim.speed = speed;
    }
}
