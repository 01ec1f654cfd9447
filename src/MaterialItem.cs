using UnityEngine;

/// <summary>
/// An inventory tile of a material or chest: id, count and quality. A click opens its detail
/// dialog, from which a chest is opened.
/// </summary>
public class MaterialItem : MonoBehaviour
{
    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh countText;

    [HideInInspector]
    public int propId;
    [HideInInspector]
    public int propCount;
    [HideInInspector]
    public int propQuality;

    public void Init(int propId, int propCount)
    {
        this.propId = propId;
        PropQualityType quality = PropData.Instance.GetPropQualityType(propId);
        propQuality = (int)quality;

        iconSprite.SetSprite(PropData.Instance.GetIconName(propId));
        bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
        nameText.text = PropData.Instance.GetPropName(propId);
        SetPropCount(propCount);
    }

    public void SetPropCount(int count)
    {
        propCount = count;
        countText.text = "x" + count;
    }

    public void ItemOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        MaterialDetailDialog.Instance.InitData(propId);
        UIManager.Instance.Show(UIBoxType.MaterialDetailDialog);
    }
}
