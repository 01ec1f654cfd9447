using UnityEngine;

/// <summary>
/// A gun tile in the gun lists.
/// </summary>
public class GunItem : MonoBehaviour
{
    /// <summary>
    /// Sets the gun shown; a click makes the owner change to this gun's tab.
    /// </summary>
    public void SetGunId(int gunId, TabBase owner)
    {
        throw new System.NotImplementedException();
    }

    public void SetGunState(bool selected)
    {
        throw new System.NotImplementedException();
    }

    public void SetLayer(UIBoxType boxType)
    {
        throw new System.NotImplementedException();
    }
}
