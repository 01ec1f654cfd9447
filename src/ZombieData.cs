using System;

/// <summary>
/// The zombie table by zombie id: prefab, type and body type, speeds per move type, attack values
/// and sounds.
/// </summary>
public class ZombieData : DataTableBase<ZombieData>
{
    public string GetPrefabName(int zombieId)
    {
        return GetString(zombieId, "PrefabName");
    }

    public ZombieType GetZombieType(int zombieId)
    {
        return (ZombieType)Enum.Parse(typeof(ZombieType), GetString(zombieId, "ZombieType"));
    }

    public BodyType GetBodyType(int zombieId)
    {
        return (BodyType)Enum.Parse(typeof(BodyType), GetString(zombieId, "BodyType"));
    }

    public float GetWalkSpeed(int zombieId)
    {
        return GetFloat(zombieId, "WalkSpeed");
    }

    public float GetMoveSpeed(int zombieId)
    {
        return GetFloat(zombieId, "MoveSpeed");
    }

    public float GetRunSpeed(int zombieId)
    {
        return GetFloat(zombieId, "RunSpeed");
    }

    public float GetAttack(int zombieId)
    {
        return GetFloat(zombieId, "Attack");
    }

    public float GetAttackRange(int zombieId)
    {
        return GetFloat(zombieId, "AttackRange");
    }

    /// <summary>
    /// The share of each hit that the zombie takes (1 = full damage).
    /// </summary>
    public float GetDamagePercent(int zombieId)
    {
        return GetFloat(zombieId, "DamagePercent");
    }

    public float GetCoolTime(int zombieId)
    {
        return GetFloat(zombieId, "CoolTime");
    }

    public string GetShowSoundName(int zombieId)
    {
        return GetString(zombieId, "ShowSoundName");
    }

    public string GetAttackSoundName(int zombieId)
    {
        return GetString(zombieId, "AttackSoundName");
    }
}
