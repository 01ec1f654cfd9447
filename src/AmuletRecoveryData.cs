/// <summary>
/// The amulet healing properties.
/// </summary>
public class AmuletRecoveryData : AmuletProppertyDataBase<AmuletRecoveryData>
{
}
