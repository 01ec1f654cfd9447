/*
 * Builds a four-tab shop panel that sorts pooled shop items into one list per shop type, lays each
 * list out in a row and shows only the current type's row. Init looks up the tabs, spawns one item
 * per shop data row and puts each item that is not yet bought into its type's list. Changing tabs
 * hides the old row, switches CurShopType and shows the new row, which replays each item's
 * slide-in tween. RemoveItem repacks a row after an item leaves it. Showing the panel hides the
 * gun camera, and hiding it or going back shows the camera again.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 商店界面
/// </summary>
public class ShopBox : UIBoxBase {
    public static ShopBox Instance;
    public Transform tabContainer;
    public Transform itemContainer;
    public tk2dUIScrollableArea itemScrollableArea;

    /// <summary>
    /// Holds the visible items of each shop type in display order. The item at index i sits at x =
    /// -225 + 225*i.
    /// </summary>
    private Dictionary<ShopType, List<Transform>> itemDict = new Dictionary<ShopType, List<Transform>>();
    private Dictionary<ShopType, TabItem> typeDict = new Dictionary<ShopType, TabItem>();

    private ShopType curShopType;

    public ShopType CurShopType {
        get {
            return curShopType;
        }
        // The setter changes tab highlights only when the type really changes. It indexes typeDict
        // with both the old and the new type, so Init must fill typeDict before the first
        // assignment.
        set {
            if (curShopType != value) {
                typeDict[curShopType].SetTabState(false);
                curShopType = value;
                typeDict[curShopType].SetTabState(true);
            }
        }
    }

    public override void Init() {
        Instance = this;
        base.Init();
        // Casts 0 to 3 to ShopType, so each tab child must be named after its type plus "TabItem".
        for (int i = 0; i <= 3; i++) {
            ShopType shopType = (ShopType)i;
            TabItem item = tabContainer.Find(shopType.ToString() + "TabItem").GetComponent<TabItem>();
            item.SetTabIndex(i, this);
            itemDict.Add(shopType, new List<Transform>());
            typeDict.Add(shopType, item);
        }

        int dataRow = ShopData.Instance.GetDataRow();
        // Data rows are numbered from 1 to dataRow inclusive.
        for (int i = 1; i <= dataRow; i++) {
            Transform tran = UIManager.Instance.itemPool.Spawn("ShopItem");
            // The item is spawned inactive, so it stays hidden until SetItemActive shows its
            // type's list.
            tran.gameObject.SetActive(false);
            tran.parent = itemContainer;
            ShopItem item = tran.GetComponent<ShopItem>();
            item.Init(i);
            // Items already bought are parented but go into no list, so they stay inactive.
            if (!item.GetBuyState()) {
                ShopType shopType = ShopData.Instance.GetShopType(i);
                int length = itemDict[shopType].Count;
                // The first item of a type has length 0 and sits at x = -225. The third item has
                // length 2, so x = -450 + 225 + 450 = 225.
                tran.localPosition = new Vector3(-450 + 225 + 225 * length, 0, 0);
                itemDict[shopType].Add(tran);

                // The tween slides in from x = -500 to the item's slot. Each later item waits 0.1s
                // longer: 0.2s, then 0.3s, then 0.4s.
                UIDotweenEffect tw = tran.GetComponent<UIDotweenEffect>();
                tw.startValue = new Vector3(-500, 0, 0);
                tw.endValue = tran.localPosition;
                tw.delayTime = 0.2f + length * 0.1f;
            }
        }
        CurShopType = ShopType.Jewel;
        SetItemActive(true);
        // The scroll content is 225 per item, and the visible area of 675 fits three items.
        itemScrollableArea.ContentLength = 225 * itemDict[CurShopType].Count;
        itemScrollableArea.VisibleAreaLength = 675;
    }

    /// <summary>
    /// 更新界面商店物体
    /// </summary>
    public void RemoveItem(ShopType itemType, Transform itemTran) {
        // Removing an item shifts the later items down one index, so every remaining item gets its
        // position and tween target recomputed from its new index.
        itemDict[itemType].Remove(itemTran);
        int length = itemDict[itemType].Count;
        for (int i = 0; i < length; i++) {
            itemDict[itemType][i].localPosition = new Vector3(-450 + 225 + 225 * i, 0, 0);
            UIDotweenEffect tw = itemDict[itemType][i].GetComponent<UIDotweenEffect>();
            tw.startValue = new Vector3(-500, 0, 0);
            tw.endValue = itemDict[itemType][i].localPosition;
            tw.delayTime = 0.2f + i * 0.1f;
        }
    }

    /// <summary>
    /// Acts on whichever list CurShopType selects, which is why ChangeTab calls it once before and
    /// once after switching the type.
    /// </summary>
    private void SetItemActive(bool isActive) {
        List<Transform> tranList = itemDict[CurShopType];
        for (int i = 0; i < tranList.Count; i++) {
            tranList[i].gameObject.SetActive(isActive);
            if (isActive) {
                UIDotweenEffect uw = tranList[i].GetComponent<UIDotweenEffect>();
                uw.DotweenEffectPlay(null);
            }
        }
    }

    public override void ChangeTab(int tabIndex) {
        base.ChangeTab(tabIndex);
        ShopType shopType = (ShopType)tabIndex;
        // Clicking the current tab returns early, so its items do not hide and replay.
        if (CurShopType == shopType) {
            return;
        }

        //先隐藏后显示，两面动画
        SetItemActive(false);
        CurShopType = shopType;
        SetItemActive(true);

        int length = itemDict[CurShopType].Count;
        // The scroll length is set for the first tab in Init and on each tab change, not in
        // RemoveItem.
        itemScrollableArea.ContentLength = 225 * length;
        itemScrollableArea.VisibleAreaLength = 675;
    }

    public override void Show() {
        base.Show();
        GunCameraManager.Instance.Hide();
    }

    public override void Hide() {
        base.Hide();
        GunCameraManager.Instance.Show();
    }

    public override void Back() {
        base.Back();
        GunCameraManager.Instance.Show();
    }
}
