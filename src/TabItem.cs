using UnityEngine;

/// <summary>
/// A tab button that tells its owner which tab index was clicked.
/// </summary>
public class TabItem : MonoBehaviour
{
    /// <summary>
    /// Sets the index this tab reports to its owner when clicked.
    /// </summary>
    public void SetTabIndex(int tabIndex, TabBase owner)
    {
        throw new System.NotImplementedException();
    }

    public void SetTabState(bool selected)
    {
        throw new System.NotImplementedException();
    }

    public void SetTabTitle(string title)
    {
        throw new System.NotImplementedException();
    }

    public void SetLayer(UIBoxType boxType)
    {
        throw new System.NotImplementedException();
    }
}
