using System;

/// <summary>
/// The base of the four amulet property tables, rows 1 to GetDataRow(): the amulet quality and
/// property (by name), the row's weight among the rows of the same quality and property, whether
/// the property may be drawn again for the same amulet (Extract), the effect value and a
/// description whose "x" becomes that value.
/// </summary>
public class AmuletProppertyDataBase<T> : DataTableBase<T> where T : new()
{
    public AmuletQuality GetAmuletQuality(int row)
    {
        return (AmuletQuality)Enum.Parse(typeof(AmuletQuality), GetString(row, "Quality"));
    }

    public AmuletFunProperty GetAmuletFunProperty(int row)
    {
        return (AmuletFunProperty)Enum.Parse(typeof(AmuletFunProperty), GetString(row, "FunProperty"));
    }

    public float GetWeight(int row)
    {
        return GetFloat(row, "Weight");
    }

    public bool GetExtract(int row)
    {
        return GetBool(row, "Extract");
    }

    public float GetEffectValue(int row)
    {
        return GetFloat(row, "EffectValue");
    }

    public string GetFunctionDesc(int row)
    {
        return GetString(row, "FunctionDesc");
    }
}
