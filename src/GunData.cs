/// <summary>
/// The gun table, a row per gun id (gun class × 10 + n: 1 handgun, 2 submachine gun, 3 assault
/// rifle, 4 shotgun, 5 machine gun). The cost type is a prop id (2 coins, 3 jewels). ShootingSpeed
/// is the time between shots and ReloadSpeed the reload time, so their growth values are negative;
/// a stat at part level n is its base value × (1 + growth)^n.
/// </summary>
public class GunData : DataTableBase<GunData>
{
    /// <summary>
    /// The gun id of table row 1 to GetDataRow().
    /// </summary>
    public int GetGunId(int row)
    {
        return ids[row - 1];
    }

    public bool GetIsUse(int gunId)
    {
        return GetBool(gunId, "IsUse");
    }

    public string GetGunName(int gunId)
    {
        return GetString(gunId, "GunName");
    }

    public string GetGunTypeName(int gunId)
    {
        return GetString(gunId, "GunTypeName");
    }

    public string GetIconName(int gunId)
    {
        return GetString(gunId, "IconName");
    }

    public string GetGunPrefabName(int gunId)
    {
        return GetString(gunId, "PrefabName");
    }

    public string GetUIGunPrefabName(int gunId)
    {
        return GetString(gunId, "UIPrefabName");
    }

    public float GetGunPrefabScale(int gunId)
    {
        return GetFloat(gunId, "PrefabScale");
    }

    public int GetCostType(int gunId)
    {
        return GetInt(gunId, "CostType");
    }

    public int GetCostCount(int gunId)
    {
        return GetInt(gunId, "CostCount");
    }

    public int GetBaseLevel(int gunId)
    {
        return GetInt(gunId, "BaseLevel");
    }

    public int GetUpgradeLevel(int gunId)
    {
        return GetInt(gunId, "UpgradeLevel");
    }

    public float GetGunDamage(int gunId)
    {
        return GetFloat(gunId, "Damage");
    }

    public float GetDamageGrowthValue(int gunId)
    {
        return GetFloat(gunId, "DamageGrowth");
    }

    public float GetShootingSpeed(int gunId)
    {
        return GetFloat(gunId, "ShootingSpeed");
    }

    public float GetShootingSpeeGrowthValue(int gunId)
    {
        return GetFloat(gunId, "ShootingSpeedGrowth");
    }

    public float GetClipSize(int gunId)
    {
        return GetFloat(gunId, "ClipSize");
    }

    public float GetClipSizeGrowthValue(int gunId)
    {
        return GetFloat(gunId, "ClipSizeGrowth");
    }

    public float GetReloadSpeed(int gunId)
    {
        return GetFloat(gunId, "ReloadSpeed");
    }

    public float GetReloadSpeedGrowthValue(int gunId)
    {
        return GetFloat(gunId, "ReloadSpeedGrowth");
    }

    public float GetGunStability(int gunId)
    {
        return GetFloat(gunId, "Stability");
    }

    public float GetStabilityGrowthValue(int gunId)
    {
        return GetFloat(gunId, "StabilityGrowth");
    }

    public float GetGunShootingDistance(int gunId)
    {
        return GetFloat(gunId, "ShootingDistance");
    }

    public float GetShootingDistanceGrowthValue(int gunId)
    {
        return GetFloat(gunId, "ShootingDistanceGrowth");
    }

    public float GetHeadShotDamageRate(int gunId)
    {
        return GetFloat(gunId, "HeadShotDamageRate");
    }

    public bool GetIsCanHoldToFire(int gunId)
    {
        return GetBool(gunId, "IsCanHoldToFire");
    }

    public string GetFireSoundName(int gunId)
    {
        return GetString(gunId, "FireSound");
    }

    public string GetReloadSoundName(int gunId)
    {
        return GetString(gunId, "ReloadSound");
    }

    public float GetFireAnimTime(int gunId)
    {
        return GetFloat(gunId, "FireAnimTime");
    }

    public float GetReloadAnimTime(int gunId)
    {
        return GetFloat(gunId, "ReloadAnimTime");
    }
}
