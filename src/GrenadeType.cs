/// <summary>
/// Four grenade kinds valued 0 to 3 by declaration order.
/// </summary>
public enum GrenadeType
{ 
    HighExplosive,
    Cluster,
    Burning,
    Deceleration,
}
