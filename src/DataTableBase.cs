using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// The shared loader of the config tables: Resources/Data/[table name].json holds a JSON array of
/// rows, each with its "Id". GetDataRow is the number of rows.
/// </summary>
public class DataTableBase<T> : SingletonBase<T> where T : new()
{
    protected Dictionary<int, JsonData> rows = new Dictionary<int, JsonData>();
    protected List<int> ids = new List<int>();

    public DataTableBase()
    {
        TextAsset asset = Resources.Load("Data/" + typeof(T).Name) as TextAsset;
        JsonData table = JsonMapper.ToObject(asset.text);
        for (int i = 0; i < table.Count; i++)
        {
            int id = int.Parse(table[i]["Id"].ToString());
            rows[id] = table[i];
            ids.Add(id);
        }
    }

    public int GetDataRow()
    {
        return rows.Count;
    }

    protected string GetString(int id, string column)
    {
        return rows[id][column].ToString();
    }

    protected int GetInt(int id, string column)
    {
        return int.Parse(GetString(id, column), CultureInfo.InvariantCulture);
    }

    protected float GetFloat(int id, string column)
    {
        return float.Parse(GetString(id, column), CultureInfo.InvariantCulture);
    }

    protected bool GetBool(int id, string column)
    {
        return bool.Parse(GetString(id, column));
    }
}
