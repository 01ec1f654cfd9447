/// <summary>
/// The level table: one row per difficulty, chapter and level, found by its level key
/// (difficulty·100 + chapter·10 + level, e.g. 215). The mission, hp and content strings are in the
/// formats that GamePlayerUI and ZombieManager parse.
/// </summary>
public class LevelData : DataTableBase<LevelData>
{
    /// <summary>
    /// The row id of a level key, or 0 if no row has that key.
    /// </summary>
    public int GetId(int levelKey)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            if (GetInt(ids[i], "LevelKey") == levelKey)
            {
                return ids[i];
            }
        }
        return 0;
    }

    public string GetSceneName(int id)
    {
        return GetString(id, "SceneName");
    }

    public string GetLevelMission(int id)
    {
        return GetString(id, "Mission");
    }

    public string GetLevelHp(int id)
    {
        return GetString(id, "Hp");
    }

    public string GetLevelContent(int id)
    {
        return GetString(id, "Content");
    }
}
