using System;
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

    /// <summary>
    /// A '|'-separated list of ints; an empty cell is an empty list.
    /// </summary>
    protected int[] GetIntArr(int id, string column)
    {
        string value = GetString(id, column);
        return value.Length == 0 ? new int[0] : Array.ConvertAll(value.Split('|'), int.Parse);
    }

    /// <summary>
    /// A '*'-separated list of numbers, such as a vector "x*y*z" or a colour "r*g*b*a".
    /// </summary>
    protected float[] GetFloatArr(int id, string column)
    {
        return Array.ConvertAll(GetString(id, column).Split('*'), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    protected Vector3 GetVector3(int id, string column)
    {
        float[] v = GetFloatArr(id, column);
        return new Vector3(v[0], v[1], v[2]);
    }
}
