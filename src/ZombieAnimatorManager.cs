using UnityEngine;

/// <summary>
/// Drives a zombie's Animator: state triggers, the attack blend and the speed.
/// </summary>
public class ZombieAnimatorManager : MonoBehaviour
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }

    public void Idle()
    {
        throw new System.NotImplementedException();
    }

    public void Walk()
    {
        throw new System.NotImplementedException();
    }

    public void Run()
    {
        throw new System.NotImplementedException();
    }

    public void Move()
    {
        throw new System.NotImplementedException();
    }

    public void Attack(float attackBlend)
    {
        throw new System.NotImplementedException();
    }

    public void Hurt()
    {
        throw new System.NotImplementedException();
    }

    public void Dead()
    {
        throw new System.NotImplementedException();
    }

    public void GoBack()
    {
        throw new System.NotImplementedException();
    }

    public void TuJin()
    {
        throw new System.NotImplementedException();
    }

    public void SetSpeed(float speed)
    {
        throw new System.NotImplementedException();
    }
}
