using UnityEngine;

/// <summary>
/// A gun-part tab of UpgradeBox: the part's id, index and level.
/// </summary>
public class GunTabItem : MonoBehaviour
{
    public EasyFontTextMesh nameText;
    public EasyFontTextMesh levelText;
    public GameObject selectedSprite;

    public int gunPartId;

    public int gunPartIndex;

    public int gunPartLevel;

    // The parts by index: barrel (damage), trigger (fire rate), magazine (clip), loader (reload),
    // stock (stability) and scope (range).
    private static readonly string[] partNames = { "枪管", "扳机", "弹匣", "装填器", "枪托", "瞄准镜" };

    private int tabIndex;
    private UpgradeBox owner;

    public void SetTabId(int gunPartId, int gunPartIndex, int gunPartLevel)
    {
        this.gunPartId = gunPartId;
        this.gunPartIndex = gunPartIndex;
        this.gunPartLevel = gunPartLevel;
        nameText.text = GetPartName();
        levelText.text = gunPartLevel + "/5";
    }

    public void SetTabIndex(int tabIndex, UpgradeBox owner)
    {
        this.tabIndex = tabIndex;
        this.owner = owner;
    }

    public void SetTabState(bool selected)
    {
        selectedSprite.SetActive(selected);
    }

    public string GetPartName()
    {
        return partNames[gunPartIndex];
    }

    public void TabOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        owner.ChangeGunTab(tabIndex);
    }
}
