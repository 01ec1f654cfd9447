using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// A key/value store kept as one JSON document: top-level keys, and sections that are objects of
/// keys. The default document is the text asset Resources/[fileName]; a saved document is
/// [Application.persistentDataPath]/[fileName].json. GetProperty gives int, long, bool, string or
/// double; a float is stored as the double with the same shortest text, so ToString and
/// float.Parse give back the float that was set.
/// </summary>
public class IJsonData<T> : SingletonBase<T> where T : new()
{
    private string fileName;
    private JsonData document;

    /// <summary>
    /// Starts from the default document (when useDefault) and lays the saved document over it
    /// (when loadSave and a save exists), so keys added to the default since the save was written
    /// still read.
    /// </summary>
    public void InitData(string fileName, bool loadSave, bool useDefault)
    {
        this.fileName = fileName;
        document = new JsonData();
        document.SetJsonType(JsonType.Object);

        if (useDefault)
        {
            TextAsset asset = Resources.Load(fileName) as TextAsset;
            if (asset == null)
            {
                throw new FileNotFoundException("No default data in Resources: " + fileName);
            }
            Merge(document, JsonMapper.ToObject(asset.text));
        }

        string path = GetSavePath();
        if (loadSave && File.Exists(path))
        {
            Merge(document, JsonMapper.ToObject(File.ReadAllText(path)));
        }
    }

    public object GetProperty(string key)
    {
        return ToValue(Lookup(document, key, fileName));
    }

    public object GetProperty(string section, string key)
    {
        JsonData sectionData = Lookup(document, section, fileName);
        return ToValue(Lookup(sectionData, key, fileName + "/" + section));
    }

    public void SetProperty(string key, object value)
    {
        document[key] = ToJson(value);
    }

    public void SetProperty(string section, string key, object value)
    {
        if (!HasKey(document, section) || !document[section].IsObject)
        {
            JsonData sectionData = new JsonData();
            sectionData.SetJsonType(JsonType.Object);
            document[section] = sectionData;
        }
        document[section][key] = ToJson(value);
    }

    /// <summary>
    /// Writes the whole document to the save file.
    /// </summary>
    public void SaveData()
    {
        string path = GetSavePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        JsonWriter writer = new JsonWriter();
        writer.PrettyPrint = true;
        document.ToJson(writer);
        File.WriteAllText(path, writer.ToString());
    }

    private string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath ?? string.Empty, fileName + ".json");
    }

    private static bool HasKey(JsonData data, string key)
    {
        return data.IsObject && data.Keys.Contains(key);
    }

    private static JsonData Lookup(JsonData data, string key, string where)
    {
        if (data == null || !HasKey(data, key))
        {
            throw new KeyNotFoundException("No key \"" + key + "\" in " + where);
        }
        return data[key];
    }

    /// <summary>
    /// Copies every key of source into target; objects are merged key by key.
    /// </summary>
    private static void Merge(JsonData target, JsonData source)
    {
        if (source == null || !source.IsObject)
        {
            return;
        }
        foreach (string key in source.Keys)
        {
            JsonData value = source[key];
            if (value != null && value.IsObject && HasKey(target, key) && target[key] != null && target[key].IsObject)
            {
                Merge(target[key], value);
            }
            else
            {
                target[key] = value;
            }
        }
    }

    private static object ToValue(JsonData data)
    {
        if (data == null)
        {
            return null;
        }
        if (data.IsInt)
        {
            return (int)data;
        }
        if (data.IsLong)
        {
            return (long)data;
        }
        if (data.IsBoolean)
        {
            return (bool)data;
        }
        if (data.IsDouble)
        {
            return (double)data;
        }
        if (data.IsString)
        {
            return (string)data;
        }
        return data;
    }

    private static JsonData ToJson(object value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        if (value is string)
        {
            return new JsonData((string)value);
        }
        if (value is int)
        {
            return new JsonData((int)value);
        }
        if (value is long)
        {
            return new JsonData((long)value);
        }
        if (value is bool)
        {
            return new JsonData((bool)value);
        }
        if (value is float)
        {
            float f = (float)value;
            return new JsonData(double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }
        if (value is double)
        {
            return new JsonData((double)value);
        }
        throw new ArgumentException("Unsupported value type " + value.GetType().Name);
    }
}
