using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The config tables: each family returns a known row's own values from its file, and every id
/// that one table names exists in the table it is looked up in.
/// </summary>
public class DataTests
{
    [Fact]
    public void PropAndGrenadeRowsAreRead()
    {
        TestGame.NewSaveDir();
        PropData prop = PropData.Instance;
        Assert.Equal("血包（稀有）", prop.GetPropName(25));
        Assert.Equal("立即回复50%的生命值。", prop.GetPropDesc(25));
        Assert.Equal(PropQualityType.Rare, prop.GetPropQualityType(25));
        Assert.Equal(PropRareType.Equip_Rare, prop.GetPropRareType(25));
        Assert.Equal(0.5f, prop.GetDamagePercent(25));
        Assert.Equal(PropType.BloodBag_Rare, prop.GetPropType(25));
        Assert.Equal(3f, EqiupmentPropData.Instance.GetEffectValue(9));
    }

    [Fact]
    public void GunRowsAreReadAndAPartLevelRaisesItsStat()
    {
        TestGame.NewSaveDir();
        GunData gun = GunData.Instance;
        Assert.Equal(11, gun.GetGunId(1));
        Assert.Equal("步枪一型", gun.GetGunName(31));
        Assert.Equal("Gun31", gun.GetGunPrefabName(31));
        Assert.Equal(20000, gun.GetCostCount(31));
        Assert.True(gun.GetIsCanHoldToFire(31));

        GunPartsAddtionData parts = GunPartsAddtionData.Instance;
        Assert.Equal(30f, parts.GetGunCurDamage(31, new int[6]));
        Assert.Equal(33f, parts.GetGunCurDamage(31, new[] { 1, 0, 0, 0, 0, 0 }), 3);
        Assert.Equal(36.3f, parts.GetGunCurClipSze(31, new[] { 0, 0, 2, 0, 0, 0 }), 3);
    }

    [Fact]
    public void LevelRowsAreFoundByLevelKey()
    {
        TestGame.NewSaveDir();
        int id = LevelData.Instance.GetId(215);
        Assert.Equal(26, id);
        Assert.Equal(0, LevelData.Instance.GetId(999));
        Assert.Equal("TrainScene", LevelData.Instance.GetSceneName(id));
        Assert.Equal("2&60&3*0.237*2&0*0*0&100", LevelData.Instance.GetLevelMission(id));
        Assert.Equal("240&True", LevelData.Instance.GetLevelHp(id));

        UILevelData card = UILevelData.Instance;
        Assert.Equal(26, card.GetRecommendFire(215));
        Assert.Equal(new[] { 22, 31 }, card.GetRecommendGunArr(215));
        Assert.Equal(new[] { 1, 2, 5 }, card.GetRewardPropId(215));
        Assert.Equal(new[] { 150, 250 }, card.GetCoinRange(215));
        Assert.Equal(20f, card.GetKillBossTime(215));
    }

    [Fact]
    public void ZombieAndWeaponRowsAreRead()
    {
        TestGame.NewSaveDir();
        ZombieData zombie = ZombieData.Instance;
        Assert.Equal("Zombie3", zombie.GetPrefabName(3));
        Assert.Equal(ZombieType.Big, zombie.GetZombieType(3));
        Assert.Equal(BodyType.Big, zombie.GetBodyType(3));
        Assert.Equal(0.8f, zombie.GetDamagePercent(3));

        WeaponData weapon = WeaponData.Instance;
        weapon.Init();
        Assert.Equal(new Vector3(0.2f, -0.33f, 0.4f), weapon.GetPosition("Gun31"));
        Assert.Equal("FX_qiangkou03", weapon.GetFireName("Gun31"));
        Assert.Equal(new Vector3(0f, 0.06f, 0.7f), weapon.GetFirePos("Gun31"));
    }

    [Fact]
    public void AchievementDailyAndMissionRowsAreRead()
    {
        TestGame.NewSaveDir();
        AchievementData achievement = AchievementData.Instance;
        Assert.Equal(73, achievement.GetDataRow());
        Assert.Equal((int)AchievementType.Kill_Big_Count, achievement.GetMapIndex(10));
        Assert.Equal(10, achievement.GetTargetCount(10));
        Assert.Equal("巨人杀手 Lv.1", achievement.GetTitle(10));
        Assert.Equal(new[] { 2, 3, 37 }, achievement.GetRewardIdArr(9));

        Assert.Equal(Enum.GetValues(typeof(DailyType)).Length + 1, DailyData.Instance.GetDataRow());
        Assert.Equal(3, DailyData.Instance.GetTargetCount(3));
        Assert.Equal("坚守N秒", MissionData.Instance.GetMissionDesc((int)MissionType.Stick + 1));
    }

    [Fact]
    public void GuideAndTipRowsAreRead()
    {
        TestGame.NewSaveDir();
        int gun = (int)GuideType.LevelInfoBox_Gun;
        Assert.True(GuideData.Instance.GetHandState(gun));
        Assert.Equal("这里是当前装备的枪械和它的等级", GuideData.Instance.GetTipContent(gun));
        Assert.Equal(new Vector3(-200f, -60f, 0f), GuideData.Instance.GetHandPos(gun));
        Assert.Equal(new Vector3(0f, 0f, 135f), GuideData.Instance.GetArrowRot(gun));
        Assert.Equal("枪械等级达到关卡所需等级可以提高伤害。", TipData.Instance.GetDesc(2));
    }

    [Fact]
    public void ShopAndPayRowsAreRead()
    {
        TestGame.NewSaveDir();
        Assert.Equal(ShopType.Gift, ShopData.Instance.GetShopType(12));
        Assert.Equal(12f, PayData.Instance.GetCost(PayType.FourStar));

        PayJsonData pay = PayJsonData.Instance;
        Assert.Equal("四星礼包", pay.GetTitle(PayType.FourStar));
        Assert.Equal(new Color(1f, 0.85f, 0.2f, 1f), pay.GetHintText1Color(PayType.FourStar));
        Assert.Equal(24, pay.GetHintText1FontSize());
        Assert.Equal(new[] { 2, 3, 36 }, pay.GetPropTypeArr(PayType.FourStar));
        Assert.Empty(pay.GetPropTypeArr(PayType.Reborn));
    }

    [Fact]
    public void RewardChestAndAmuletRowsAreRead()
    {
        TestGame.NewSaveDir();
        Assert.Equal(15, RewardData.Instance.GetProp1(23));
        Assert.Equal(40, RewardData.Instance.GetProp2(23));
        Assert.Equal(45, RewardData.Instance.GetProp3(23));
        Assert.Equal(new[] { PropRareType.Equip_Rare, PropRareType.Equip_Normal, PropRareType.Coin }, TreasureBoxData.Instance.GetAwardType(37));
        Assert.Equal(new[] { 2, 2, 500 }, TreasureBoxData.Instance.GetAwardPropCount(37));

        AmuletPlusData plus = AmuletPlusData.Instance;
        Assert.Equal(AmuletQuality.Normal, plus.GetAmuletQuality(7));
        Assert.Equal(AmuletFunProperty.AttackMidEnemyAddDamage, plus.GetAmuletFunProperty(7));
        Assert.Equal(0.05f, plus.GetEffectValue(7));
        Assert.Equal("攻击中型僵尸时伤害提高x倍", plus.GetFunctionDesc(7));
    }

    [Fact]
    public void EveryIdThatATableNamesExistsWhereItIsLookedUp()
    {
        TestGame.NewSaveDir();
        WeaponData.Instance.Init();
        for (int row = 1; row <= GunData.Instance.GetDataRow(); row++)
        {
            Assert.NotNull(WeaponData.Instance.GetFireName(GunData.Instance.GetGunPrefabName(GunData.Instance.GetGunId(row))));
        }
        for (int difficulty = 1; difficulty <= 3; difficulty++)
        {
            for (int chapter = 1; chapter <= 3; chapter++)
            {
                for (int level = 1; level <= 7; level++)
                {
                    int key = difficulty * 100 + chapter * 10 + level;
                    int id = LevelData.Instance.GetId(key);
                    Assert.True(id != 0, "no LevelData row for " + key);
                    Assert.True(Enum.IsDefined(typeof(SceneType), LevelData.Instance.GetSceneName(id)));
                    // As ZombieManager parses it: groups '|', point ':' spawns '#', fields '^', zombies '&', id '*'.
                    foreach (string group in LevelData.Instance.GetLevelContent(id).Split('|'))
                    {
                        foreach (string spawn in group.Split(':')[1].Split('#'))
                        {
                            foreach (string zombie in spawn.Split('^')[6].Split('&'))
                            {
                                Assert.NotNull(ZombieData.Instance.GetPrefabName(int.Parse(zombie.Split('*')[0])));
                            }
                        }
                    }
                    AssertPropsOrGuns(UILevelData.Instance.GetRewardPropId(key));
                    AssertPropsOrGuns(UILevelData.Instance.GetRecommendGunArr(key), true);
                }
            }
        }
        foreach (PayType payType in Enum.GetValues(typeof(PayType)))
        {
            AssertPropsOrGuns(PayJsonData.Instance.GetPropTypeArr(payType), payType == PayType.TimeLimit || payType == PayType.KuangFeng || payType == PayType.JiaoCha);
        }
        foreach (JsonData row in Table("TreasureBoxData"))
        {
            AssertPropsOrGuns(new[] { int.Parse(row["Id"].ToString()) });
        }
        foreach (JsonData row in Table("ShopData"))
        {
            string ids = row["PropIds"].ToString();
            AssertPropsOrGuns(ids.Length == 0 ? new int[0] : Array.ConvertAll(ids.Split('|'), int.Parse), row["ContentType"].ToString() == "Gun");
        }
    }

    /// <summary>
    /// In the gun packs ids below 4 are props and the others gun ids, as PropNotEnoughBox reads them;
    /// elsewhere ids from 100 are amulets, the tens digit their quality.
    /// </summary>
    private static void AssertPropsOrGuns(int[] ids, bool gunPack = false)
    {
        foreach (int id in ids)
        {
            if (!gunPack && id >= 100)
            {
                Assert.True(Enum.IsDefined(typeof(AmuletQuality), id % 100 / 10));
                continue;
            }
            Assert.NotNull(gunPack && id >= 4 ? GunData.Instance.GetGunName(id) : PropData.Instance.GetPropName(id));
        }
    }

    private static JsonData Table(string name)
    {
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", name + ".json")));
    }
}
