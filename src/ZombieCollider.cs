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

    public ZombieItem selfZombieItem;

    public void Init(ZombieItem zombieItem)
    {
        throw new System.NotImplementedException();
    }

    public void ShotHead(float damage)
    {
        throw new System.NotImplementedException();
    }

    public void ShotBody(float damage)
    {
        throw new System.NotImplementedException();
    }
}
