/// <summary>
/// The amulet damage bonus properties.
/// </summary>
public class AmuletPlusData : AmuletProppertyDataBase<AmuletPlusData>
{
}
