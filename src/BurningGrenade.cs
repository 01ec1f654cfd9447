using UnityEngine;

/// <summary>
/// Incendiary grenade whose damage scales with the current gun's upgraded fire power.
/// </summary>
public class BurningGrenade : GrenadeBase
{
    public override void Init(int propId)
    {
        base.Init(propId);
        int[] partsLevelArr = SingletonBase<PlayerData>.Instance.GetGunPartsLevel(SingletonBase<GameData>.Instance.CurWeaponId);
        // Damage is the gun's current fire value times the prop's effect multiplier.
        damage = SingletonBase<GunPartsAddtionData>.Instance.GetGunCurFire(SingletonBase<GameData>.Instance.CurWeaponId, partsLevelArr) * SingletonBase<EqiupmentPropData>.Instance.GetEffectValue(propId);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Guards against a second collision callback after the grenade has been recycled.
        if (!gameObject.activeSelf)
        {
            return;
        }
        startMove = false;
        SingletonBase<GrenadeManager>.Instance.Recycle(transform);
        // Contacts above y = 0 use the mid-air explosion effect.
        if (collision.contacts[0].point.y > 0)
        {
            MonoSingletonBase<ParticleManager>.Instance.ShowWorldParticle("FX_shoulei_kongzhong01", collision.contacts[0].point, Vector3.zero, 2f);
        }
        else
        {
            MonoSingletonBase<ParticleManager>.Instance.ShowWorldParticle("FX_shoulei_gaobao01", collision.contacts[0].point, Vector3.zero, 2f);
        }
        Grenade_AOE_Damage(collision.contacts[0].point, 1f);
        // Fire patch is placed at the fixed ground height -2.13 under the impact point.
        Vector3 tempPos = new Vector3(collision.contacts[0].point.x, (-2.13f), collision.contacts[0].point.z);
        MonoSingletonBase<ParticleManager>.Instance.ShowBurningPartice("BurningParticle", tempPos, 999f);
    }
}
