/*
 * A grenade that returns to the pool on impact, deals blast damage there and places a slowing
 * field at a fixed height under the impact point.
 */
using UnityEngine;

public class DecelerationGrenade : GrenadeBase
{
    public DecelerationGrenade()
    {
    }

    public override void Init(int propId)
    {
        base.Init(propId);

        int[] partsLevelArr = PlayerData.Instance.GetGunPartsLevel(GameData.Instance.CurWeaponId);
        // Damage is the current gun's fire value scaled by this prop's effect value, the same as
        // for the other grenade types.
        damage = GunPartsAddtionData.Instance.GetGunCurFire(GameData.Instance.CurWeaponId, partsLevelArr) * EqiupmentPropData.Instance.GetEffectValue(propId);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // The object is handed back to the pool before the contact point is used for the effect,
        // the damage and the field.
        startMove = false;
        GrenadeManager.Instance.Recycle(transform);

        if (collision.contacts[0].point.y > 0)
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_bingshuang02", collision.contacts[0].point, Vector3.zero, 2);
        }
        else
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_bingshuang02", collision.contacts[0].point, Vector3.zero, 2);
        }
        Grenade_AOE_Damage(collision.contacts[0].point, 1);

        Vector3 startPos = new Vector3(collision.contacts[0].point.x, -2.13f, collision.contacts[0].point.z);
        ParticleManager.Instance.ShowDecelerationPartice("DecelerationParticle", startPos, 999);
    }
}
