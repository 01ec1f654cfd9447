/*
 * Spawns the grenade prefab for a thrown prop type from a shared pool, places it at the player's
 * camera and starts its flight. It also takes grenades back when they finish.
 */
using PathologicalGames;
using UnityEngine;

public class GrenadeManager : SingletonBase<GrenadeManager>
{
    SpawnPool itemPool;

    int propId;

    public void Init()
    {
        // Must run before ThrowGrenade or Recycle, since both use this pool.
        itemPool = PoolManager.Pools["ItemPool"];
    }

    public void ThrowGrenade(PropType propType)
    {
        // The prop id passed to the grenade is the enum value plus one.
        propId = (int)propType + 1;
        Transform tran = null;
        // All four rarity tiers of a family share one prefab, and the tier changes only propId. A
        // prop type outside these cases spawns nothing.
        switch (propType)
        {
            case PropType.HighExplosivegGrenade_Normal:
            case PropType.HighExplosivegGrenade_Rare:
            case PropType.HighExplosivegGrenade_Epic:
            case PropType.HighExplosivegGrenade_Legend:
                tran = itemPool.Spawn("HighExplosiveGrenade");
                break;
            case PropType.ClusterGrenade_Normal:
            case PropType.ClusterGrenade_Rare:
            case PropType.ClusterGrenade_Epic:
            case PropType.ClusterGrenade_Legend:
                tran = itemPool.Spawn("ClusterGrenade");
                break;
            case PropType.BurningGrenade_Normal:
            case PropType.BurningGrenade_Rare:
            case PropType.BurningGrenade_Epic:
            case PropType.BurningGrenade_Legend:
                tran = itemPool.Spawn("BurningGrenade");
                break;
            case PropType.DecelerationGrenade_Normal:
            case PropType.DecelerationGrenade_Rare:
            case PropType.DecelerationGrenade_Epic:
            case PropType.DecelerationGrenade_Legend:
                tran = itemPool.Spawn("DecelerationGrenade");
                break;
        } ;

        if (tran != null)
        {
            // Pooled grenades keep the scale and rotation from earlier throws, and Move spins
            // them, so both are reset before launch. The start point is 0.6 to the camera's right
            // and 0.5 below it.
            tran.localScale = Vector3.one;
            tran.localEulerAngles = Vector3.zero;
            tran.position = PlayerController.Instance.cameraTran.position + PlayerController.Instance.cameraTran.right * 0.6f - PlayerController.Instance.cameraTran.up * 0.5f;
            // GetComponent<GrenadeBase> returns the prefab's grenade component, so the subclass's
            // Init override runs.
            tran.GetComponent<GrenadeBase>().Init(propId);
        }
    }

    public void Recycle(Transform tran)
    {
        itemPool.Despawn(tran);
    }
}
