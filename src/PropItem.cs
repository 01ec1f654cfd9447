using UnityEngine;

/// <summary>
/// An inventory tile of a prop: id, count, quality and whether it is equipped. A click opens the
/// prop's equip dialog.
/// </summary>
public class PropItem : MonoBehaviour
{
    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh countText;
    public GameObject equipSprite;

    [HideInInspector]
    public int propId;
    [HideInInspector]
    public int propCount;
    [HideInInspector]
    public int propQuality;
    [HideInInspector]
    public bool isHaveEquip;

    public void Init(int propId, int propCount)
    {
        this.propId = propId;
        PropQualityType quality = PropData.Instance.GetPropQualityType(propId);
        propQuality = (int)quality;

        iconSprite.SetSprite(PropData.Instance.GetIconName(propId));
        bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
        nameText.text = PropData.Instance.GetPropName(propId);
        SetPropCount(propCount);
        // Equipped when the saved equip string is this id's text.
        SetPropEquipState(PlayerData.Instance.GetPropEquip().CompareTo(propId.ToString()) == 0);
    }

    public void SetPropCount(int count)
    {
        propCount = count;
        countText.text = "x" + count;
    }

    public void SetPropEquipState(bool equipped)
    {
        isHaveEquip = equipped;
        equipSprite.SetActive(equipped);
    }

    public void ItemOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        EquipmentPropDialog.Instance.InitData(propId);
        UIManager.Instance.Show(UIBoxType.EquipmentPropDialog);
    }
}
