using UnityEngine;

/// <summary>
/// A tab button that tells its owner which tab index was clicked.
/// </summary>
public class TabItem : MonoBehaviour
{
    public EasyFontTextMesh titleText;
    public GameObject selectedSprite;

    private int tabIndex;
    private TabBase owner;

    /// <summary>
    /// Sets the index this tab reports to its owner when clicked.
    /// </summary>
    public void SetTabIndex(int tabIndex, TabBase owner)
    {
        this.tabIndex = tabIndex;
        this.owner = owner;
    }

    public void SetTabState(bool selected)
    {
        selectedSprite.SetActive(selected);
    }

    public void SetTabTitle(string title)
    {
        titleText.text = title;
    }

    /// <summary>
    /// Moves the tab onto the layer of the box it is in, so that it takes taps with the box.
    /// </summary>
    public void SetLayer(UIBoxType boxType)
    {
        Util.ChangeLayer(transform, EventLayerManager.GetLayer(boxType), true);
    }

    public void TabOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        owner.ChangeTab(tabIndex);
    }
}
