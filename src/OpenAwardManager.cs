/*
 * Groups prop ids by rarity type and draws random treasure-box rewards from those groups. Init
 * must run first. It walks PropData rows 1 to GetDataRow and files each id under coin, bullet,
 * jewel or one of four equipment tiers, while each amulet tier gets one fixed id. GenerateProp
 * reads a box's list of award types and the matching counts from TreasureBoxData. It then picks a
 * random id from the pool for each type and sums the counts per id in a shared dictionary.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class OpenAwardManager : SingletonBase<OpenAwardManager>
{
    /// <summary>
    /// GenerateProp clears and returns this same instance, so a result kept by a caller is
    /// overwritten by the next call.
    /// </summary>
    Dictionary<int,int> PropDict = new Dictionary<int, int>();

    private List<int> bulletTypeList = new List<int>();
    private List<int> coinTypeList = new List<int>();
    private List<int> jewelTypeList = new List<int>();
    private List<int> equipNormalTypeList = new List<int>();
    private List<int> equipRareTypeList = new List<int>();
    private List<int> equipEpicTypeList = new List<int>();
    private List<int> equipLegendTypeList = new List<int>();
    private List<int> amuletNormalTypeList = new List<int>();
    private List<int> amuletRareTypeList = new List<int>();
    private List<int> amuletEpicTypeList = new List<int>();
    private List<int> amuletLegendTypeList = new List<int>();

    public void Init()
    {
        var propRowNum = PropData.Instance.GetDataRow();

        // Prop ids are 1-based row numbers. Rows whose type has no case here, including amulet
        // types, are not pooled.
        for (int i = 1; i <= propRowNum; i++) 
        {
            switch (PropData.Instance.GetPropRareType(i))
            {
                case PropRareType.Coin:
                    coinTypeList.Add(i);
                break;

                case PropRareType.Bullet:
                    bulletTypeList.Add(i);
                break;

                case PropRareType.Jewel:
                    jewelTypeList.Add(i);
                break;

                case PropRareType.Equip_Normal:
                    equipNormalTypeList.Add(i);
                break;

                case PropRareType.Equip_Rare:
                    equipRareTypeList.Add(i);
                break;

                case PropRareType.Equip_Epic:
                    equipEpicTypeList.Add(i);
                break;

                case PropRareType.Equip_Legend:
                    equipLegendTypeList.Add(i);
                break;
            }
        }

        // The lists are not cleared first, so calling Init again appends every id a second time.
        amuletNormalTypeList.Add(115);
        amuletRareTypeList.Add(125);
        amuletEpicTypeList.Add(135);
        // Each amulet pool holds exactly one id, so every draw for a tier returns that id.
        amuletLegendTypeList.Add(145);
    }

    public Dictionary<Int32,Int32> GenerateProp(Int32 treasureType)
    {
        PropDict.Clear();

        // The two arrays are read in parallel by index, so slot i's count goes to the prop drawn
        // for slot i's type.
        var awardList = TreasureBoxData.Instance.GetAwardType(treasureType);
        var awardProCount = TreasureBoxData.Instance.GetAwardPropCount(treasureType);

        for (int i = 0; i < awardList.Length; i++) 
        {
            // Award types with no case here add nothing to the result.
            switch (awardList[i])
            {
                case PropRareType.Coin:
                    // An empty pool makes Random.Range(0, 0) return 0, and the list indexer then
                    // throws.
                    int coinPropId = coinTypeList[Random.Range(0,coinTypeList.Count)];
                    // Two slots that draw the same id add up their counts.
                    PropDict[coinPropId] = PropDict.GetValueOrDefault(coinPropId) + awardProCount[i];
                break;

                case PropRareType.Bullet:
                    int bulletPropId = bulletTypeList[Random.Range(0,bulletTypeList.Count)];
                    PropDict[bulletPropId] = PropDict.GetValueOrDefault(bulletPropId) + awardProCount[i];
                break;

                case PropRareType.Jewel:
                    int jewelPropId = jewelTypeList[Random.Range(0,jewelTypeList.Count)];
                    PropDict[jewelPropId] = PropDict.GetValueOrDefault(jewelPropId) + awardProCount[i];
                break;

                case PropRareType.Equip_Normal:
                    int equipNormalPropId = equipNormalTypeList[Random.Range(0,equipNormalTypeList.Count)];
                    PropDict[equipNormalPropId] = PropDict.GetValueOrDefault(equipNormalPropId) + awardProCount[i];
                break;

                case PropRareType.Equip_Rare:
                    int equipRarePropId = equipRareTypeList[Random.Range(0,equipRareTypeList.Count)];
                    PropDict[equipRarePropId] = PropDict.GetValueOrDefault(equipRarePropId) + awardProCount[i];
                break;

                case PropRareType.Equip_Epic:
                    int equipEpicPropId = equipEpicTypeList[Random.Range(0,equipEpicTypeList.Count)];
                    PropDict[equipEpicPropId] = PropDict.GetValueOrDefault(equipEpicPropId) + awardProCount[i];
                break;

                case PropRareType.Equip_Legend:
                    int equipLegendPropId = equipLegendTypeList[Random.Range(0,equipLegendTypeList.Count)];
                    PropDict[equipLegendPropId] = PropDict.GetValueOrDefault(equipLegendPropId) + awardProCount[i];
                break;

                case PropRareType.Amulet_Normal:
                    int amuletNormalPropId = amuletNormalTypeList[Random.Range(0,amuletNormalTypeList.Count)];
                    PropDict[amuletNormalPropId] = PropDict.GetValueOrDefault(amuletNormalPropId) + awardProCount[i];
                break;

                case PropRareType.Amulet_Rare:
                    int amuletRarePropId = amuletRareTypeList[Random.Range(0,amuletRareTypeList.Count)];
                    PropDict[amuletRarePropId] = PropDict.GetValueOrDefault(amuletRarePropId) + awardProCount[i];
                break;

                case PropRareType.Amulet_Epic:
                    int amuletEpicPropId = amuletEpicTypeList[Random.Range(0,amuletEpicTypeList.Count)];
                    PropDict[amuletEpicPropId] = PropDict.GetValueOrDefault(amuletEpicPropId) + awardProCount[i];
                break;

                case PropRareType.Amulet_Legend:
                    int amuletLegendPropId = amuletLegendTypeList[Random.Range(0,amuletLegendTypeList.Count)];
                    PropDict[amuletLegendPropId] = PropDict.GetValueOrDefault(amuletLegendPropId) + awardProCount[i];
                break;
            }
        }

        return PropDict;
    }
}
