/*
 * A grenade that, on its first collision while active, stops moving and goes back to the pool. It
 * then shows an explosion effect chosen by the impact height and damages zombies within one unit.
 */
using UnityEngine;

public class HighExplosiveGrenade : GrenadeBase
{
    public HighExplosiveGrenade()
    {
    }

    public override void Init(int propId)
    {
        base.Init(propId);

        int[] partsLevelArr = PlayerData.Instance.GetGunPartsLevel(GameData.Instance.CurWeaponId);
        damage = GunPartsAddtionData.Instance.GetGunCurFire(GameData.Instance.CurWeaponId, partsLevelArr) * EqiupmentPropData.Instance.GetEffectValue(propId);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        startMove = false;
        GrenadeManager.Instance.Recycle(transform);

        // Impacts above y 0 use a different effect from those at or below it.
        if (collision.contacts[0].point.y > 0)
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_kongzhong01", collision.contacts[0].point, Vector3.zero, 2);
        }
        else
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_gaobao01", collision.contacts[0].point, Vector3.zero, 2);
        }
        Grenade_AOE_Damage(collision.contacts[0].point, 1);
    }
}
