/// <summary>
/// Amulet quality, the tens digit of an amulet id. Starts at one like PropQualityType, since the
/// same number is cast to it.
/// </summary>
public enum AmuletQuality
{
    Normal = 1,
    Rare,
    Epic,
    Legend,
}
