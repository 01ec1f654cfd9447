/*
 * Builds random amulets from four property tables (recovery, defense, plus and extra harvest) and
 * adds each one to the player's amulet list. Init fills one quality-to-function-property
 * dictionary per table. It must run before any generation, because generation indexes those
 * dictionaries by quality. Each GeneraterAmulet call deep-copies the four dictionaries. It then
 * draws a guaranteed entry from the requested category plus a quality-dependent number of entries
 * from random categories, removing non-repeatable function properties from the copies as they are
 * drawn. The chosen table row numbers are stored per category on a new Amulet, whose id follows
 * the last stored amulet.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 护身符生成管理器
/// </summary>
public class AmuletManager : SingletonBase<AmuletManager>
{
    /// <summary>
    /// 不同品质下的不同功能属性的Dic<key1: 品质  key2:功能属性>
    /// </summary>
    public Dictionary<AmuletQuality, List<AmuletFunProperty>> RecoretyQualityFunPropertyDic = new Dictionary<AmuletQuality, List<AmuletFunProperty>>();

    /// <summary>
    /// Same quality-to-function-property layout as the recovery dictionary, filled from
    /// AmuletDefenseData. Generation reads it only through per-call copies.
    /// </summary>
    public Dictionary<AmuletQuality, List<AmuletFunProperty>> DefenseQualityFunPropertyDic = new Dictionary<AmuletQuality, List<AmuletFunProperty>>();

    /// <summary>
    /// Same layout, filled from AmuletPlusData.
    /// </summary>
    public Dictionary<AmuletQuality, List<AmuletFunProperty>> PlusQualityFunPropertyDic = new Dictionary<AmuletQuality, List<AmuletFunProperty>>();

    /// <summary>
    /// Same layout, filled from AmuletExtraHarvestData.
    /// </summary>
    public Dictionary<AmuletQuality, List<AmuletFunProperty>> ExtraHarvestQualityFunPropertyDic = new Dictionary<AmuletQuality, List<AmuletFunProperty>>();

    /// <summary>
    /// 品质对应随机属性个数
    /// </summary>
    private int[] propertyArr = new int[] { 1, 3, 5, 5 };


    /// <summary>
    /// Rebuilds all four dictionaries from the table singletons. Calling it again is harmless
    /// because InitDic clears each dictionary before adding its keys.
    /// </summary>
    public void Init()
    {
        InitDic<AmuletPlusData>(AmuletPlusData.Instance, PlusQualityFunPropertyDic);
        InitDic<AmuletRecoveryData>(AmuletRecoveryData.Instance, RecoretyQualityFunPropertyDic);
        InitDic<AmuletDefenseData>(AmuletDefenseData.Instance, DefenseQualityFunPropertyDic);
        InitDic<AmuletExtraHarvestData>(AmuletExtraHarvestData.Instance, ExtraHarvestQualityFunPropertyDic);
    }
    /// <summary>
    /// 初始化不同品质对应不同功能属性
    /// </summary>
    private void InitDic<T>(AmuletProppertyDataBase<T> data, Dictionary<AmuletQuality, List<AmuletFunProperty>> dic) where T : new()
    {
        // Clearing first lets Init run more than once; without it the Add calls below would throw
        // on keys that already exist.
        dic.Clear();
        int rowNum = data.GetDataRow();
        List<AmuletFunProperty> NormalList = new List<AmuletFunProperty>();
        List<AmuletFunProperty> RareList = new List<AmuletFunProperty>();
        List<AmuletFunProperty> EpicList = new List<AmuletFunProperty>();
        List<AmuletFunProperty> LegendList = new List<AmuletFunProperty>();
        // Table rows are read with 1-based indices up to GetDataRow. A row whose quality matches
        // none of the four cases is skipped.
        for (int i = 1; i <= rowNum; i++)
        {
            AmuletQuality quality = data.GetAmuletQuality(i);
            AmuletFunProperty funProperty = data.GetAmuletFunProperty(i);
            switch (quality)
            {
                case AmuletQuality.Normal:
                    // Several rows can share a quality and a function property, so the Contains
                    // check keeps each function property only once per list.
                    // GetRandomAmuletPropertyId relies on this, since a single Remove then takes
                    // the property fully out of the pool.
                    if (!NormalList.Contains(funProperty))
                        NormalList.Add(funProperty);
                    break;
                case AmuletQuality.Rare:
                    if (!RareList.Contains(funProperty))
                        RareList.Add(funProperty);
                    break;
                case AmuletQuality.Epic:
                    if (!EpicList.Contains(funProperty))
                        EpicList.Add(funProperty);
                    break;
                case AmuletQuality.Legend:
                    if (!LegendList.Contains(funProperty))
                        LegendList.Add(funProperty);
                    break;
            }
        }
        // All four keys are always added, even when a list is empty, so generation can test Count
        // instead of hitting a missing key.
        dic.Add(AmuletQuality.Normal, NormalList);
        dic.Add(AmuletQuality.Rare, RareList);
        dic.Add(AmuletQuality.Epic, EpicList);
        dic.Add(AmuletQuality.Legend, LegendList);
    }
    /// <summary>
    /// 通过道具编号生成对应的护身符数据
    /// </summary>
    public void GeneraterAmulet(int id)
    {
        // The last two decimal digits encode the amulet: the tens digit is the quality value and
        // the ones digit is the property value. For example, id 1023 becomes 23, giving
        // (AmuletQuality)2 and (AmuletProperty)3.
        id %= 100;
        if (id < 0 || id > 100) Debug.LogError("id is out range");
        AmuletQuality quality = (AmuletQuality)(id / 10);
        AmuletProperty funProperty = (AmuletProperty)(id % 10);
        GeneraterAmulet(quality, funProperty);
    }
    /// <summary>
    /// 深层Copy list字典 将引用改为值赋值 防止原始数据发生改变
    /// </summary>
    private Dictionary<AmuletQuality, List<AmuletFunProperty>> DeepCopyDictionary(Dictionary<AmuletQuality, List<AmuletFunProperty>> originDict)
    {
        // Each quality gets a fresh list holding the same elements. Remove calls made while
        // drawing one amulet therefore shrink only these copies, and the master pools stay full
        // for the next amulet.
        Dictionary<AmuletQuality, List<AmuletFunProperty>> newDict = new Dictionary<AmuletQuality, List<AmuletFunProperty>>();
        foreach (AmuletQuality quality in originDict.Keys)
        {
            List<AmuletFunProperty> properyList = new List<AmuletFunProperty>();
            for (int i = 0; i < originDict[quality].Count; i++)
            {
                properyList.Add(originDict[quality][i]);
            }
            newDict.Add(quality, properyList);
        }
        return newDict;
    }
    /// <summary>
    /// 根据品质和功能属性随机产生护身符
    /// </summary>
    public void GeneraterAmulet(AmuletQuality quality, AmuletProperty funProperty)
    {
        #region 深层Copy list字典 将引用改为值赋值 防止原始数据发生改变
        // Each category keeps its own pool, so all four are copied. The copies live only for this
        // call.
        Dictionary<AmuletQuality, List<AmuletFunProperty>> recoveryDict = DeepCopyDictionary(RecoretyQualityFunPropertyDic);
        Dictionary<AmuletQuality, List<AmuletFunProperty>> defenseDict = DeepCopyDictionary(DefenseQualityFunPropertyDic);
        Dictionary<AmuletQuality, List<AmuletFunProperty>> plusDict = DeepCopyDictionary(PlusQualityFunPropertyDic);
        Dictionary<AmuletQuality, List<AmuletFunProperty>>  extraHarvestDict= DeepCopyDictionary(ExtraHarvestQualityFunPropertyDic);
        #endregion
        // These collect the chosen table row numbers per category; at the end they become the
        // Amulet's arrays.
        List<int> recoveryList = new List<int>();
        List<int> defenseList = new List<int>();
        List<int> plusList = new List<int>();
        List<int> extraHarvestList = new List<int>();
        //随机属性个数
        int randTime = 0;
        // A specific category guarantees one entry from that category and leaves one fewer random
        // slot, while AllRandom spends every slot on random categories. If the requested
        // category's pool is empty, an error is logged and no amulet is created.
        switch (funProperty)
        {
            case AmuletProperty.Plus:
                if (plusDict[quality].Count == 0)
                {
                    Debug.LogError(quality.ToString() + "is not exist");
                    return;
                }
                plusList.Add(GetRandomAmuletPropertyId<AmuletPlusData>(AmuletPlusData.Instance, quality, plusDict));
                // propertyArr maps quality values 1 to 4 onto 1, 3, 5 and 5 total entries, so the
                // quality value must lie in 1..4. For example, quality value 2 requested as Plus
                // yields one Plus entry plus 2 random ones.
                randTime = propertyArr[(int)quality - 1] - 1;
                break;
            case AmuletProperty.Recovery:
                if (recoveryDict[quality].Count == 0)
                {
                    Debug.LogError(quality.ToString() + "is not exist");
                    return;
                }
                recoveryList.Add(GetRandomAmuletPropertyId<AmuletRecoveryData>(AmuletRecoveryData.Instance, quality, recoveryDict));
                randTime = propertyArr[(int)quality - 1] - 1;
                break;
            case AmuletProperty.Defense:
                if (defenseDict[quality].Count == 0)
                {
                    Debug.LogError(quality.ToString() + "is not exist");
                    return;
                }
                defenseList.Add(GetRandomAmuletPropertyId<AmuletDefenseData>(AmuletDefenseData.Instance, quality, defenseDict));
                randTime = propertyArr[(int)quality - 1] - 1;
                break;
            case AmuletProperty.ExtraHarvest:
                if (extraHarvestDict[quality].Count == 0)
                {
                    Debug.LogError(quality.ToString() + "is not exist");
                    return;
                }
                extraHarvestList.Add(GetRandomAmuletPropertyId<AmuletExtraHarvestData>(AmuletExtraHarvestData.Instance, quality, extraHarvestDict));
                randTime = propertyArr[(int)quality - 1] - 1;
                break;
            case AmuletProperty.AllRandom:
                // AllRandom uses the full count, for example 5 random entries for quality value 3.
                randTime = propertyArr[(int)quality - 1];
                break;
        }

        // Random categories may repeat. A draw whose pool is already empty is skipped with
        // continue, so an amulet can end up with fewer entries than the count.
        AmuletProperty[] atrArr = GetRandomAmuletProperty(randTime);
        for (int i = 0; i < atrArr.Length; i++)
        {
            switch (atrArr[i])
            {
                case AmuletProperty.Plus:
                    if (plusDict[quality].Count == 0) continue;
                    plusList.Add(GetRandomAmuletPropertyId<AmuletPlusData>(AmuletPlusData.Instance, quality, plusDict));
                    break;
                case AmuletProperty.Recovery:
                    if (recoveryDict[quality].Count == 0) continue;
                    recoveryList.Add(GetRandomAmuletPropertyId<AmuletRecoveryData>(AmuletRecoveryData.Instance, quality, recoveryDict));
                    break;
                case AmuletProperty.Defense:
                    if (defenseDict[quality].Count == 0) continue;
                    defenseList.Add(GetRandomAmuletPropertyId<AmuletDefenseData>(AmuletDefenseData.Instance, quality, defenseDict));
                    break;
                case AmuletProperty.ExtraHarvest:
                    if (extraHarvestDict[quality].Count == 0) continue;
                    extraHarvestList.Add(GetRandomAmuletPropertyId<AmuletExtraHarvestData>(AmuletExtraHarvestData.Instance, quality, extraHarvestDict));
                    break;
            }
        }
        #region 生成护身符数据
        // The new id is one more than the id of the last amulet in the player's list, or 1 when
        // GetAmulet returns null.
        Amulet amulet = new Amulet();
        List<Amulet> amuletList = PlayerData.Instance.GetAmulet();
        if (amuletList == null)
            amulet.id = 1;
        else
            amulet.id = amuletList[amuletList.Count - 1].id + 1;
        amulet.qualityId = (int)quality;
        // Arrays are sized exactly to the draws, so a category with no draws gets an empty array
        // rather than null.
        amulet.recoveryId = new int[recoveryList.Count];
        recoveryList.CopyTo(amulet.recoveryId);
        amulet.defenseId = new int[defenseList.Count];
        defenseList.CopyTo(amulet.defenseId);
        amulet.plusId = new int[plusList.Count];
        plusList.CopyTo(amulet.plusId);
        amulet.extraHarvest = new int[extraHarvestList.Count];
        extraHarvestList.CopyTo(amulet.extraHarvest);
        PlayerData.Instance.AddAmulet(amulet);
        #endregion
    }
    /// <summary>
    /// 随机生成条属性
    /// </summary>
    private AmuletProperty[] GetRandomAmuletProperty(int count)
    {
        // Random.Range with integer bounds excludes the upper bound, so each slot is a property
        // value from 1 to 4. A count of 0 returns an empty array.
        AmuletProperty[] propertyArr = new AmuletProperty[count];
        for (int i = 0; i < count; i++)
        {
            propertyArr[i] = (AmuletProperty)Random.Range(1, 5);
        }
        return propertyArr;
    }
    /// <summary>
    /// 某种品质下的一个功能属性id
    /// </summary>
    private int GetRandomAmuletPropertyId<T>(AmuletProppertyDataBase<T> data, AmuletQuality quality, Dictionary<AmuletQuality, List<AmuletFunProperty>> dic) where T : new()
    {
        // A function property is first picked uniformly from the remaining pool. Then one concrete
        // table row with that quality and function property is picked by weight.
        AmuletFunProperty funProperty = dic[quality][Random.Range(0, dic[quality].Count)];
        Dictionary<int, float> weightDic = new Dictionary<int, float>();
        int rowNum = data.GetDataRow();
        for (int i = 1; i <= rowNum; i++)
        {
            AmuletQuality rowQuality = data.GetAmuletQuality(i);
            AmuletFunProperty rowFunProperty = data.GetAmuletFunProperty(i);
            // Each matching row adds its weight keyed by its row number, so the result is a table
            // row index, which the description tables later look up.
            if (rowQuality == quality && rowFunProperty == funProperty)
            {
                weightDic.Add(i, data.GetWeight(i));
                // A matching row marked as not extractable takes the function property out of this
                // amulet's pool, so it cannot be drawn again for the same amulet. Extractable ones
                // may repeat.
                if (data.GetExtract(i) == false)
                {
                    dic[quality].Remove(rowFunProperty);
                }
            }
        }
        // The caller stores the returned value as the row id for its category.
        return ProbabilityTool.Instance.GetSingleRandNum(weightDic);
    }
    /// <summary>
    /// Maps each function property to the category whose table holds it; any value not listed falls
    /// back to Recovery.
    /// </summary>
    private AmuletProperty CheckAmuletProperty(AmuletFunProperty property)
    {
        switch (property)
        {
            case AmuletFunProperty.AddBloodUpperLimit:
            case AmuletFunProperty.NoHurtAddBlood:
            case AmuletFunProperty.KillZombieAddBlood:
            case AmuletFunProperty.AttackZombieAddBlood:
                return AmuletProperty.Recovery;
            case AmuletFunProperty.ForeverReduceDamage:
            case AmuletFunProperty.BloodMoreThan70ReduceDamage:
            case AmuletFunProperty.BloodLessThan70ReduceDamage:
                return AmuletProperty.Defense;
            case AmuletFunProperty.UseHandGunAddDamage:
            case AmuletFunProperty.UseSubmachineGunAddDamage:
            case AmuletFunProperty.UseAssualtRifleAddDamage:
            case AmuletFunProperty.UseShotGunAddDamage:
            case AmuletFunProperty.UseMachineGunAddDamage:
            case AmuletFunProperty.AttackSmallEnemyAddDamage:
            case AmuletFunProperty.AttackMidEnemyAddDamage:
            case AmuletFunProperty.AttackBigEnemyAddDamage:
            case AmuletFunProperty.FullBloodAddDamage:
            case AmuletFunProperty.BloodLessThan70AddDamage:
            case AmuletFunProperty.HeadShotAddDamage:
                return AmuletProperty.Plus;
            case AmuletFunProperty.AddCoinDrop:
            case AmuletFunProperty.KillZombieGetBullet:
            case AmuletFunProperty.UsePropAddBlood:
            case AmuletFunProperty.UsePropAddDamage:
                return AmuletProperty.ExtraHarvest;
            default: return AmuletProperty.Recovery;
        }
    }
}
