/// <summary>
/// The daily mission table: row n is DailyType n (by name), with a description whose "N" is the
/// target count, and one reward prop id and count. DailyCheckManager and MissionBox count
/// GetDataRow() - 1 rows, so the table ends with one closing row (id 6): only
/// DailyCheckManager reads it, as the target of its sixth slot, which no DailyType uses.
/// </summary>
public class DailyData : DataTableBase<DailyData>
{
    public int GetTargetCount(int id)
    {
        return GetInt(id, "TargetCount");
    }

    public string GetDesc(int id)
    {
        return GetString(id, "Desc");
    }

    public int GetRewardId(int id)
    {
        return GetInt(id, "RewardId");
    }

    public int GetRewardCount(int id)
    {
        return GetInt(id, "RewardCount");
    }
}
