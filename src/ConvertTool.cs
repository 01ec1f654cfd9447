using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Turns separated strings such as "1|2|3" into arrays or lists and back, for the save file.
/// Elements are converted with the invariant culture. An empty or null string gives null, which
/// is how the save marks a list that was never written.
/// </summary>
public static class ConvertTool
{
    public static T[] StringToAnyTypeArray<T>(string value, char separator)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        string[] parts = value.Split(separator);
        T[] array = new T[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            array[i] = ConvertValue<T>(parts[i]);
        }
        return array;
    }

    public static List<T> StringToAnyTypeList<T>(string value, char separator)
    {
        T[] array = StringToAnyTypeArray<T>(value, separator);
        if (array == null)
        {
            return null;
        }
        return new List<T>(array);
    }

    /// <summary>
    /// A null or empty array gives an empty string.
    /// </summary>
    public static string AnyTypeArrayToString<T>(T[] array, string separator)
    {
        if (array == null)
        {
            return string.Empty;
        }
        string[] parts = new string[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            parts[i] = Convert.ToString(array[i], CultureInfo.InvariantCulture);
        }
        return string.Join(separator, parts);
    }

    public static string AnyTypeListToString<T>(List<T> list, string separator)
    {
        if (list == null)
        {
            return string.Empty;
        }
        return AnyTypeArrayToString(list.ToArray(), separator);
    }

    private static T ConvertValue<T>(string text)
    {
        Type type = typeof(T);
        if (type == typeof(string))
        {
            return (T)(object)text;
        }
        if (type.IsEnum)
        {
            return (T)Enum.Parse(type, text.Trim());
        }
        return (T)Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
    }
}
