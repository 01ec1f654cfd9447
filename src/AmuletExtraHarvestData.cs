/// <summary>
/// The amulet extra loot properties.
/// </summary>
public class AmuletExtraHarvestData : AmuletProppertyDataBase<AmuletExtraHarvestData>
{
}
