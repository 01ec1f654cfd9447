using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gun-class page of WeaponBox with the guns of that class.
/// </summary>
public class WeaponItem : MonoBehaviour
{
    public void InitData(List<int> gunIdList, WeaponBox weaponBox)
    {
        throw new System.NotImplementedException();
    }

    public void SetWeaponState(bool selected)
    {
        throw new System.NotImplementedException();
    }
}
