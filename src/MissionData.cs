/// <summary>
/// Mission descriptions, id = MissionType + 1. Stick and Protect texts hold the "N" that
/// GamePlayerUI replaces with the seconds left.
/// </summary>
public class MissionData : DataTableBase<MissionData>
{
    public string GetMissionDesc(int id)
    {
        return GetString(id, "Desc");
    }
}
