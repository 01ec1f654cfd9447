/*
 * Checks the JSON config tables through their loaders and also straight from the files. One test
 * reads known rows back: integer lists, a Vector3 fire position and a level row found by its
 * difficulty-chapter-level key. The other walks every gun row, every level of three difficulties
 * with three chapters of seven levels each, every pay type, and the treasure-box and shop tables,
 * and asserts that each id they name resolves in the table it is looked up in. AssertPropsOrGuns
 * decides for each id whether it is an amulet, a gun or a prop, and Table reads a raw file from
 * Resources/Data under the build folder.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The config tables: the shared loader's formats, and every id that one table names exists in the
/// table it is looked up in.
/// </summary>
public class DataTests
{
    [Fact]
    public void TheSharedLoaderReadsListsVectorsAndRowsByTheirKey()
    {
        TestGame.NewSaveDir();
        Assert.Equal(new[] { 2, 3, 37 }, AchievementData.Instance.GetRewardIdArr(9));
        Assert.Empty(PayJsonData.Instance.GetPropTypeArr(PayType.Reborn));
        // WeaponData is initialised explicitly before its lookups, here and in the second test.
        WeaponData.Instance.Init();
        Assert.Equal(new Vector3(0f, 0.06f, 0.7f), WeaponData.Instance.GetFirePos("Gun31"));
        // Level rows are keyed by difficulty*100 + chapter*10 + level, so 215 is difficulty 2,
        // chapter 1, level 5. A key with no row, such as 999, gives 0 instead of throwing.
        Assert.Equal(26, LevelData.Instance.GetId(215));
        Assert.Equal(0, LevelData.Instance.GetId(999));
        Assert.Equal("TrainScene", LevelData.Instance.GetSceneName(26));
    }

    [Fact]
    public void EveryIdThatATableNamesExistsWhereItIsLookedUp()
    {
        TestGame.NewSaveDir();
        WeaponData.Instance.Init();
        for (int row = 1; row <= GunData.Instance.GetDataRow(); row++)
        {
            // This chains three tables: a row number gives a gun id, the gun id gives a prefab
            // name, and the prefab name must have a fire entry in WeaponData.
            Assert.NotNull(WeaponData.Instance.GetFireName(GunData.Instance.GetGunPrefabName(GunData.Instance.GetGunId(row))));
        }
        for (int difficulty = 1; difficulty <= 3; difficulty++)
        {
            for (int chapter = 1; chapter <= 3; chapter++)
            {
                for (int level = 1; level <= 7; level++)
                {
                    // For example, difficulty 3, chapter 2 and level 7 give the key 327.
                    int key = difficulty * 100 + chapter * 10 + level;
                    int id = LevelData.Instance.GetId(key);
                    Assert.True(id != 0, "no LevelData row for " + key);
                    Assert.True(Enum.IsDefined(typeof(SceneType), LevelData.Instance.GetSceneName(id)));
                    // As ZombieManager parses it: groups '|', point ':' spawns '#', fields '^', zombies '&', id '*'.
                    foreach (string group in LevelData.Instance.GetLevelContent(id).Split('|'))
                    {
                        // The spawn list of a group comes after its ':', and the spawn point comes
                        // before it.
                        foreach (string spawn in group.Split(':')[1].Split('#'))
                        {
                            // Field 6 of a spawn is its zombie list, and each entry starts with
                            // the zombie id before '*'.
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
            // These three pay types are the gun packs, so any id of 4 or more in them is read as a
            // gun id.
            AssertPropsOrGuns(PayJsonData.Instance.GetPropTypeArr(payType), payType == PayType.TimeLimit || payType == PayType.KuangFeng || payType == PayType.JiaoCha);
        }
        foreach (JsonData row in Table("TreasureBoxData"))
        {
            AssertPropsOrGuns(new[] { int.Parse(row["Id"].ToString()) });
        }
        foreach (JsonData row in Table("ShopData"))
        {
            string ids = row["PropIds"].ToString();
            // An empty PropIds is mapped to no ids, because splitting it would yield one empty
            // string, which int.Parse rejects.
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
                // For 135, 135 % 100 = 35 and 35 / 10 = 3, so 3 must be an AmuletQuality value.
                Assert.True(Enum.IsDefined(typeof(AmuletQuality), id % 100 / 10));
                continue;
            }
            // In a gun pack an id such as 21 is a gun and 2 is a prop; outside gun packs every id
            // below 100 is a prop.
            Assert.NotNull(gunPack && id >= 4 ? GunData.Instance.GetGunName(id) : PropData.Instance.GetPropName(id));
        }
    }

    private static JsonData Table(string name)
    {
        // The files are read from the test output folder, so the JSON tables must sit next to the
        // test binaries.
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", name + ".json")));
    }
}
