using UnityEngine;

/// <summary>
/// The gun parts table, a row per part number 1 to 6 (part index + 1, as in part id = gun id × 10 +
/// part number), naming the stat that the part upgrades. A current stat is the gun's base value ×
/// (1 + its growth value)^(level of that stat's part), the same rule by which GunDetailBox works
/// out the value at level 5.
/// </summary>
public class GunPartsAddtionData : DataTableBase<GunPartsAddtionData>
{
    public float GetGunCurDamage(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetGunDamage(gunId), GunData.Instance.GetDamageGrowthValue(gunId), GetPartLevel(partsLevel, "Damage"));
    }

    /// <summary>
    /// The gun's fire power, which grenades multiply: its current damage.
    /// </summary>
    public float GetGunCurFire(int gunId, int[] partsLevel)
    {
        return GetGunCurDamage(gunId, partsLevel);
    }

    public float GetGunCurShoootingSpeed(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetShootingSpeed(gunId), GunData.Instance.GetShootingSpeeGrowthValue(gunId), GetPartLevel(partsLevel, "ShootingSpeed"));
    }

    public float GetGunCurClipSze(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetClipSize(gunId), GunData.Instance.GetClipSizeGrowthValue(gunId), GetPartLevel(partsLevel, "ClipSize"));
    }

    public float GetGunCurReloadSpeed(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetReloadSpeed(gunId), GunData.Instance.GetReloadSpeedGrowthValue(gunId), GetPartLevel(partsLevel, "ReloadSpeed"));
    }

    public float GetGunCurStability(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetGunStability(gunId), GunData.Instance.GetStabilityGrowthValue(gunId), GetPartLevel(partsLevel, "Stability"));
    }

    public float GetGunCurShootingDistance(int gunId, int[] partsLevel)
    {
        return Grow(GunData.Instance.GetGunShootingDistance(gunId), GunData.Instance.GetShootingDistanceGrowthValue(gunId), GetPartLevel(partsLevel, "ShootingDistance"));
    }

    private static float Grow(float baseValue, float growthValue, int level)
    {
        return baseValue * Mathf.Pow(1 + growthValue, level);
    }

    /// <summary>
    /// The level of the part whose row names this stat; partsLevel is indexed by part number - 1.
    /// </summary>
    private int GetPartLevel(int[] partsLevel, string stat)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            if (GetString(ids[i], "Stat") == stat)
            {
                return partsLevel[ids[i] - 1];
            }
        }
        return 0;
    }
}
