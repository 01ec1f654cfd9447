/// <summary>
/// The loading-screen tips, rows 1 to GetDataRow().
/// </summary>
public class TipData : DataTableBase<TipData>
{
    public string GetDesc(int id)
    {
        return GetString(id, "Desc");
    }
}
