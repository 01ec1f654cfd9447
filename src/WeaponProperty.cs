/*
 * Serializable per-weapon settings, editable as a list in the Inspector: a name, position,
 * rotation, scale, fire effect name and fire position.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponProperty : MonoBehaviour
{
    public List<WeaponPropertyStruct> weaponPropertyList;
}

[System.Serializable]
public class WeaponPropertyStruct
{
    public string name;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
    public string fireName;
    public Vector3 firePos;
}
