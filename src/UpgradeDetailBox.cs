using UnityEngine;

/// <summary>
/// The part-upgrade panel of UpgradeBox: shows a part and the coin and jewel cost of its next
/// level.
/// </summary>
public class UpgradeDetailBox : MonoBehaviour
{
    public EasyFontTextMesh levelText;
    public EasyFontTextMesh curValueText;
    public EasyFontTextMesh nextValueText;

    private int coinCost;
    private int jewelCost;

    /// <summary>
    /// Shows the stat the part raises at its level and at the next; at the top level 5 only the
    /// current value shows.
    /// </summary>
    public void SetData(int gunId, int gunPartIndex, int gunPartLevel)
    {
        int[] parts = PlayerData.Instance.GetGunPartsLevel(gunId);
        parts[gunPartIndex] = gunPartLevel;
        float curValue = GetPartValue(gunId, gunPartIndex, parts);
        parts[gunPartIndex] = gunPartLevel + 1;
        float nextValue = GetPartValue(gunId, gunPartIndex, parts);

        levelText.text = gunPartLevel + "/5";
        curValueText.text = FormatValue(gunPartIndex, curValue);
        nextValueText.text = FormatValue(gunPartIndex, nextValue);
        nextValueText.gameObject.SetActive(gunPartLevel < 5);

        // Level n of a part costs n × the gun's base level × 100 coins, or n × its base level
        // jewels, so dearer guns cost more to upgrade.
        int baseLevel = GunData.Instance.GetBaseLevel(gunId);
        coinCost = (gunPartLevel + 1) * baseLevel * 100;
        jewelCost = (gunPartLevel + 1) * baseLevel;
    }

    public int GetCoinCost()
    {
        return coinCost;
    }

    public int GetJewelCost()
    {
        return jewelCost;
    }

    /// <summary>
    /// Part index 0 damage, 1 fire rate, 2 clip, 3 reload, 4 stability, 5 range.
    /// </summary>
    private float GetPartValue(int gunId, int gunPartIndex, int[] parts)
    {
        switch (gunPartIndex)
        {
            case 0:
                return GunPartsAddtionData.Instance.GetGunCurDamage(gunId, parts);
            case 1:
                return GunPartsAddtionData.Instance.GetGunCurShoootingSpeed(gunId, parts);
            case 2:
                return GunPartsAddtionData.Instance.GetGunCurClipSze(gunId, parts);
            case 3:
                return GunPartsAddtionData.Instance.GetGunCurReloadSpeed(gunId, parts);
            case 4:
                return GunPartsAddtionData.Instance.GetGunCurStability(gunId, parts);
            default:
                return GunPartsAddtionData.Instance.GetGunCurShootingDistance(gunId, parts);
        }
    }

    /// <summary>
    /// The clip is a whole number of rounds; the others show two decimals, as in GunDetailBox.
    /// </summary>
    private string FormatValue(int gunPartIndex, float value)
    {
        if (gunPartIndex == 2)
        {
            return Mathf.RoundToInt(value).ToString();
        }
        return value.ToString("F2");
    }
}
