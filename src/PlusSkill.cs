/*
 * Holds attack bonus values used by the player's damage queries. Weapon bonuses are looked up by
 * weapon category and health bonuses by the current GameData health. Every value starts at 0 and
 * is only changed through its setter, so an unconfigured skill adds nothing. PlayerController
 * reads these through Instance only when a PlusSkill component is attached to the player.
 */
using UnityEngine;

public class PlusSkill : SingletonMonoBehaviour<PlusSkill>
{
    /// <summary>
    /// Each field below is exposed through a plain get/set property; the lookup methods read the
    /// properties rather than the fields.
    /// </summary>
    private float useHandGunPlusPercent = 0;//使用手枪伤害增加百分比
    public float UseHandGunPlusPercent
    {
        get
        {
            return useHandGunPlusPercent;
        }

        set
        {
            useHandGunPlusPercent = value;
        }
    }

    private float useSubMachineGunPlusPercent = 0;//使用冲锋枪伤害增加百分比
    public float UseSubMachineGunPlusPercent
    {
        get
        {
            return useSubMachineGunPlusPercent;
        }

        set
        {
            useSubMachineGunPlusPercent = value;
        }
    }

    private float useAssualtRifleAddDamage = 0;//使用突击步枪增加伤害
    public float UseAssualtRifleAddDamage
    {
        get
        {
            return useAssualtRifleAddDamage;
        }

        set
        {
            useAssualtRifleAddDamage = value;
        }
    }

    private float useShotGunPlusPercent = 0;//使用霰弹枪伤害增加百分比
    public float UseShotGunPlusPercent
    {
        get
        {
            return useShotGunPlusPercent;
        }

        set
        {
            useShotGunPlusPercent = value;
        }
    }

    private float useMachineGunPlusPercent = 0;//使用机枪伤害增加百分比
    public float UseMachineGunPlusPercent
    {
        get
        {
            return useMachineGunPlusPercent;
        }

        set
        {
            useMachineGunPlusPercent = value;
        }
    }

    private float attackSmallZombiePlusPercent = 0;//攻击小怪伤害增加百分比
    public float AttackSmallZombiePlusPercent
    {
        get
        {
            return attackSmallZombiePlusPercent;
        }

        set
        {
            attackSmallZombiePlusPercent = value;
        }
    }

    private float attackMidZombiePlusPercent = 0;//攻击中怪伤害增加百分比
    public float AttackMidZombiePlusPercent
    {
        get
        {
            return attackMidZombiePlusPercent;
        }

        set
        {
            attackMidZombiePlusPercent = value;
        }
    }

    private float attackBigZombiePlusPercent = 0;//攻击大怪伤害增加百分比
    public float AttackBigZombiePlusPercent
    {
        get
        {
            return attackBigZombiePlusPercent;
        }

        set
        {
            attackBigZombiePlusPercent = value;
        }
    }

    private float fullHpPlusPercent = 0;//满血强化攻击伤害增加百分比
    public float FullHpPlusPercent
    {
        get
        {
            return fullHpPlusPercent;
        }

        set
        {
            fullHpPlusPercent = value;
        }
    }

    private float hpLess70PlusPercent = 0;//70%血量以下攻击伤害增加百分比
    public float HpLess70PlusPercent
    {
        get
        {
            return hpLess70PlusPercent;
        }

        set
        {
            hpLess70PlusPercent = value;
        }
    }

    private float shotHeadPlusPercent = 0;//爆头伤害增加百分比
    public float ShotHeadPlusPercent
    {
        get
        {
            return shotHeadPlusPercent;
        }

        set
        {
            shotHeadPlusPercent = value;
        }
    }

    private float bloodLessThan70ReduceDamage =0;//血量70%一下，减免伤害百分比
    public float BloodLessThan70ReduceDamage
    {
        get
        {
            return bloodLessThan70ReduceDamage;
        }

        set
        {
            bloodLessThan70ReduceDamage = value;
        }
    }


    /// <summary>
    /// The category comes from integer division by ten. For example, id 23 gives 2, which selects
    /// the submachine gun bonus; id 7 gives 0 and falls to the default, which returns 0. Ids from
    /// 60 upward also return 0.
    /// </summary>
    public float UseWeaponAddDamage(int weaponId)
    {
        switch (weaponId / 10)
        {
            case 1:// handgun
                return UseHandGunPlusPercent;
            case 2:// submachgun
                return UseSubMachineGunPlusPercent;
            case 3:// assaultRifle
                return UseAssualtRifleAddDamage;
            case 4:// shotgun
                return UseShotGunPlusPercent;
            case 5:// machgun
                return UseMachineGunPlusPercent;
            default:
                return 0;
        }
    }


    /// <summary>
    /// Returns 0 for every zombie id; the small, mid and big zombie bonuses are not consulted here.
    /// </summary>
    public float AttackZombieAddDamage(int zombieId)
    {
        return 0;
    }


    /// <summary>
    /// With MaxHp 100: Hp exactly 100 returns the full health bonus, Hp 69 returns the low-health
    /// bonus, and Hp from 70 up to just below 100 returns 0. The full-health test is exact float
    /// equality.
    /// </summary>
    public float HpAddDamage()
    {
        //满血
        if (GameData.Instance.Hp == GameData.Instance.MaxHp)
        {
            return FullHpPlusPercent;
        }
        //70%血量一下
        else if (GameData.Instance.Hp < (GameData.Instance.MaxHp * 0.7f))
        {
            return HpLess70PlusPercent;
        }
        return 0;
    }



}
