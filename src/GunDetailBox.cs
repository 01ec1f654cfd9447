using UnityEngine;

/// <summary>
/// Stats panel. Each row shows the current value next to the value at maxLevel, and its bar shows
/// how close the gun is to that maximum.
/// </summary>
public class GunDetailBox : MonoBehaviour {
    public EasyFontTextMesh levelText;

    public ProgressBarNoMask damageProgressBar;
    public ProgressBarNoMask shootingSpeedProgressBar;
    public ProgressBarNoMask stabilityProgressBar;
    public ProgressBarNoMask shootingDistanceProgressBar;
    public ProgressBarNoMask clipSizeProgressBar;
    public ProgressBarNoMask reloadSpeedProgressBar;

    public EasyFontTextMesh damageValueText;
    public EasyFontTextMesh shootingSpeedValueText;
    public EasyFontTextMesh stabilityValueText;
    public EasyFontTextMesh shootingDistanceValueText;
    public EasyFontTextMesh clipSizeValueText;
    public EasyFontTextMesh reloadSpeedValueText;

    private int maxLevel = 5;

    public void SetData(int gunId)
    {
        levelText.text = "等级: " + SingletonBase<PlayerData>.Instance.GetGunLevel(gunId) + "/" + SingletonBase<PlayerData>.Instance.GetMaxGunLevel(gunId);

        float curDamage;
        float gunDamage = SingletonBase<GunData>.Instance.GetGunDamage(gunId);
        float damageGrowthValue = SingletonBase<GunData>.Instance.GetDamageGrowthValue(gunId);
        // The full-upgrade value compounds growth once per level; for example, base 10 with 0.1
        // growth over 5 levels gives 10 × 1.1^5 ≈ 16.11.
        curDamage = gunDamage * Mathf.Pow(1 + damageGrowthValue, maxLevel);

        float curClipSize;
        float clipSize = SingletonBase<GunData>.Instance.GetClipSize(gunId);
        float clipSizeGrowthValue = SingletonBase<GunData>.Instance.GetClipSizeGrowthValue(gunId);
        curClipSize = clipSize * Mathf.Pow(1 + clipSizeGrowthValue, maxLevel);

        float curShootingSpeed;
        float shootingSpeed = SingletonBase<GunData>.Instance.GetShootingSpeed(gunId);
        float shootingSpeeGrowthValue = SingletonBase<GunData>.Instance.GetShootingSpeeGrowthValue(gunId);
        curShootingSpeed = shootingSpeed * Mathf.Pow(1 + shootingSpeeGrowthValue, maxLevel);

        float curReloadSpeed;
        float reloadSpeed = SingletonBase<GunData>.Instance.GetReloadSpeed(gunId);
        float reloadSpeedGrowthValue = SingletonBase<GunData>.Instance.GetReloadSpeedGrowthValue(gunId);
        curReloadSpeed = reloadSpeed * Mathf.Pow(1 + reloadSpeedGrowthValue, maxLevel);

        float curGunStability;
        float stability = SingletonBase<GunData>.Instance.GetGunStability(gunId);
        float stabilityGrowthValue = SingletonBase<GunData>.Instance.GetStabilityGrowthValue(gunId);
        curGunStability = stability * Mathf.Pow(1 + stabilityGrowthValue, maxLevel);

        float curShootingDistance;
        float shootingDistance = SingletonBase<GunData>.Instance.GetGunShootingDistance(gunId);
        float shootingDistanceGrowthValue = SingletonBase<GunData>.Instance.GetShootingDistanceGrowthValue(gunId);
        curShootingDistance = shootingDistance * Mathf.Pow(1 + shootingDistanceGrowthValue, maxLevel);

        int[] parts = SingletonBase<PlayerData>.Instance.GetGunPartsLevel(gunId);

        float curMaxDamage = (float)SingletonBase<GunPartsAddtionData>.Instance.GetGunCurDamage(gunId, parts);
        float curMaxFire = (float)SingletonBase<GunPartsAddtionData>.Instance.GetGunCurShoootingSpeed(gunId, parts);
        float curMaxClip = (float)SingletonBase<GunPartsAddtionData>.Instance.GetGunCurClipSze(gunId, parts);
        float curMaxReload = (float)SingletonBase<GunPartsAddtionData>.Instance.GetGunCurReloadSpeed(gunId, parts);
        // Stability and distance use the base values with no part bonuses, so their bars show base
        // divided by the fully grown value.
        float curMaxStability = (float)SingletonBase<GunData>.Instance.GetGunStability(gunId);
        float curMaxDistance = (float)SingletonBase<GunData>.Instance.GetGunShootingDistance(gunId);

        damageValueText.text = curMaxDamage.ToString("F2") + "/" + curDamage.ToString("F2");
        shootingSpeedValueText.text = curMaxFire.ToString("F2") + "/" + curShootingSpeed.ToString("F2");
        // Clip size is a whole number of rounds, so it is rounded instead of shown with two
        // decimals.
        clipSizeValueText.text = Mathf.RoundToInt(curMaxClip) + "/" + Mathf.RoundToInt(curClipSize);
        reloadSpeedValueText.text = curMaxReload.ToString("F2") + "/" + curReloadSpeed.ToString("F2");
        stabilityValueText.text = curMaxStability.ToString("F2") + "/" + curGunStability.ToString("F2");
        shootingDistanceValueText.text = curMaxDistance.ToString("F2") + "/" + curShootingDistance.ToString("F2");

        damageProgressBar.SetProgress(curMaxDamage / curDamage);
        clipSizeProgressBar.SetProgress(curMaxClip / curClipSize);
        // Fire rate and reload use the inverse ratio (max over current), so for these stats the
        // bar reads as the upgraded value over the current one. A zero divisor here, or in the
        // other rows, produces Infinity or NaN.
        shootingSpeedProgressBar.SetProgress(curShootingSpeed / curMaxFire);
        reloadSpeedProgressBar.SetProgress(curReloadSpeed / curMaxReload);
        stabilityProgressBar.SetProgress(curMaxStability / curGunStability);
        shootingDistanceProgressBar.SetProgress(curMaxDistance / curShootingDistance);
        
    }
}
