using UnityEngine;

/// <summary>
/// A boss enemy; weapons hit it with raw damage.
/// </summary>
public class BossItem : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector.
    /// </summary>
    public float hp = 1000f;

    public void BeAttack(float damage)
    {
        hp -= damage;
        if (hp <= 0f)
        {
            Dead();
        }
    }

    private void Dead()
    {
        gameObject.SetActive(false);
    }
}
