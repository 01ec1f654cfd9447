using System;

/// <summary>
/// The chest table, a row per chest prop id (BulletBox, MoneyBag, PropBox and PartsBox props):
/// the PropRareType of each award slot (by name, no type twice in one chest) and its count, both
/// '|'-separated.
/// </summary>
public class TreasureBoxData : DataTableBase<TreasureBoxData>
{
    public PropRareType[] GetAwardType(int treasureType)
    {
        return Array.ConvertAll(GetString(treasureType, "AwardType").Split('|'), s => (PropRareType)Enum.Parse(typeof(PropRareType), s));
    }

    public int[] GetAwardPropCount(int treasureType)
    {
        return GetIntArr(treasureType, "AwardPropCount");
    }
}
