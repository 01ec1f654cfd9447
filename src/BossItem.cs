using UnityEngine;

/// <summary>
/// A boss enemy; weapons hit it with raw damage.
/// </summary>
public class BossItem : MonoBehaviour
{
    public void BeAttack(float damage)
    {
        throw new System.NotImplementedException();
    }
}
