/*
 * Checks that player progress survives a save and reload, and that the unlock and packed-string
 * rules hold. Each test first calls NewSaveDir, which points the save at a fresh temporary folder
 * and clears static state, so no test sees another's save. Values are set on the PlayerData
 * singleton and written with SaveData. A second PlayerData built on the same folder must then read
 * back only what was written, as the next run of the game would.
 */
using System.Collections.Generic;
using Xunit;

public class SaveGameTests
{
    [Fact]
    public void WhatIsSetIsReadBackAfterARestart()
    {
        TestGame.NewSaveDir();
        PlayerData data = PlayerData.Instance;
        data.SetPropCount(PropType.Coin, 1234);
        data.SetWeaponEquip(new List<int> { 11, 21 });
        data.SetLevelStarCount(1, 2, 3, 2);
        data.AddAmulet(new Amulet { id = 7, qualityId = 2, recoveryId = new[] { 3, 5 }, plusId = new[] { 1 } });
        data.SetSensitive(0.37f);
        data.SetScreenMode(false);
        data.SaveData();

        // Built directly rather than through Instance, so it can only know what SaveData put on
        // disk.
        PlayerData restarted = new PlayerData();

        Assert.Equal(1234, restarted.GetPropCount(PropType.Coin));
        Assert.Equal(new List<int> { 11, 21 }, restarted.GetWeaponEquip());
        Assert.Equal(2, restarted.GetLevelStarCount(1, 2, 3));
        Amulet amulet = Assert.Single(restarted.GetAmulet());
        Assert.Equal(7, amulet.id);
        Assert.Equal(new[] { 3, 5 }, amulet.recoveryId);
        // A list the added amulet never set comes back null, not as an empty array.
        Assert.Null(amulet.defenseId);
        Assert.Equal(0.37f, restarted.GetSensitive());
        Assert.False(restarted.GetScreenMode());
    }

    [Fact]
    public void WithNoSaveTheDefaultsAreRead()
    {
        TestGame.NewSaveDir();
        PlayerData data = PlayerData.Instance;

        Assert.True(data.GetPropCount(PropType.Coin) > 0);
        Assert.Equal(new List<int> { 11 }, data.GetWeaponEquip());
        Assert.Equal(new List<int> { 11 }, data.GetPlayerHaveGun());
        Assert.Equal(1, data.GetCurrentUnLockLevel(1, 1));
        Assert.Equal(0, data.GetCurrentUnLockLevel(1, 2));
        Assert.True(data.GetGuideState());
        // With no amulets ever added the list itself is null, so callers must check before
        // iterating.
        Assert.Null(data.GetAmulet());
    }

    [Fact]
    public void UnlockNewLevelOpensTheNextLevelDifficultyAndChapter()
    {
        TestGame.NewSaveDir();
        PlayerData data = PlayerData.Instance;

        // Level 3 is not the chapter's last, so only the next level of the same chapter and
        // difficulty opens, and the state goes from 3 to 4.
        data.SetCurrentSelectLevel(3);
        data.UnlockNewLevel();
        Assert.Equal(4, data.GetUnlockLevelState(1, 1));

        // Level 7 is the last, so the normal state stays at 7. Difficulty 2 of chapter 1 and
        // chapter 2 each open at level 1 instead.
        data.SetCurrentSelectLevel(7);
        data.UnlockNewLevel();
        Assert.Equal(7, data.GetUnlockLevelState(1, 1));
        Assert.Equal(2, data.GetChapterUnLockDifficulty(1));
        Assert.Equal(1, data.GetUnlockLevelState(1, 2));
        Assert.Equal(2, data.GetCurrentUnLockChapter());
        Assert.Equal(1, data.GetUnlockLevelState(2, 1));

        // Level 7 of normal again, with hard passed: hard and nightmare stay as they are.
        data.SetChapterUnLockDifficulty(1, 3);
        data.SetUnlockLevelState(1, 2, 7);
        data.UnlockNewLevel();
        Assert.Equal(3, data.GetChapterUnLockDifficulty(1));
        Assert.Equal(7, data.GetUnlockLevelState(1, 2));

        // Chapter 3 on difficulty 3 has nothing after it, so the whole unlock string must come
        // back unchanged.
        data.SetCurrentSelectChapter(3);
        data.SetCurrentSelectDifficulty(3);
        string before = data.GetUnlockLevelState();
        data.UnlockNewLevel();
        Assert.Equal(before, data.GetUnlockLevelState());
    }

    [Fact]
    public void StarAndAmuletStringsKeepTheirOtherEntries()
    {
        TestGame.NewSaveDir();
        PlayerData data = PlayerData.Instance;

        data.SetLevelStarCount(2, 3, 7, 3);
        // Setting one entry fills the rest with -1: three difficulties split by '*', seven levels
        // split by '|', and only level 7 of difficulty 3 holds the 3.
        Assert.Equal("-1|-1|-1|-1|-1|-1|-1*-1|-1|-1|-1|-1|-1|-1*-1|-1|-1|-1|-1|-1|3", data.GetLevelStarCount(2));

        data.AddAmulet(new Amulet { id = 1, qualityId = 1 });
        data.AddAmulet(new Amulet { id = 2, qualityId = 3, defenseId = new[] { 4 } });
        // Removal goes by id. Amulet 2 keeps its one defense id, and its unset recovery list stays
        // null.
        data.ReduceAmulet(1);
        Amulet left = Assert.Single(data.GetAmulet());
        Assert.Equal(2, left.id);
        Assert.Equal(new[] { 4 }, left.defenseId);
        Assert.Null(left.recoveryId);
    }
}
