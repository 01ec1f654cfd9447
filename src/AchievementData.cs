using System;

/// <summary>
/// The achievement table: rows 1 to 72 are the 24 AchievementType values (by name) with levels 1
/// to 3 each, in consecutive rows, so slot n starts at row 3n + 1. AchievementCheckManager and its
/// callers count GetDataRow() - 1 rows, so the table ends with one closing row (id 73) that no
/// caller reads. The description's "N" is the target count; rewards are '|'-separated prop ids and
/// counts.
/// </summary>
public class AchievementData : DataTableBase<AchievementData>
{
    public int GetMapIndex(int id)
    {
        return (int)Enum.Parse(typeof(AchievementType), GetString(id, "Type"));
    }

    public int GetLevel(int id)
    {
        return GetInt(id, "Level");
    }

    public int GetTargetCount(int id)
    {
        return GetInt(id, "TargetCount");
    }

    public bool GetIsCumulative(int id)
    {
        return GetBool(id, "IsCumulative");
    }

    public string GetTitle(int id)
    {
        return GetString(id, "Title");
    }

    public string GetDesc(int id)
    {
        return GetString(id, "Desc");
    }

    public int[] GetRewardIdArr(int id)
    {
        return GetIntArr(id, "RewardId");
    }

    public int[] GetRewardCountArr(int id)
    {
        return GetIntArr(id, "RewardCount");
    }
}
