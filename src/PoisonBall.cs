using UnityEngine;

/// <summary>
/// A projectile (tag "Ball") that weapons can shoot down.
/// </summary>
public class PoisonBall : MonoBehaviour
{
    public void BeAttack(float damage)
    {
        throw new System.NotImplementedException();
    }
}
