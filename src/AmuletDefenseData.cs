/// <summary>
/// The amulet damage reduction properties.
/// </summary>
public class AmuletDefenseData : AmuletProppertyDataBase<AmuletDefenseData>
{
}
