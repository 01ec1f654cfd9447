/*
 * Runs the gun upgrade screen. It shows a scrollable row of tabs for owned guns, six part tabs for
 * the selected gun, a detail panel with coin and jewel prices, and a model of the gun that the
 * player can rotate. Setting CurGunId reloads the part levels, the name and the model. Setting
 * CurGunTabItem refreshes the detail panel and the buttons. The upgrade handlers write new levels
 * into PlayerData, and PlayerData's change events refresh the panel and add tabs for newly owned
 * guns. Update turns the model with mouse drags, and the spin eases down after release.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 升级界面
/// </summary>
public class UpgradeBox : UIBoxBase {
    public static UpgradeBox Instance;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public Transform tabContainer;
    public Transform gunTabContainer;
    public Transform modelContainer;
    public tk2dUIScrollableArea scrollArea;
    public UpgradeDetailBox upgradeDetailBox;
    public EasyFontTextMesh nameText;
    public GameObject BtnCoin;
    public GameObject BtnJewel;
    public GameObject BtnFull;
    public GameObject BtnOneKey;
    /// <summary>
    /// Holds gun ids in tab order. haveGunCount records how many tabs already exist, so
    /// HaveGunChange spawns tabs only for entries past that count.
    /// </summary>
    private List<int> haveGunList = new List<int>();

    private List<int> haveEquipWeaponList = new List<int>();
    private SpawnPool itemPool;
    private SpawnPool gunPool;
    /// <summary>
    /// tabDict is keyed by gun id. gunTabDict is keyed by part index 0 to 5.
    /// </summary>
    private Dictionary<int, TabItem> tabDict = new Dictionary<int, TabItem>();
    private Dictionary<int, GunTabItem> gunTabDict = new Dictionary<int, GunTabItem>();

    public EasyFontTextMesh coinText;
    public EasyFontTextMesh jewelText;

    /// <summary>
    /// SetGunPartData caches these prices while the part is below level 5. The click handlers
    /// compare the player's balance against them.
    /// </summary>
    private int coinCost;
    private int jewelCost;

    private int haveGunCount;

    private int curGunId;

    private GunTabItem curGunTabItem;

    public int CurGunId {
        get {
            return curGunId;
        }
        set {
            if (curGunId != value) {
                // On the first assignment the old id may have no tab, so the old highlight is
                // cleared only if that id is a key.
                if (tabDict.ContainsKey(curGunId)) {
                    tabDict[curGunId].SetTabState(false);
                }
                curGunId = value;
                tabDict[curGunId].SetTabState(true);
                // Runs only when the id changes, so selecting the same gun again does not respawn
                // its model.
                SetGunData(curGunId);
            }
        }
    }

    /// <summary>
    /// Init sets CurGunId before this property, so the SetGunPartData call made through SetGunData
    /// returns early while this is null. Assigning the first part tab later fills the panel.
    /// </summary>
    public GunTabItem CurGunTabItem {
        get {
            return curGunTabItem;
        }
        set {
            if (curGunTabItem != value) {
                if (curGunTabItem != null) {
                    curGunTabItem.SetTabState(false);
                }
                curGunTabItem = value;
                curGunTabItem.SetTabState(true);
                SetGunPartData();
            }
        }
    }

    private Transform curGunModel;

    /// <summary>
    /// theSpeed is the spin applied each frame. avgSpeed is the drag speed smoothed across frames.
    /// </summary>
    private Vector3 theSpeed;
    private Vector3 avgSpeed;
    private bool isDragging;
    private float rotationSpeed = 10f, lerpSpeed = 1f;

    private Vector3 targetSpeedX;
    private bool stopRotate;

    public Transform CurGunModel {
        get {
            return curGunModel;
        }
        set {
            // Replacing the model returns the previous one to the gun pool. Assigning the same
            // transform keeps it.
            if (curGunModel != null && curGunModel != value) {
                gunPool.Despawn(curGunModel);
            }
            curGunModel = value;
        }
    }

    public override void Init() {
        base.Init();
        Instance = this;
        itemPool = PoolManager.Pools["UIItemPool"];
        gunPool = PoolManager.Pools["UIGunPool"];
        haveEquipWeaponList = PlayerData.Instance.GetWeaponEquip();
        haveGunList = PlayerData.Instance.GetPlayerHaveGun();
        haveGunCount = haveGunList.Count;
        for (int i = 0; i < haveGunCount; i++) {
            Transform tabTran = itemPool.Spawn("TabItem");
            tabTran.parent = tabContainer;
            // Tab i sits at x = -270 + 115*i, so the fourth tab (i = 3) sits at 75.
            tabTran.localPosition = new Vector3(-270 + i * 115, 0, 0);
            TabItem tabItem = tabTran.GetComponent<TabItem>();
            tabItem.SetTabIndex(haveGunList[i], this);
            tabItem.SetTabState(false);
            tabItem.SetTabTitle(GunData.Instance.GetGunName(haveGunList[i]));
            tabItem.SetLayer(UIBoxType.UpgradeBox);
            tabDict.Add(haveGunList[i], tabItem);
        }
        scrollArea.OnScroll += ScrollChange;
        // Each tab takes 115 units against a visible 656. The arrows appear only when the tabs
        // overflow that width. The left arrow shows once the scroll value is above 0, and the
        // right arrow shows while it is below 1.
        scrollArea.ContentLength = 115 * haveGunCount;
        scrollArea.VisibleAreaLength = 656;
        if (scrollArea.ContentLength > scrollArea.VisibleAreaLength) {
            leftArrow.SetActive(scrollArea.Value > 0);
            rightArrow.SetActive(scrollArea.Value < 1);
        } else {
            leftArrow.SetActive(false);
            rightArrow.SetActive(false);
        }
        // Expects six children named GunTabItem0 to GunTabItem5.
        for (int i = 0; i < 6; i++) { //升级部分 6
            Transform gunTabTran = gunTabContainer.Find("GunTabItem" + i);
            GunTabItem gunTabItem = gunTabTran.GetComponent<GunTabItem>();
            gunTabItem.SetTabIndex(i, this);
            gunTabItem.SetTabState(false);
            gunTabDict.Add(i, gunTabItem);
        }

        PlayerData.Instance.HaveGunChangeEvent += HaveGunChange;
        PlayerData.Instance.WeaponStateChangeEvent += WeaponStateChange;
        PlayerData.Instance.GunPartsLevelChangeEvent += GunPartsLevelChange;
        // Requires at least one owned gun. Its tab becomes the selected gun and part 0 becomes the
        // selected part.
        CurGunId = haveGunList[0];
        CurGunTabItem = gunTabDict[0];
    }

    private void ScrollChange(tk2dUIScrollableArea uiScrollArea) {
        if (uiScrollArea.ContentLength <= uiScrollArea.VisibleAreaLength) {
            return;
        }
        leftArrow.SetActive(uiScrollArea.Value > 0);
        rightArrow.SetActive(uiScrollArea.Value < 1);
    }

    private void SetGunData(int gunId) {
        int[] gunPartsLevel = PlayerData.Instance.GetGunPartsLevel(gunId);
        for (int i = 0; i < 6; i++) {
            // Part ids combine the gun and the part. Gun 3, index 2 gives 3*10 + 2 + 1 = 33, and
            // the click handlers recover the index as 33 % 10 - 1 = 2.
            gunTabDict[i].SetTabId(gunId * 10 + i + 1, i, gunPartsLevel[i]);
        }
        nameText.text = GunData.Instance.GetGunName(gunId);
        SetGunPartData();

        // Assigning through the setter returns the previously shown model to the pool.
        CurGunModel = gunPool.Spawn(GunData.Instance.GetUIGunPrefabName(gunId));
        CurGunModel.parent = modelContainer;
        CurGunModel.localScale = Vector3.one * GunData.Instance.GetGunPrefabScale(gunId);
        CurGunModel.localPosition = new Vector3(1.2f, 48.5f, 20f);
        // Gives the new model a fixed pose and zero rotation, so any drag rotation left on the old
        // model does not carry over.
        CurGunModel.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 设置配件详细面板数据
    /// </summary>
    private void SetGunPartData() {
        if (CurGunTabItem == null) {
            return;
        }
        upgradeDetailBox.SetData(CurGunId, CurGunTabItem.gunPartIndex, CurGunTabItem.gunPartLevel);
        // Level 5 counts as full. Below it the coin and jewel buttons show the cached prices, and
        // at 5 only the full button shows. The one-key button stays visible while the gun's level
        // is below its maximum.
        if (CurGunTabItem.gunPartLevel < 5) {
            BtnCoin.SetActive(true);
            BtnJewel.SetActive(true);
            BtnFull.SetActive(false);
            coinCost = upgradeDetailBox.GetCoinCost();
            jewelCost = upgradeDetailBox.GetJewelCost();
            coinText.text = coinCost.ToString();
            jewelText.text = jewelCost.ToString();
        } else {
            BtnCoin.SetActive(false);
            BtnJewel.SetActive(false);
            BtnFull.SetActive(true);
        }
        BtnOneKey.SetActive(PlayerData.Instance.GetGunLevel(CurGunId) < PlayerData.Instance.GetMaxGunLevel(CurGunId));
    }

    public override void ChangeTab(int tabIndex) {
        base.ChangeTab(tabIndex);
        CurGunId = tabIndex;
    }

    public void ChangeGunTab(int tabIndex) {
        CurGunTabItem = gunTabDict[tabIndex];
    }

    private void HaveGunChange(List<int> hadGunList) {
        haveGunList = hadGunList;
        // Tabs already exist for the first haveGunCount entries, so only ids past that count get
        // new tabs, placed in the next x slots.
        for (int i = haveGunCount; i < haveGunList.Count; i++) {
            Transform tabTran = itemPool.Spawn("TabItem");
            tabTran.parent = tabContainer;
            tabTran.localPosition = new Vector3(-270 + i * 115, 0, 0);
            TabItem tabItem = tabTran.GetComponent<TabItem>();
            tabItem.SetTabIndex(haveGunList[i], this);
            tabItem.SetTabState(false);
            tabItem.SetTabTitle(GunData.Instance.GetGunName(haveGunList[i]));
            tabItem.SetLayer(UIBoxType.UpgradeBox);
            tabDict.Add(haveGunList[i], tabItem);
        }
        haveGunCount = haveGunList.Count;
        scrollArea.ContentLength = 115 * haveGunCount;
        scrollArea.VisibleAreaLength = 656;
        if (scrollArea.ContentLength > scrollArea.VisibleAreaLength) {
            leftArrow.SetActive(scrollArea.Value > 0);
            rightArrow.SetActive(scrollArea.Value < 1);
        } else {
            leftArrow.SetActive(false);
            rightArrow.SetActive(false);
        }
    }

    private void WeaponStateChange(List<int> weaponEquiList) {
        haveEquipWeaponList = weaponEquiList;
    }

    private void GunPartsLevelChange(int gunId, int index, int level) {
        // Rebuilds the part tabs, the name, the detail panel and the model for the given gun id.
        SetGunData(gunId);
    }

    public override void Show() {
        base.Show();
    }

    public override void Hide() {
        base.Hide();
    }

    public override void Back() {
        base.Back();
    }

    public override void GuideFocus() {
        base.GuideFocus();
        // Counts each time the box receives guide focus.
        AutoGiftChecker.iEnterUpgradeBoxTimes++;
    }

    public override void CurrentFocusPanel() {
        base.CurrentFocusPanel();
    }

    public override void LossFocus() {
        base.LossFocus();
    }

    #region 升级按钮
    public void CoinUpgradeOnClick() {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        if (PlayerData.Instance.GetPropCount(PropType.Coin) >= coinCost) {
            // For part id 33 this gives index 2, and the new level is one above the current one.
            int gunPartIndex = CurGunTabItem.gunPartId % 10 - 1; // 对应PlayerData中GunPartsLevel数组里0-5的index
            int gunPartLevel = CurGunTabItem.gunPartLevel + 1; // 配件等级
            // The checked coins are taken before the level is written; the level-change event then
            // refreshes the panel and costs.
            PlayerData.Instance.ReducePropCount(PropType.Coin, coinCost);
            PlayerData.Instance.SetGunPartsLevel(CurGunId, gunPartIndex, gunPartLevel);
            AchievementCheckManager.Instance.Check(AchievementType.Upgrade_Count, 1);
            CollectInfoEvent.SendEvent(CollectInfoEventType.Gun_UpgradeTimes, "UpgradeType", "Coin");
            CollectInfoEvent.SendEvent(CollectInfoEventType.Gun_UpgradeID, GunData.Instance.GetGunName(CurGunId), CurGunTabItem.GetPartName());
        } else {
            // If the balance is short, the ShenHe pay version switches the shop to the coin tab
            // before showing it. Other versions offer the coin gift instead.
            if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe) {
                ShopBox.Instance.ChangeTab((int)ShopType.Coin);
                UIManager.Instance.Show(UIBoxType.ShopBox);
            } else {
                PropNotEnoughBox.Instance.Show(PayType.CoinGift, null);
            }
        }
    }

    public void JewelUpgradeOnClick() {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        if (PlayerData.Instance.GetPropCount(PropType.Jewel) >= jewelCost) {
            int gunPartIndex = CurGunTabItem.gunPartId % 10 - 1; // 对应PlayerData中GunPartsLevel数组里0-5的index
            int gunPartLevel = CurGunTabItem.gunPartLevel + 1; // 配件等级
            PlayerData.Instance.ReducePropCount(PropType.Jewel, jewelCost);
            PlayerData.Instance.SetGunPartsLevel(CurGunId, gunPartIndex, gunPartLevel);
            AchievementCheckManager.Instance.Check(AchievementType.Upgrade_Count, 1);
            CollectInfoEvent.SendEvent(CollectInfoEventType.Gun_UpgradeTimes, "UpgradeType", "Jewel");
            CollectInfoEvent.SendEvent(CollectInfoEventType.Gun_UpgradeID, GunData.Instance.GetGunName(CurGunId), CurGunTabItem.GetPartName());
        } else {
            if (PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe) {
                // The shop is switched to the jewel tab first, so it opens showing jewel items.
                ShopBox.Instance.ChangeTab((int)ShopType.Jewel);
                UIManager.Instance.Show(UIBoxType.ShopBox);
            } else {
                PropNotEnoughBox.Instance.Show(PayType.JewelGift, null);
            }
        }
    }

    /// <summary>
    /// Sets all six parts of the current gun to level 5 and then flags one-key full level.
    /// </summary>
    public void OneKeyFullLevelCallBack(string result) {
        for (int i = 0; i < 6; i++) {
            PlayerData.Instance.SetGunPartsLevel(CurGunId, i, 5);
        }
        PlayerData.Instance.SetOneKeyFullLevel(true);
    }

    public void OneKeyFullLevelOnClick() {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        // Levels change only when PropNotEnoughBox invokes the callback passed here.
        PropNotEnoughBox.Instance.Show(PayType.OneKeyFullLevel, OneKeyFullLevelCallBack);
        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_OneKeyFullLevel, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    #endregion

    public void EquiOnClick() {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        // Two guns can be equipped. With a free slot the current gun is appended unless it is
        // already equipped. When both slots are full, SwitchGunBox asks which slot to replace.
        if (haveEquipWeaponList.Count < 2) {
            if (!haveEquipWeaponList.Contains(CurGunId)) {
                haveEquipWeaponList.Add(CurGunId);
                PlayerData.Instance.SetWeaponEquip(haveEquipWeaponList);
            }
        } else {
            SwitchGunBox.Instance.SetEquipGunId(CurGunId);
            UIManager.Instance.Show(UIBoxType.SwitchGunBox);
        }
    }

    private void SlideOnDown() {
        isDragging = true;
        // Starts a drag and lets Update rotate the model again.
        stopRotate = false;
    }

    private void Update() {
        if (stopRotate) {
            return;
        }
        if (Input.GetMouseButton(0) && isDragging) {
            // While the button is held after a drag starts, the negated mouse X and the mouse Y
            // set the frame's speed. That speed is blended into avgSpeed with a factor of 5 *
            // deltaTime.
            theSpeed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 5);
        } else {
            if (isDragging) {
                // On release the spin continues at the smoothed drag speed, and each frame it then
                // eases toward ±0.03 in the sign of each axis. The model keeps turning slowly in
                // its last direction instead of stopping.
                theSpeed = avgSpeed;
                isDragging = false;
            }
            var t = Time.deltaTime * lerpSpeed;
            var speedx = Mathf.Sign(theSpeed.x);
            var speedy = Mathf.Sign(theSpeed.y);
            theSpeed = Vector3.Lerp(theSpeed, new Vector3(speedx, speedy) * 0.03f, t);
        }
        // Only the x speed turns the model, about world up and scaled by 10. A speed of 0.03 gives
        // 0.3 degrees per frame.
        CurGunModel.Rotate(Vector3.up * theSpeed.x * rotationSpeed, Space.World);
    }
}
