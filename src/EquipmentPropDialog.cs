/*
 * Dialog for one prop. It fills in the icon, name, quality background and a description whose
 * placeholders are worked out from the first equipped gun's damage, and it lets the player equip
 * the prop.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 道具装备界面
/// </summary>
public class EquipmentPropDialog : UIBoxBase
{
    public static EquipmentPropDialog Instance;

    public tk2dSprite iconSprite;

    public tk2dSprite bgSprite;

    public EasyFontTextMesh nameText;

    public EasyFontTextMesh descText;

    public GameObject BtnEquip;

    public GameObject BtnHaveEquip;

    private int propId;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    public override void Back()
    {
        base.Back();
    }

    public void InitData(int id)
    {
        propId = id;

        List<int> weaponEquipList = PlayerData.Instance.GetWeaponEquip();
        // The first equipped gun and its part levels give the base damage, so the equipped list
        // must hold at least one gun.
        int[] partsLevelArr = PlayerData.Instance.GetGunPartsLevel(weaponEquipList[0]);
        float damage = GunPartsAddtionData.Instance.GetGunCurDamage(weaponEquipList[0], partsLevelArr);
        float damagePercent = PropData.Instance.GetDamagePercent(id);
        float speedPercent = PropData.Instance.GetSpeedPercent(id);

        iconSprite.SetSprite(PropData.Instance.GetIconName(id));
        nameText.text = PropData.Instance.GetPropName(id);
        // X becomes damage times the damage percent, and Y becomes damage times the speed percent;
        // damage 200 with 0.1 gives 20.
        descText.text = PropData.Instance.GetPropDesc(id).Replace("X", (damage * damagePercent).ToString()).Replace("Y", (damage * speedPercent).ToString());

        PropQualityType propQualityType = PropData.Instance.GetPropQualityType(id);
        bgSprite.SetSprite("prop_" + propQualityType.ToString().ToLower() + "_bg");

        string propEquipStr = PlayerData.Instance.GetPropEquip();
        // The prop counts as equipped when the stored string equals its id as text.
        bool haveEquip = propEquipStr.CompareTo(id.ToString()) == 0 ? true : false;

        BtnEquip.SetActive(!haveEquip);
        BtnHaveEquip.SetActive(haveEquip);
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void CancelOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Hide(UIBoxType.EquipmentPropDialog);
    }

    /// <summary>
    /// 装备
    /// </summary>
    public void EquipOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Hide(UIBoxType.EquipmentPropDialog);
        // The id is stored as the string that EquipBox reads back from GetPropEquip and parses as
        // an integer.
        PlayerData.Instance.SetPropEquip(propId.ToString());

        CollectInfoEvent.SendEvent(CollectInfoEventType.Prop_Equip, new string[2] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() });    //收集道具装备的数据
    }
}
