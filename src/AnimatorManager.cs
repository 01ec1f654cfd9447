/*
 * Wraps the Animator on the same object: Run and Idle set the "Run" float to 0.2 or 0, Fire and
 * Reload fire triggers, and SetSpeed scales playback. Init must run first to cache the Animator.
 */
using UnityEngine;
public class AnimatorManager : MonoBehaviour
{

    /// <summary>
    /// 动画组件
    /// </summary>
    private Animator anim;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }

    public void Run()
    {
        anim.SetFloat("Run", 0.2f);
    }

    public void Fire()
    {
        anim.SetTrigger("Shoot");
    }

    public void Reload()
    {
        anim.SetTrigger("Reload");
    }

    public void Idle()
    {
        anim.SetFloat("Run",0f);
    }

    public void SetSpeed(float speed)
    {
        anim.speed = speed;
    }
}
