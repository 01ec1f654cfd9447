/*
 * Shows one material's icon, name, description and quality background, and lets the player open
 * it. InitData has to be called first, since OpenOnClick relies on the stored id. Opening hides
 * this dialog, logs a chest-open event for box types, deducts one of the prop and shows
 * AwardPropBox for the same id.
 */
using UnityEngine;

public class MaterialDetailDialog : UIBoxBase
{
    public static MaterialDetailDialog Instance;

    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh descText;

    private int materialId;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    public override void Show()
    {
        base.Show();
    }

    public void InitData(int id)
    {
        materialId = id;

        iconSprite.SetSprite(PropData.Instance.GetIconName(id));
        nameText.text = PropData.Instance.GetPropName(id);
        descText.text = PropData.Instance.GetPropDesc(id);

        PropQualityType propQuality = PropData.Instance.GetPropQualityType(id);
        // The background sprite name is built from the quality enum name in lower case, as
        // prop_<quality>_bg.
        bgSprite.SetSprite("prop_" + propQuality.ToString().ToLower() + "_bg");
    }

    public void CancelOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Hide(UIBoxType.MaterialDetailDialog);
    }

    public void OpenOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Hide(UIBoxType.MaterialDetailDialog);

        // Material ids are prop type + 1, as MaterialBox assigns them, so subtracting 1 recovers
        // the type.
        PropType propType = (PropType)(materialId - 1);
        switch (propType)
        {
            // Each of the four prop-box and four parts-box types logs its own event tagged with
            // the current level id; other types log nothing.
            case PropType.PropBox_Normal:
                CollectInfoEvent.SendEvent(CollectInfoEventType.StuffChest_Open_1, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PropBox_Rare:
                CollectInfoEvent.SendEvent(CollectInfoEventType.StuffChest_Open_2, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PropBox_Epic:
                CollectInfoEvent.SendEvent(CollectInfoEventType.StuffChest_Open_3, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PropBox_Legend:
                CollectInfoEvent.SendEvent(CollectInfoEventType.StuffChest_Open_4, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PartsBox_Normal:
                CollectInfoEvent.SendEvent(CollectInfoEventType.PartsChest_Open_1, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PartsBox_Rare:
                CollectInfoEvent.SendEvent(CollectInfoEventType.PartsChest_Open_2, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PartsBox_Epic:
                CollectInfoEvent.SendEvent(CollectInfoEventType.PartsChest_Open_3, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
            case PropType.PartsBox_Legend:
                CollectInfoEvent.SendEvent(CollectInfoEventType.PartsChest_Open_4, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
                break;
        }

        // One unit is deducted before the award box is filled and shown with the same material id.
        PlayerData.Instance.ReducePropCount(propType, 1);
        AwardPropBox.Instace.InitData(materialId);
        UIManager.Instance.Show(UIBoxType.AwardPropBox);
    }
}
