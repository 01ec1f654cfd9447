using System;

/// <summary>
/// The item ("prop") table: a row per PropType, id = PropType + 1. Quality, rarity and PropType are
/// stored by enum name. DamagePercent and SpeedPercent are what the prop's use reads: a grenade's
/// damage multiplier, a blood bag's healed share of max hp, a magic bullet's damage share and its
/// duration in seconds. The "X" and "Y" of a description become the current damage times these.
/// </summary>
public class PropData : DataTableBase<PropData>
{
    public string GetPropName(int propId)
    {
        return GetString(propId, "Name");
    }

    public string GetIconName(int propId)
    {
        return GetString(propId, "IconName");
    }

    public string GetPropDesc(int propId)
    {
        return GetString(propId, "Desc");
    }

    public PropQualityType GetPropQualityType(int propId)
    {
        return (PropQualityType)Enum.Parse(typeof(PropQualityType), GetString(propId, "Quality"));
    }

    public PropRareType GetPropRareType(int propId)
    {
        return (PropRareType)Enum.Parse(typeof(PropRareType), GetString(propId, "RareType"));
    }

    public float GetDamagePercent(int propId)
    {
        return GetFloat(propId, "DamagePercent");
    }

    public float GetSpeedPercent(int propId)
    {
        return GetFloat(propId, "SpeedPercent");
    }

    public PropType GetPropType(int propId)
    {
        return (PropType)Enum.Parse(typeof(PropType), GetString(propId, "PropType"));
    }
}
