/// <summary>
/// The level card table, keyed by the level key itself (difficulty·100 + chapter·10 + level):
/// recommended gun level and guns, rewards, coin range and kill-boss time. Lists are '|'-separated.
/// </summary>
public class UILevelData : DataTableBase<UILevelData>
{
    public int GetRecommendFire(int levelKey)
    {
        return GetInt(levelKey, "RecommendFire");
    }

    public int[] GetRecommendGunArr(int levelKey)
    {
        return GetIntArr(levelKey, "RecommendGun");
    }

    public int[] GetRewardPropId(int levelKey)
    {
        return GetIntArr(levelKey, "RewardPropId");
    }

    public int[] GetRewardPropCount(int levelKey)
    {
        return GetIntArr(levelKey, "RewardPropCount");
    }

    /// <summary>
    /// The minimum and maximum base coins of a win.
    /// </summary>
    public int[] GetCoinRange(int levelKey)
    {
        return GetIntArr(levelKey, "CoinRange");
    }

    public float GetKillBossTime(int levelKey)
    {
        return GetFloat(levelKey, "KillBossTime");
    }
}
