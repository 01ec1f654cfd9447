/// <summary>
/// Amulet property category, the units digit of an amulet id. The four real categories are 1 to 4
/// (rolled with Random.Range(1, 5)); AllRandom is 5.
/// </summary>
public enum AmuletProperty
{
    Plus = 1,
    Recovery = 2,
    Defense = 3,
    ExtraHarvest = 4,
    AllRandom = 5,
}
