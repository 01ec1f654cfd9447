/// <summary>
/// The grenade table, a row per grenade prop id: the multiplier that a thrown grenade applies to
/// the current gun's fire power.
/// </summary>
public class EqiupmentPropData : DataTableBase<EqiupmentPropData>
{
    public float GetEffectValue(int propId)
    {
        return GetFloat(propId, "EffectValue");
    }
}
