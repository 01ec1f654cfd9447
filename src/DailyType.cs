/// <summary>
/// Daily mission kinds. Value n uses slot n - 1 of the saved daily counts and DailyData row n, so
/// the values start at one.
/// </summary>
public enum DailyType
{
    Kill_Count = 1,
    HeadShoot_Count = 2,
    PassLevel_Count = 3,
    FullBloodPassLevel_Count = 4,
    UseBullet_Count = 5,
}
