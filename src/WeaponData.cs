using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// First-person placement of each in-game gun prefab, looked up by prefab name: local position,
/// rotation and scale under the camera, muzzle effect name and its local position. Vectors are
/// "x*y*z".
/// </summary>
public class WeaponData : DataTableBase<WeaponData>
{
    private Dictionary<string, int> nameToId = new Dictionary<string, int>();

    /// <summary>
    /// Indexes the rows by prefab name; the table itself is loaded when Instance is first read.
    /// </summary>
    public void Init()
    {
        nameToId.Clear();
        for (int i = 0; i < ids.Count; i++)
        {
            nameToId[GetString(ids[i], "Name")] = ids[i];
        }
    }

    public Vector3 GetPosition(string gunPrefabName)
    {
        return GetVector3(GetRowId(gunPrefabName), "Position");
    }

    public Vector3 GetRotation(string gunPrefabName)
    {
        return GetVector3(GetRowId(gunPrefabName), "Rotation");
    }

    public Vector3 GetScale(string gunPrefabName)
    {
        return GetVector3(GetRowId(gunPrefabName), "Scale");
    }

    public string GetFireName(string gunPrefabName)
    {
        return GetString(GetRowId(gunPrefabName), "FireName");
    }

    public Vector3 GetFirePos(string gunPrefabName)
    {
        return GetVector3(GetRowId(gunPrefabName), "FirePos");
    }

    private int GetRowId(string gunPrefabName)
    {
        return nameToId[gunPrefabName];
    }
}
