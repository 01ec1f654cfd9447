/*
 * Grenade that handles only its first collision. On that collision it recycles itself, plays a
 * blast effect, deals area damage at the contact point and leaves a burning patch there. Init sets
 * its damage from the current weapon's fire value, taken at the weapon's part levels, times the
 * prop's effect value.
 */
using UnityEngine;

public class BurningGrenade : GrenadeBase
{
    public override void Init(int propId)
    {
        base.Init(propId);
        int[] partsLevelArr = PlayerData.Instance.GetGunPartsLevel(GameData.Instance.CurWeaponId);
        damage = GunPartsAddtionData.Instance.GetGunCurFire(GameData.Instance.CurWeaponId, partsLevelArr) * EqiupmentPropData.Instance.GetEffectValue(propId);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Contacts are ignored once the object is inactive, so a grenade that has already been
        // recycled is not handled twice.
        if (!gameObject.activeSelf)
        {
            return;
        }
        startMove = false;
        GrenadeManager.Instance.Recycle(transform);
        if (collision.contacts[0].point.y > 0)
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_kongzhong01", collision.contacts[0].point, Vector3.zero, 2f);
        }
        else
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_gaobao01", collision.contacts[0].point, Vector3.zero, 2f);
        }
        Grenade_AOE_Damage(collision.contacts[0].point, 1f);
        // The burning patch takes the contact's x and z but always a fixed height, whatever y was
        // hit.
        Vector3 tempPos = new Vector3(collision.contacts[0].point.x, (-2.13f), collision.contacts[0].point.z);
        ParticleManager.Instance.ShowBurningPartice("BurningParticle", tempPos, 999f);
    }
}
