using UnityEngine;

/// <summary>
/// A difficulty entry of LevelBox's drop-down menu.
/// </summary>
public class DropDownItem : MonoBehaviour
{
    public GameObject lockSprite;

    /// <summary>
    /// The difficulty index of this entry, from 0.
    /// </summary>
    public int Index;

    /// <summary>
    /// A locked entry shows its lock.
    /// </summary>
    public void SetState(bool enabled)
    {
        lockSprite.SetActive(!enabled);
    }
}
