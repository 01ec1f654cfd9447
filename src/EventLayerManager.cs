using UnityEngine;

/// <summary>
/// Decides which UI layer takes taps: the layer of the box that was shown last, or none. Each box
/// sits on its own layer; the header moves to the layer of the box it is shown over
/// (PropertyBox.ChangeLayer), and the tutorial lifts its target onto the "Guide" layer.
/// </summary>
public class EventLayerManager : SingletonBase<EventLayerManager>
{
    /// <summary>
    /// The dialogs, one layer each from 17 up.
    /// </summary>
    private static readonly UIBoxType[] dialogs =
    {
        UIBoxType.SwitchGunBox, UIBoxType.PropNotEnoughBox, UIBoxType.EquipmentPropDialog, UIBoxType.EquipmentAmuletDialog,
        UIBoxType.MaterialDetailDialog, UIBoxType.AwardPropBox, UIBoxType.SellDetailDialog, UIBoxType.MonthCardBox,
        UIBoxType.MonthCardDetailDialog, UIBoxType.MonthCardRewardBox, UIBoxType.PauseBox, UIBoxType.ScoreBox,
        UIBoxType.RebornBox, UIBoxType.RewardBox, UIBoxType.WaitForPanel,
    };

    /// <summary>
    /// The layers that take taps now.
    /// </summary>
    public int EventMask
    {
        get { return eventMask; }
    }

    private int eventMask;

    public void Init()
    {
        eventMask = 0;
    }

    public void SetEventLayer(UIBoxType boxType)
    {
        eventMask = 1 << GetLayer(boxType);
    }

    public void SetEventLayer(EventLayer layer)
    {
        eventMask = 0;
    }

    public static int GetLayer(UIBoxType boxType)
    {
        switch (boxType)
        {
            case UIBoxType.HomeBox:
            case UIBoxType.GamePlayerUI:
                return LayerMask.NameToLayer("UI");
            case UIBoxType.PackageBox:
            case UIBoxType.MissionBox:
            case UIBoxType.LevelBox:
            case UIBoxType.SettingBox:
                return 9;
            case UIBoxType.LevelInfoBox:
                return 10;
            case UIBoxType.WeaponBox:
            case UIBoxType.UpgradeBox:
                return 11;
            case UIBoxType.ShopBox:
                return 12;
            case UIBoxType.GuideBox:
                return LayerMask.NameToLayer("Guide");
            case UIBoxType.FriendBox:
            case UIBoxType.ExitBox:
                return 14;
            default:
                return 17 + System.Array.IndexOf(dialogs, boxType);
        }
    }
}
