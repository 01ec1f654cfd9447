using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// One gun-class page of WeaponBox with the guns of that class. Its guns are GunItems, whose click
/// comes back here as ChangeTab(gunId).
/// </summary>
public class WeaponItem : TabBase
{
    public Transform itemContainer;

    private WeaponBox weaponBox;
    private Dictionary<int, GunItem> gunDict = new Dictionary<int, GunItem>();
    private int curGunId;

    public void InitData(List<int> gunIdList, WeaponBox weaponBox)
    {
        this.weaponBox = weaponBox;
        SpawnPool itemPool = PoolManager.Pools["UIItemPool"];
        for (int i = 0; i < gunIdList.Count; i++)
        {
            Transform trans = itemPool.Spawn("GunItem");
            trans.parent = itemContainer;
            // One gun a row, 110 apart as in GunBox's grid.
            trans.localPosition = new Vector3(0, -110 * i, 0);
            GunItem gunItem = trans.GetComponent<GunItem>();
            gunItem.SetGunId(gunIdList[i], this);
            gunItem.SetGunState(false);
            gunItem.SetLayer(UIBoxType.WeaponBox);
            gunDict.Add(gunIdList[i], gunItem);
        }
        curGunId = gunIdList[0];
    }

    /// <summary>
    /// The selected page is shown and shows its chosen gun, the first one at the start.
    /// </summary>
    public void SetWeaponState(bool selected)
    {
        gameObject.SetActive(selected);
        if (selected)
        {
            ChangeTab(curGunId);
        }
    }

    public override void ChangeTab(int tabIndex)
    {
        base.ChangeTab(tabIndex);
        gunDict[curGunId].SetGunState(false);
        curGunId = tabIndex;
        gunDict[curGunId].SetGunState(true);
        weaponBox.SetGunData(curGunId);
    }
}
