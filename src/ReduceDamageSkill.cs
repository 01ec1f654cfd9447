/*
 * Holds three damage reduction fractions that PlayerController.BeAttack applies as multipliers,
 * and only to the health-only overload. All three start at 0, so a skill with nothing set reduces
 * nothing.
 */
using UnityEngine;

public class ReduceDamageSkill : SingletonMonoBehaviour<ReduceDamageSkill>
{
    private float foreverReduceDamagePercent = 0;//永久减少伤害百分比
    public float ForeverReduceDamagePercent
    {
        get
        {
            return foreverReduceDamagePercent;
        }

        set
        {
            foreverReduceDamagePercent = value;
        }
    }

    /// <summary>
    /// Used when health is at or below 70% of MaxHp, including exactly 70%.
    /// </summary>
    private float hpLess70ReduceDamagePercent = 0;//血量小于70%，减少伤害百分比
    public float HpLess70ReduceDamagePercent
    {
        get
        {
            return hpLess70ReduceDamagePercent;
        }

        set
        {
            hpLess70ReduceDamagePercent = value;
        }
    }

    private float hpMore70ReduceDamagePercent = 0;//血量大于70%，减少伤害百分比
    public float HpMore70ReduceDamagePercent
    {
        get
        {
            return hpMore70ReduceDamagePercent;
        }

        set
        {
            hpMore70ReduceDamagePercent = value;
        }
    }
}
