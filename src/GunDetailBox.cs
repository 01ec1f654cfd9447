/*
 * Fills the stat panel for one gun. For each of six stats it compares the current value with the
 * value at level 5 and writes both as text and as a progress bar. Level-5 values come from GunData
 * base stats grown by their growth rates. Current damage, fire rate, clip size and reload come
 * from GunPartsAddtionData using the player's part levels. Stability and range use the base
 * values.
 */
using UnityEngine;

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

    /// <summary>
    /// Exponent for the level-5 projection in SetData.
    /// </summary>
    private int maxLevel = 5;

    public void SetData(int gunId)
    {
        // The header shows the player's level for this gun over the gun's maximum level, both read
        // from PlayerData.
        levelText.text = "等级: " + PlayerData.Instance.GetGunLevel(gunId) + "/" + PlayerData.Instance.GetMaxGunLevel(gunId);

        float maxLevelDamage;
        float gunDamage = GunData.Instance.GetGunDamage(gunId);
        float damageGrowthValue = GunData.Instance.GetDamageGrowthValue(gunId);
        // Compound growth over five levels. For example, damage 10 with growth 0.1 gives 10 *
        // 1.1^5, about 16.11.
        maxLevelDamage = gunDamage * Mathf.Pow(1 + damageGrowthValue, maxLevel);

        float maxLevelClipSize;
        float clipSize = GunData.Instance.GetClipSize(gunId);
        float clipSizeGrowthValue = GunData.Instance.GetClipSizeGrowthValue(gunId);
        maxLevelClipSize = clipSize * Mathf.Pow(1 + clipSizeGrowthValue, maxLevel);

        float maxLevelShootingSpeed;
        float shootingSpeed = GunData.Instance.GetShootingSpeed(gunId);
        float shootingSpeeGrowthValue = GunData.Instance.GetShootingSpeeGrowthValue(gunId);
        maxLevelShootingSpeed = shootingSpeed * Mathf.Pow(1 + shootingSpeeGrowthValue, maxLevel);

        float maxLevelReloadSpeed;
        float reloadSpeed = GunData.Instance.GetReloadSpeed(gunId);
        float reloadSpeedGrowthValue = GunData.Instance.GetReloadSpeedGrowthValue(gunId);
        maxLevelReloadSpeed = reloadSpeed * Mathf.Pow(1 + reloadSpeedGrowthValue, maxLevel);

        float maxLevelStability;
        float stability = GunData.Instance.GetGunStability(gunId);
        float stabilityGrowthValue = GunData.Instance.GetStabilityGrowthValue(gunId);
        maxLevelStability = stability * Mathf.Pow(1 + stabilityGrowthValue, maxLevel);

        float maxLevelShootingDistance;
        float shootingDistance = GunData.Instance.GetGunShootingDistance(gunId);
        float shootingDistanceGrowthValue = GunData.Instance.GetShootingDistanceGrowthValue(gunId);
        maxLevelShootingDistance = shootingDistance * Mathf.Pow(1 + shootingDistanceGrowthValue, maxLevel);

        // These part levels feed the four part-aware lookups below.
        int[] parts = PlayerData.Instance.GetGunPartsLevel(gunId);

        float curDamage = GunPartsAddtionData.Instance.GetGunCurDamage(gunId, parts);
        float curShootingSpeed = GunPartsAddtionData.Instance.GetGunCurShoootingSpeed(gunId, parts);
        float curClipSize = GunPartsAddtionData.Instance.GetGunCurClipSze(gunId, parts);
        float curReloadSpeed = GunPartsAddtionData.Instance.GetGunCurReloadSpeed(gunId, parts);
        // Stability and distance take the same base value their projection starts from, so their
        // text and bars show base over projected value.
        float curStability = GunData.Instance.GetGunStability(gunId);
        float curShootingDistance = GunData.Instance.GetGunShootingDistance(gunId);

        // Each value is shown as current/max with two decimals; clip size is rounded to whole
        // numbers instead.
        damageValueText.text = curDamage.ToString("F2") + "/" + maxLevelDamage.ToString("F2");
        shootingSpeedValueText.text = curShootingSpeed.ToString("F2") + "/" + maxLevelShootingSpeed.ToString("F2");
        clipSizeValueText.text = Mathf.RoundToInt(curClipSize) + "/" + Mathf.RoundToInt(maxLevelClipSize);
        reloadSpeedValueText.text = curReloadSpeed.ToString("F2") + "/" + maxLevelReloadSpeed.ToString("F2");
        stabilityValueText.text = curStability.ToString("F2") + "/" + maxLevelStability.ToString("F2");
        shootingDistanceValueText.text = curShootingDistance.ToString("F2") + "/" + maxLevelShootingDistance.ToString("F2");

        // The damage, clip, stability and distance bars take current divided by the level-5 value.
        // A base stat of zero makes that divisor zero, giving NaN or infinity.
        damageProgressBar.SetProgress(curDamage / maxLevelDamage);
        clipSizeProgressBar.SetProgress(curClipSize / maxLevelClipSize);
        shootingSpeedProgressBar.SetProgress(maxLevelShootingSpeed / curShootingSpeed);
        reloadSpeedProgressBar.SetProgress(maxLevelReloadSpeed / curReloadSpeed);
        stabilityProgressBar.SetProgress(curStability / maxLevelStability);
        shootingDistanceProgressBar.SetProgress(curShootingDistance / maxLevelShootingDistance);
        
    }
}
