using UnityEngine;

/// <summary>
/// A gun-part tab of UpgradeBox: the part's id, index and level.
/// </summary>
public class GunTabItem : MonoBehaviour
{
    public int gunPartId;

    public int gunPartIndex;

    public int gunPartLevel;

    public void SetTabId(int gunPartId, int gunPartIndex, int gunPartLevel)
    {
        throw new System.NotImplementedException();
    }

    public void SetTabIndex(int tabIndex, UpgradeBox owner)
    {
        throw new System.NotImplementedException();
    }

    public void SetTabState(bool selected)
    {
        throw new System.NotImplementedException();
    }

    public string GetPartName()
    {
        throw new System.NotImplementedException();
    }
}
