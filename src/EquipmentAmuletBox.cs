/*
 * Dialog that shows one amulet: its quality background, its numbered effect lines, and an equip
 * button that is hidden when that amulet is already equipped. Equipping stores the amulet id in
 * PlayerData and sends a collection event.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 护身符界面显示
/// </summary>
public class EquipmentAmuletBox : UIBoxBase
{
    public static EquipmentAmuletBox Instance;

    public tk2dSprite iconSprite;

    public tk2dSprite bgSprite;

    public EasyFontTextMesh nameText;

    public EasyFontTextMesh descText;

    public GameObject BtnEquip;

    public GameObject BtnHaveEquip;
    Amulet amuletStruct;

    private List<string> descList = new List<string>();

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    public override void Back()
    {
        base.Back();
    }

    public void InitData(Amulet itemStruct)
    {
        amuletStruct = itemStruct;
        PropQualityType type = (PropQualityType)itemStruct.qualityId;
        nameText.text = "护身符";
        bgSprite.SetSprite("prop_" + type.ToString().ToLower() + "_bg");

        Amulet equipedAmuletStruct = PlayerData.Instance.GetCurrentEquipAmulet();
        // Amulets are compared by id, and a null equipped amulet counts as not equipped.
        bool isEquiped = equipedAmuletStruct != null && itemStruct.id == equipedAmuletStruct.id;
        BtnEquip.SetActive(!isEquiped);
        BtnHaveEquip.SetActive(isEquiped);

        #region 描述
        // The list is cleared because the dialog is reused. Lines follow the fixed order recovery,
        // defense, plus, extra harvest.
        descList.Clear();
        if (itemStruct.recoveryId != null)
        {
            for (int i = 0; i < itemStruct.recoveryId.Length; i++)
            {
                // Each id is a table row chosen by AmuletManager. Every lowercase x in that row's
                // description is replaced by its effect value, so "restore x" with a value of 5
                // becomes "restore 5".
                string s = AmuletRecoveryData.Instance.GetFunctionDesc(itemStruct.recoveryId[i]);
                s = s.Replace("x", AmuletRecoveryData.Instance.GetEffectValue(itemStruct.recoveryId[i]).ToString());
                descList.Add(s);
            }
        }

        if (itemStruct.defenseId != null)
        {
            for (int i = 0; i < itemStruct.defenseId.Length; i++)
            {
                string str = AmuletDefenseData.Instance.GetFunctionDesc(itemStruct.defenseId[i]);
                str = str.Replace("x", AmuletDefenseData.Instance.GetEffectValue(itemStruct.defenseId[i]).ToString());
                descList.Add(str);
            }
        }

        if (itemStruct.plusId != null)

        {
            for (int i = 0; i < itemStruct.plusId.Length; i++)
            {
                string s = AmuletPlusData.Instance.GetFunctionDesc(itemStruct.plusId[i]);
                s = s.Replace("x", AmuletPlusData.Instance.GetEffectValue(itemStruct.plusId[i]).ToString());
                descList.Add(s);
            }
        }

        if (itemStruct.extraHarvest != null)
        {
            for (int i = 0; i < itemStruct.extraHarvest.Length; i++)
            {
                string s = AmuletExtraHarvestData.Instance.GetFunctionDesc(itemStruct.extraHarvest[i]);
                s = s.Replace("x", AmuletExtraHarvestData.Instance.GetEffectValue(itemStruct.extraHarvest[i]).ToString());
                descList.Add(s);
            }
        }

        // Lines are numbered from 1, giving "1、...\n2、...".
        string desc = string.Empty;
        for (int i = 0; i < descList.Count; i++)
            desc += ((i + 1) + "、" + descList[i] + "\n");
        descText.text = desc;
        #endregion
    }
    /// <summary>
    /// 取消
    /// </summary>
    public void CancelOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Hide(UIBoxType.EquipmentAmuletDialog);
    }
    /// <summary>
    /// 装备
    /// </summary>
    public void EquipOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Hide(UIBoxType.EquipmentAmuletDialog);
        PlayerData.Instance.SetAmuletEquip(amuletStruct.id.ToString());

        // Amulet equips are reported under the Parts_Equip event type, together with the current
        // level id.
        CollectInfoEvent.SendEvent(CollectInfoEventType.Parts_Equip, new string[2] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() });    //收集护身符装备的数据
    }
}
