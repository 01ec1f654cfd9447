using UnityEngine;

/// <summary>
/// A hit box on a child of a zombie: links back to its ZombieItem and passes head and body shots on
/// to it.
/// </summary>
public class ZombieCollider : MonoBehaviour
{
    /// <summary>
    /// Which hit box of a zombie this is.
    /// </summary>
    public enum ColliderType
    {
        Head,
        Body,
    }

    public ColliderType colliderType;

    [HideInInspector]
    public ZombieItem selfZombieItem;

    public void Init(ZombieItem zombieItem)
    {
        selfZombieItem = zombieItem;
    }

    // The hit box's own position stands for the hit point, e.g. where a head kill bursts.
    public void ShotHead(float damage)
    {
        selfZombieItem.BeAttack(damage, transform.position, true);
    }

    public void ShotBody(float damage)
    {
        selfZombieItem.BeAttack(damage, transform.position, false);
    }
}
