/*
 * Shows the player's owned guns as a two-column grid of pooled GunItem entries in a scrollable
 * area, with a detail panel and equip buttons for the selected gun. Init spawns the entries and
 * selects the first gun. The CurGunId setter moves the highlight and refreshes the panel.
 * PlayerData events keep the equipped list, the owned list and part levels in sync. Click handlers
 * open the weapon, switch-gun and upgrade boxes.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class GunBox : UIPackageBase {
    public Transform itemContainer;
    public tk2dUIScrollableArea scrollableArea;

    public GunDetailBox gunDetailBox;

    public GameObject BtnEquip;
    public GameObject BtnHaveEquip;

    private SpawnPool itemPool;

    private List<int> haveGunList = new List<int>();
    private List<int> haveEquipWeaponList = new List<int>();
    private int haveGunCount;
    private int curGunId;
    /// <summary>
    /// Assigning a new id unhighlights the previous entry if it is in gunDict, then highlights the
    /// new one and refreshes the panel. The new id must already be in gunDict or the indexer
    /// throws. Assigning the current id does nothing.
    /// </summary>
    public int CurGunId
    {
        get { return curGunId; }
        set
        {
            if (curGunId != value)
            {
                if (gunDict.ContainsKey(curGunId))
                {
                    gunDict[curGunId].SetGunState(false);
                }

                curGunId = value;
                gunDict[curGunId].SetGunState(true);

                SetGunData(curGunId);
                
            }
        }
    }
    private Dictionary<int, GunItem> gunDict = new Dictionary<int, GunItem>();

    #region Init
    public override void Init() {
        base.Init();

        itemPool = PoolManager.Pools["UIItemPool"];

        PlayerData.Instance.WeaponStateChangeEvent += WeaponStateChange;
        PlayerData.Instance.HaveGunChangeEvent += HaveGunChange;
        PlayerData.Instance.GunPartsLevelChangeEvent += GunPartsLevelChange;

        haveGunList = PlayerData.Instance.GetPlayerHaveGun();
        haveEquipWeaponList = PlayerData.Instance.GetWeaponEquip();

        haveGunCount = haveGunList.Count;
        int i;
        for (i = 0; i < haveGunCount; i++)
        {
            Transform item = itemPool.Spawn("GunItem");
            item.parent = itemContainer;

            GunItem gunItem = item.GetComponent<GunItem>();
            gunItem.SetGunId(haveGunList[i],this);
            gunItem.SetGunState(false);
            gunItem.SetLayer(UIBoxType.PackageBox);

            // Even indexes go to the left column at x -105 and odd ones to the right at x 105.
            // Each pair shares a row 110 units lower than the one before, starting at y 85. For
            // example, index 3 is row 1 at (105, -25).
            int rightOrLeft = i % 2 == 0 ? -1 : 1;
            int upOrDown = i / 2;
            item.localPosition = new Vector3(rightOrLeft * 105, 85 - 110 * upOrDown, 0);

            gunDict.Add(haveGunList[i], gunItem);
        }

        // The row count is (count-1)/2+1 with integer division, so 5 guns give 3 rows and a
        // content length of 330.
        scrollableArea.ContentLength = 110 * ((haveGunCount - 1) / 2 + 1);
        scrollableArea.VisibleAreaLength = 200f + 75f;

        // Needs at least one owned gun, because the first list entry is read without a check.
        CurGunId = haveGunList[0];
    }

    private void SetGunData(int gunId)
    {
        gunDetailBox.SetData(gunId);

        // Shows the equip button for a gun that is not equipped and the equipped marker otherwise.
        if (haveEquipWeaponList.Contains(gunId))
        {
            BtnEquip.SetActive(false);
            BtnHaveEquip.SetActive(true);
        }
        else
        {
            BtnEquip.SetActive(true);
            BtnHaveEquip.SetActive(false);
        }
    }

    public override void SetData(PackageBox box)
    {
        base.SetData(box);
    }

    public override void ChangeTab(int tabIndex)
    {
        base.ChangeTab(tabIndex);

        // The tab index is used directly as a gun id, so it must name a gun already in gunDict.
        CurGunId = tabIndex;
    }
    #endregion

    #region 事件回调
    private void WeaponStateChange(List<int> weaponList)
    {
        haveEquipWeaponList = weaponList;
        // Equipment and part-level changes only refresh the panel for the current gun; the grid
        // entries stay as they are.
        SetGunData(CurGunId);
    }

    private void HaveGunChange(List<int> gunList)
    {
        haveGunList = gunList;

        //仅仅是增量
        int i;
        // Entries already spawned keep their positions and only indexes from the old count onward
        // are added. The new list must therefore keep the old entries at its start, and an id
        // already in gunDict makes Add throw.
        for (i = haveGunCount; i < haveGunList.Count; i++)
        {
            Transform item = itemPool.Spawn("GunItem");
            item.parent = itemContainer;

            GunItem gunItem = item.GetComponent<GunItem>();
            gunItem.SetGunId(haveGunList[i], this);
            gunItem.SetGunState(false);
            gunItem.SetLayer(UIBoxType.PackageBox);

            int rightOrLeft = i % 2 == 0 ? -1 : 1;
            int upOrDown = i / 2;
            item.localPosition = new Vector3(rightOrLeft * 105, 85 - 110 * upOrDown, 0);

            gunDict.Add(haveGunList[i], gunItem);
        }

        haveGunCount = haveGunList.Count;

        scrollableArea.ContentLength = 110 * ((haveGunCount - 1) / 2 + 1);
        scrollableArea.VisibleAreaLength = 200f + 75f;
    }

    private void GunPartsLevelChange(int gunId, int index, int level)
    {
        SetGunData(CurGunId);
    }
    #endregion

    #region 按钮点击事件
    private void WeaponOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        UIManager.Instance.Show(UIBoxType.WeaponBox);

        CollectInfoEvent.SendEvent(CollectInfoEventType.Ui_Gun, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    private void EquipOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        // With fewer than two equipped guns, the current one is appended and saved. Otherwise
        // SwitchGunBox receives the id and is shown.
        if (haveEquipWeaponList.Count < 2)
        {
            haveEquipWeaponList.Add(CurGunId);
            PlayerData.Instance.SetWeaponEquip(haveEquipWeaponList);
        }
        else
        {
            SwitchGunBox.Instance.SetEquipGunId(CurGunId);
            UIManager.Instance.Show(UIBoxType.SwitchGunBox);
        }
    }

    private void UpgradeOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // The upgrade box is switched to the selected gun before it opens.
        UpgradeBox.Instance.ChangeTab(CurGunId);
        UIManager.Instance.Show(UIBoxType.UpgradeBox);

        CollectInfoEvent.SendEvent(CollectInfoEventType.Ui_Upgrade, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }
    #endregion
}
