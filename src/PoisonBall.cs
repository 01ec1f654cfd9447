using PathologicalGames;
using UnityEngine;

/// <summary>
/// A projectile (tag "Ball") that weapons can shoot down.
/// </summary>
public class PoisonBall : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector.
    /// </summary>
    public float hp = 10f;

    public void BeAttack(float damage)
    {
        hp -= damage;
        if (hp <= 0f)
        {
            // Shot down: back to the pool it was thrown from.
            PoolManager.Pools["ItemPool"].Despawn(transform);
        }
    }
}
