/*
 * Shows one amulet in an inventory grid and handles taps on it. In normal mode a tap opens the
 * amulet detail dialog for it. In sell mode a tap toggles its selection and reports +1 or -1
 * through the player data event, so a listener can count the selected items. An equipped amulet
 * can't be selected for sale and gets no checkbox.
 */
using UnityEngine;

public class AmuletItem : MonoBehaviour
{
    #region Components

    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh countText;
    public GameObject selectedSprite;
    public GameObject equipSprite;
    public GameObject checkboxSprite;

    #endregion

    #region Fields

    Amulet amuletStruct;

    [HideInInspector]
    public int amuletId;
    [HideInInspector]
    public int amuletQuality;
    [HideInInspector]
    public bool isHaveEquip;

    private AmuletSellType sellType;
    [HideInInspector]
    public bool isHaveSelected;

    #endregion

    #region Public Methods

    public void Init(Amulet itemStruct)
    {
        this.amuletStruct = itemStruct;
        this.amuletId = itemStruct.id;
        this.amuletQuality = itemStruct.qualityId;
        this.sellType = AmuletSellType.Normal;
        PropQualityType quality = (PropQualityType)amuletQuality;

        nameText.text = "护身符";
        countText.gameObject.SetActive(false);

        bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
        string amuletEquip = PlayerData.Instance.GetAmuletEquip();
        // The amulet counts as equipped when the stored equipped-id string compares equal to its
        // id written as text.
        this.SetAmuletEquipState(amuletEquip.CompareTo(itemStruct.id.ToString()) == 0);
        this.SetAmuletSelectedState(false);
    }

    public void SetAmuletEquipState(bool state)
    {
        isHaveEquip = state;
        equipSprite.SetActive(state);
    }

    public void SetAmuletSelectedState(bool state)
    {
        isHaveSelected = state;
        selectedSprite.SetActive(state);
    }

    public void SetAmuletEditState(bool state)
    {
        // Equipped amulets never show the edit checkbox, whatever state is requested.
        if (isHaveEquip)
        {
            return;
        }
        checkboxSprite.SetActive(state);
    }

    public void SetAmuletSellType(AmuletSellType amuletSellType)
    {
        this.sellType = amuletSellType;
    }

    #endregion

    #region Private Methods

    private void ItemOnClick()
    {
        if (sellType == AmuletSellType.Normal)
        {
            AudioManager.Instance.PlaySound(SoundName.Click, 1f);
            EquipmentAmuletBox.Instance.InitData(amuletStruct);
            UIManager.Instance.Show(UIBoxType.EquipmentAmuletDialog);
        }
        else
        {
            if (isHaveEquip)
            {
                return;
            }
            AudioManager.Instance.PlaySound(SoundName.Click, 1f);
            SetAmuletSelectedState(!isHaveSelected);
            // Uses the state just set: selecting hides the checkbox and deselecting shows it
            // again.
            SetAmuletEditState(!isHaveSelected);
            if (PlayerData.Instance.AmuletEditStateChangeEvent != null)
            {
                PlayerData.Instance.AmuletEditStateChangeEvent(isHaveSelected ? 1 : -1);
            }
        }
    }

    #endregion
}
