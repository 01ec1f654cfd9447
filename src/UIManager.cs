using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Manages the boxes of the UI scene, as GameUIManager does in a level: at the start of the scene
/// it spawns and initialises every menu box from the "UIBoxPool" pool, shows and hides them over a
/// navigation stack, and holds the shared item pool.
/// </summary>
public class UIManager : MonoSingletonBase<UIManager>
{
    /// <summary>
    /// The menu boxes in the order they are initialised. PropertyBox comes first because the
    /// others show it on focus, and HomeBox before MissionBox, whose Init reads HomeBox.
    /// </summary>
    private static readonly UIBoxType[] boxTypes =
    {
        UIBoxType.PropertyBox, UIBoxType.HomeBox, UIBoxType.SettingBox, UIBoxType.GuideBox, UIBoxType.FriendBox,
        UIBoxType.LevelBox, UIBoxType.LevelInfoBox, UIBoxType.WeaponBox, UIBoxType.UpgradeBox, UIBoxType.SwitchGunBox,
        UIBoxType.PackageBox, UIBoxType.EquipmentPropDialog, UIBoxType.MaterialDetailDialog, UIBoxType.AwardPropBox,
        UIBoxType.EquipmentAmuletDialog, UIBoxType.SellDetailDialog,
        UIBoxType.ShopBox, UIBoxType.PropNotEnoughBox, UIBoxType.MonthCardBox, UIBoxType.MonthCardDetailDialog, UIBoxType.MonthCardRewardBox,
        UIBoxType.MissionBox,
    };

    public SpawnPool itemPool;

    private SpawnPool boxPool;
    private Dictionary<UIBoxType, UIBoxBase> boxes = new Dictionary<UIBoxType, UIBoxBase>();
    private List<UIBoxType> stack = new List<UIBoxType>();

    public UIBoxType CurrentUIBoxType
    {
        get { return stack.Count > 0 ? stack[stack.Count - 1] : UIBoxType.None; }
    }

    void Start()
    {
        Init();
    }

    public override void Init()
    {
        itemPool = PoolManager.Pools["UIItemPool"];
        boxPool = PoolManager.Pools["UIBoxPool"];
        EventLayerManager.Instance.Init();

        foreach (UIBoxType boxType in boxTypes)
        {
            // The amulet dialog's component is EquipmentAmuletBox.
            string prefabName = boxType == UIBoxType.EquipmentAmuletDialog ? "EquipmentAmuletBox" : boxType.ToString();
            Transform boxTran = boxPool.Spawn(prefabName);
            UIBoxBase box = boxTran.GetComponent<UIBoxBase>();
            boxTran.gameObject.SetActive(false);
            box.Init();
            boxes[boxType] = box;
        }

        PublicSceneObject.Instance.Init();
        PublicSceneObject.Instance.AndroidBackKeyEvent = Back;

        bool isHome = Global.FirstShowBox == UIBoxType.HomeBox;
        if (isHome)
        {
            AutoGiftChecker.CheckHomeGift();
        }
        Show(Global.FirstShowBox);
        if (isHome)
        {
            AutoGiftChecker.ShowHomeGift();
        }
    }

    /// <summary>
    /// Sets the event layer and mask for the box, shows it with the box below as its previous one,
    /// and moves the focus to it.
    /// </summary>
    public void Show(UIBoxType boxType)
    {
        UIBoxBase box = boxes[boxType];
        UIBoxType belowType = CurrentUIBoxType;

        EventLayerManager.Instance.SetEventLayer(boxType);
        TranslucentUIMaskManager.Instance.Show(boxType, 0.4f);

        box.preBoxType = belowType;
        box.Show();

        // Showing the current box again (each tutorial step does) does not stack it twice.
        if (belowType != boxType)
        {
            if (belowType != UIBoxType.None)
            {
                boxes[belowType].LossFocus();
            }
            stack.Add(boxType);
        }

        PropertyBox.Instance.ChangeLayer(boxType);
        box.CurrentFocusPanel();
        box.GuideFocus();
    }

    public void Hide(UIBoxType boxType)
    {
        stack.Remove(boxType);
        boxes[boxType].Hide();
        Refocus();
    }

    /// <summary>
    /// Closes the box on top and gives the one below its focus back. The first box stays, and so
    /// does the tutorial's box.
    /// </summary>
    public void Back()
    {
        if (stack.Count < 2 || CurrentUIBoxType == UIBoxType.GuideBox)
        {
            return;
        }
        UIBoxType topType = CurrentUIBoxType;
        stack.RemoveAt(stack.Count - 1);
        boxes[topType].Back();
        Refocus();
    }

    /// <summary>
    /// Forgets the history above the first box, so that going back returns to it directly.
    /// </summary>
    public void ClearStack()
    {
        while (stack.Count > 1)
        {
            UIBoxType topType = CurrentUIBoxType;
            stack.RemoveAt(stack.Count - 1);
            boxes[topType].Hide();
        }
    }

    private void Refocus()
    {
        UIBoxType boxType = CurrentUIBoxType;
        if (boxType == UIBoxType.None)
        {
            return;
        }
        EventLayerManager.Instance.SetEventLayer(boxType);
        TranslucentUIMaskManager.Instance.Show(boxType, 0.4f);
        PropertyBox.Instance.ChangeLayer(boxType);
        boxes[boxType].CurrentFocusPanel();
    }

    private void OnApplicationQuit()
    {
        PlayerData.Instance.Clear();
        PlayerData.Instance.SaveData();
    }
}
