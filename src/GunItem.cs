using UnityEngine;

/// <summary>
/// A gun tile in the gun lists.
/// </summary>
public class GunItem : MonoBehaviour
{
    public tk2dSprite iconSprite;
    public EasyFontTextMesh nameText;
    public GameObject selectedSprite;

    private int gunId;
    private TabBase owner;

    /// <summary>
    /// Sets the gun shown; a click makes the owner change to this gun's tab.
    /// </summary>
    public void SetGunId(int gunId, TabBase owner)
    {
        this.gunId = gunId;
        this.owner = owner;
        iconSprite.SetSprite(GunData.Instance.GetIconName(gunId));
        nameText.text = GunData.Instance.GetGunName(gunId);
    }

    public void SetGunState(bool selected)
    {
        selectedSprite.SetActive(selected);
    }

    /// <summary>
    /// Moves the tile onto the layer of the box it is in, so that it takes taps with the box.
    /// </summary>
    public void SetLayer(UIBoxType boxType)
    {
        Util.ChangeLayer(transform, EventLayerManager.GetLayer(boxType), true);
    }

    public void GunOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        owner.ChangeTab(gunId);
    }
}
