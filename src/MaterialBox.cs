/*
 * Shows the player's material props, prop types 29 to 42, as a pooled grid of six columns and
 * keeps it in step with PlayerData. Init spawns one item per type held, sizes the scroll area and
 * sorts; PropCountChange then creates, updates or despawns items as counts change. The dictionary
 * finds an item by type while the list holds display order, and both are changed together.
 * SortPropItem orders the list with ComparePropItem and places it row by row.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class MaterialBox : UIPackageBase
{
    public Transform itemContainer;
    public tk2dUIScrollableArea scrollArea;

    private SpawnPool itemPool;

    private Dictionary<PropType, MaterialItem> materialItemDict =new Dictionary<PropType, MaterialItem>();
    private List<MaterialItem> materialItemList = new List<MaterialItem>();

    private SortType sortType;

    public override void Init()
    {
        base.Init();

        itemPool = PoolManager.Pools["UIItemPool"];
        for (int i = 29; i <= 42; i++)
        {
            // Only types with a positive count get an item, and the item receives id type + 1, the
            // same offset CreateMaterialItem uses.
            int count = PlayerData.Instance.GetPropCount((PropType)i);
            if (count > 0) {
                Transform transItem = itemPool.Spawn("MaterialItem");
                transItem.parent = itemContainer;

                MaterialItem materialItem = transItem.GetComponent<MaterialItem>();
                materialItem.Init(i + 1, count);

                materialItemDict.Add((PropType)i, materialItem);
                materialItemList.Add(materialItem);
            }
        }

        // One 130-unit row per six items, rounded up: 7 items give 6/6 + 1 = 2 rows, 260; with
        // none, -1/6 truncates to 0, so one row, 130.
        scrollArea.ContentLength = 130 * ((materialItemList.Count-1) / 6 + 1);
        scrollArea.VisibleAreaLength = 230;

        sortType = SortType.PropQuality;
        SortPropItem();

        PlayerData.Instance.PropChangeEvent += PropCountChange;
    }


    void CreateMaterialItem(PropType propType, int count)
    {
        int propId = (int)propType + 1;

        Transform transItem = itemPool.Spawn("MaterialItem");
        transItem.parent = itemContainer;

        MaterialItem materialItem = transItem.GetComponent<MaterialItem>();
        materialItem.Init(propId, count);

        materialItemDict.Add(propType, materialItem);
        materialItemList.Add(materialItem);

        scrollArea.ContentLength = 130 * ((materialItemList.Count - 1) / 6 + 1);
        scrollArea.VisibleAreaLength = 230;

        SortPropItem();
    }

    void PropCountChange(PropType propType, int count)
    {
        int type = (int)propType;
        // Only prop types 29 to 42 are materials.
        if (type < 29 || type > 42)
        {
            return;
        }
        // Unknown types get a new item; known ones are updated in place or removed.
        if (!materialItemDict.ContainsKey(propType))
        {
            CreateMaterialItem(propType, count);
        }
        else
        {
            MaterialItem materialItem = materialItemDict[propType];
            if (count > 0)
            {//修改数量
                materialItem.SetPropCount(count);

                // Only count sorting depends on the number, so the other orders keep their
                // positions.
                if (sortType == SortType.PropCount)
                {
                    //重新排列
                    SortPropItem();
                }
            }
            else {//销毁item
                materialItemDict.Remove(propType);
                materialItemList.Remove(materialItem);

                // Removed from both collections before going back to the pool, then the grid is
                // resized and laid out again to close the gap.
                itemPool.Despawn(materialItem.transform);

                scrollArea.ContentLength = 130 * ((materialItemList.Count - 1) / 6 + 1);
                scrollArea.VisibleAreaLength = 230;

                SortPropItem();
            }
        }
    }

    /// <summary>
    /// 比较
    /// </summary>
    private int ComparePropItem(MaterialItem x, MaterialItem y)
    {
        // Quality and type sort ascending with ties broken by id; count compares y before x, so
        // larger stacks come first.
        int value = 1;

        switch (sortType)
        {
            case SortType.PropQuality:
                value = x.propQuality.CompareTo(y.propQuality);
                if (value == 0)
                {//品质相等，比较ID
                    value = x.propId.CompareTo(y.propId);
                }
                break;
            case SortType.PropCount:
                value = y.propCount.CompareTo(x.propCount);
                if (value == 0)
                {//数量相等，比较ID
                    return x.propId.CompareTo(y.propId);
                }
                break;
            case SortType.PropType:
                value = x.propId.CompareTo(y.propId);
                break;
        }
        return value;
    }

    /// <summary>
    /// 根据规则重新排列
    /// </summary>
    void SortPropItem()
    {
        materialItemList.Sort(ComparePropItem);
        for (int i = 0; i < materialItemList.Count; i++)
        {
            Transform oriTran = materialItemList[i].transform;
            // Item 7 sits at x -270 + 105 = -165 and y 53 - 130 = -77.
            int column = i % 6;
            int row = i / 6;
            oriTran.localPosition = new Vector3(-270 + 105 * column, 53 - 130 * row, 0);
        }
    }

    void SortOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Each press moves the sort to the next SortType value, cycling 0, 1, 2 and back to 0.
        int type = (int)sortType;
        type++;
        if (type > 2)
        {
            type = 0;
        }
        sortType = (SortType)type;
        SortPropItem();
    }
}
