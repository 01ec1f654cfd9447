using UnityEngine;

/// <summary>
/// A difficulty entry of LevelBox's drop-down menu.
/// </summary>
public class DropDownItem : MonoBehaviour
{
    /// <summary>
    /// The difficulty index of this entry, from 0.
    /// </summary>
    public int Index { get; set; }

    public void SetState(bool enabled)
    {
        throw new System.NotImplementedException();
    }
}
