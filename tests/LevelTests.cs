/*
 * Drives the level map, the level info box and level start through GameRunner clicks, the way a
 * player would. StartWithProgress builds one shared save: chapter 1 cleared on normal and partly
 * open on hard, and chapter 2 partly open on normal. A test can change that save through its
 * callback before the game starts. Levels turns the drawn page of one chapter into a short string,
 * so lock and star state can be compared at a glance. Swipe emulates a drag by placing the mouse
 * around the down and up handlers, and StartChapterOneLevel walks from home to a running chapter 1
 * level. Each test starts its own game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Chapter 1 passed on normal (level 5 with 3 stars) and open to level 3 on hard; chapter 2
    /// open to level 2 on normal.
    /// </summary>
    private static GameRunner StartWithProgress(Action<PlayerData> more = null)
    {
        return TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetHadUnlockChapter(2);
            data.SetChapterUnLockDifficulty(1, 2);
            // The arguments read as (chapter, difficulty, level): chapter 1 is open to level 7 on
            // difficulty 1 and to level 3 on difficulty 2, and the pages checked below show
            // exactly that.
            data.SetUnlockLevelState(1, 1, 7);
            data.SetUnlockLevelState(1, 2, 3);
            data.SetLevelStarCount(1, 1, 5, 3);
            data.SetChapterUnLockDifficulty(2, 1);
            data.SetUnlockLevelState(2, 1, 2);
            // The callback runs after the defaults, so a test's changes override them.
            more?.Invoke(data);
        });
    }

    /// <summary>
    /// A chapter's levels: "O" open (with "*N" for N stars) or "L" locked.
    /// </summary>
    private static string Levels(int chapter)
    {
        string levels = string.Empty;
        for (int level = 1; level <= 7; level++)
        {
            // The item is looked up under its chapter's object, because item names repeat across
            // chapters, as the '#2' clicks below rely on.
            LevelItem item = GameRunner.Find("Chapter" + chapter).transform.Find("LevelItem" + level).GetComponent<LevelItem>();
            levels += item.lockSprite.activeSelf ? "L" : "O";
            // A sprite named star_3 adds "*3", and a hidden star adds nothing, so '*' marks only
            // starred levels.
            levels += item.starSprite.gameObject.activeSelf ? "*" + item.starSprite.spriteName.Replace("star_", "") : string.Empty;
        }
        return levels;
    }

    private static void Swipe(GameRunner runner, int fromX, int toX)
    {
        // The pointer is placed at (fromX, 300) before the down handler reads it and at toX before
        // the up handler does; the distance between the two decides whether the page turns.
        runner.Command(new[] { "mouse", fromX.ToString(), "300" });
        runner.Click("LevelBox", "SliceOnDown");
        runner.Command(new[] { "mouse", toX.ToString(), "300" });
        runner.Click("LevelBox", "SliceOnUp");
    }

    /// <summary>
    /// From home to a level of chapter 1 at hard (the page the map opens next to), started.
    /// </summary>
    private static void StartChapterOneLevel(GameRunner runner, int level)
    {
        // The map opens on chapter 2 in this save, so one left press reaches chapter 1, which
        // shows hard, its highest difficulty.
        runner.Click("HomeBox", "LevelOnClick");
        runner.Click("LevelBox", "LeftOnClick");
        runner.Click("LevelItem" + level, "LevelOnClick");
        runner.Click("LevelInfoBox", "StarGameOnClick");
    }

    [Fact]
    public void TheLevelMapOpensOnTheFurthestChapterAtItsHighestDifficulty()
    {
        GameRunner runner = StartWithProgress(data =>
        {
            // Opening hard on chapter 2 means the map must choose chapter 2 at difficulty index 1.
            data.SetChapterUnLockDifficulty(2, 2);
            data.SetUnlockLevelState(2, 2, 4);
        });

        runner.Click("HomeBox", "LevelOnClick");

        Assert.Equal(UIBoxType.LevelBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Equal(2, LevelBox.Instance.CurrentSelectChapter);
        // Index 1 is hard and 0 is normal, as the drop-down switch in the next test shows.
        Assert.Equal(1, LevelBox.Instance.dropDownMenu.Index);
        Assert.Equal("OOOOLLL", Levels(2));
        // Pages are 800 wide: chapter 2 sits at -800 and chapter 1 at 0.
        Assert.Equal(-800f, LevelBox.Instance.chapterContainer.localPosition.x);
        Assert.True(LevelBox.Instance.btnLeft.activeSelf && LevelBox.Instance.btnRight.activeSelf);
        string screen = runner.Show();
        Assert.Contains("[PropertyBox]", screen);
        Assert.Contains("[LevelBox]", screen);
        Assert.Contains("lockSprite <level_lock>", screen);
    }

    [Fact]
    public void ChaptersAreBrowsedByArrowsAndDragsAndDrawnAtTheChosenDifficulty()
    {
        GameRunner runner = StartWithProgress();
        runner.Click("HomeBox", "LevelOnClick");
        Assert.Equal("OOLLLLL", Levels(2));

        runner.Click("LevelBox", "LeftOnClick");
        // The page move is animated, and 15 frames let the container reach 0 before it is checked.
        runner.Frames(15);
        Assert.Equal(1, LevelBox.Instance.CurrentSelectChapter);
        Assert.Equal(0f, LevelBox.Instance.chapterContainer.localPosition.x);
        Assert.Equal("OOOLLLL", Levels(1));
        Assert.False(LevelBox.Instance.btnLeft.activeSelf);

        // An item of the closed drop-down cannot be clicked, so the runner throws; DropDownOnDown
        // must open the menu first.
        Assert.Throws<ArgumentException>(() => runner.Click("DropDownItem1", "ItemSelected"));
        runner.Click("LevelBox", "DropDownOnDown");
        runner.Click("DropDownItem1", "ItemSelected");
        Assert.Equal(0, LevelBox.Instance.dropDownMenu.Index);
        // On normal, all seven levels of chapter 1 are open and level 5 shows its three stars.
        Assert.Equal("OOOOO*3OO", Levels(1));
        Assert.False(LevelBox.Instance.dropDownBg.activeSelf);

        // A 9-pixel leftward drag leaves the page in place while a 10-pixel one turns it, so the
        // threshold lies between the two.
        Swipe(runner, 500, 491);
        Assert.Equal(1, LevelBox.Instance.CurrentSelectChapter);
        Swipe(runner, 500, 490);
        Assert.Equal(2, LevelBox.Instance.CurrentSelectChapter);

        runner.Click("LevelBox", "RightOnClick");
        Assert.Equal(3, LevelBox.Instance.CurrentSelectChapter);
        // Chapter 3 has no unlocked difficulty in this save, which gives index -1 and an
        // all-locked page.
        Assert.Equal(-1, LevelBox.Instance.dropDownMenu.Index);
        Assert.Equal("LLLLLLL", Levels(3));
        Assert.False(LevelBox.Instance.btnRight.activeSelf);
        // Dragging 200 pixels to the right goes back one chapter.
        Swipe(runner, 300, 500);
        Assert.Equal(2, LevelBox.Instance.CurrentSelectChapter);
    }

    [Fact]
    public void ALevelsInformationShowsItsRewardsAndRequirementsAndOpensUpgradeAndWeapons()
    {
        GameRunner runner = StartWithProgress();
        runner.Click("HomeBox", "LevelOnClick");
        // '#2' picks the second object with that name, here chapter 2's item. Level 3 there is
        // locked, so the click leaves the map open.
        runner.Click("LevelItem3#2", "LevelOnClick");
        Assert.Equal(UIBoxType.LevelBox, UIManager.Instance.CurrentUIBoxType);

        runner.Click("LevelItem2#2", "LevelOnClick");

        Assert.Equal(UIBoxType.LevelInfoBox, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        Assert.Contains("titleText: 第二章", screen);
        Assert.Contains("levelText: 第2关", screen);
        Assert.Contains("difficultText: 难度：普通", screen);
        Assert.Contains("rewardSprite0 <" + PropData.Instance.GetIconName(1) + ">", screen);
        Assert.Contains("rewardBgSprite0 <prop_normal_bg>", screen);
        // The third reward's frame is named from the lower-cased quality of prop 8, so the sprite
        // names and PropData must agree.
        Assert.Contains("rewardBgSprite2 <prop_" + PropData.Instance.GetPropQualityType(8).ToString().ToLower() + "_bg>", screen);
        Assert.Contains("commendSprite1 <gun_21>", screen);
        Assert.Contains("commendText1: " + GunData.Instance.GetGunTypeName(21), screen);
        // A required level of 9 against the gun's level 1 turns the first slot's level text red
        // and shows its red upgrade button.
        Assert.Contains("recommendLevelText: 关卡所需等级：9", screen);
        Assert.Contains("gunLevelText: 目前等级：1", screen);
        Assert.Contains("levelSprite <2-2>", screen);
        LevelInfoBox box = LevelInfoBox.Instance;
        Assert.Equal(Color.red, box.levelTextArr[0].FontColorTop);
        Assert.True(box.btnRedArr[0].activeSelf && !box.btnGreenArr[0].activeSelf);
        // With one gun equipped, the second weapon slot is hidden and btnAdd leads to the weapon
        // box.
        Assert.False(box.weaponItem2.activeSelf);

        runner.Click("btnAdd", "AddWeaponOnClick");
        Assert.Equal(UIBoxType.WeaponBox, UIManager.Instance.CurrentUIBoxType);
        // Escape returns from the weapon box to the level info, where the red upgrade button is
        // clicked next.
        runner.Key(KeyCode.Escape);
        runner.Click("btnRed", "LeftUpgradeOnClick");
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);
        // Gun 11 is the gun in the first slot, so the upgrade box opens on it.
        Assert.Equal(11, UpgradeBox.Instance.CurGunId);
    }

    [Fact]
    public void WithTwoGunsTheSecondSlotShowsInGreenAndItsUpgradeOpensOnIt()
    {
        GameRunner runner = StartWithProgress(data =>
        {
            // Owning and equipping guns 11 and 21 fills both slots. Gun 21 is at level 10 here,
            // which meets the required 9.
            data.SetHaveGunStr("11|21");
            data.SetWeaponEquipStr("11|21");
        });
        runner.Click("HomeBox", "LevelOnClick");
        runner.Click("LevelItem2#2", "LevelOnClick");

        LevelInfoBox box = LevelInfoBox.Instance;
        Assert.True(box.weaponItem2.activeSelf);
        Assert.False(box.btnAdd.activeSelf);
        Assert.Equal("目前等级：10", box.levelTextArr[1].text);
        // Met requirements are drawn in this green (108, 144, 26), while the unmet one in slot 1
        // stays red.
        Assert.Equal(new Color(108 / 255f, 144 / 255f, 26 / 255f), box.levelTextArr[1].FontColorTop);
        Assert.Equal(Color.red, box.levelTextArr[0].FontColorTop);

        runner.Click("btnGreen", "RightUpgradeOnClick");
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Equal(21, UpgradeBox.Instance.CurGunId);
    }

    [Fact]
    public void StartingALevelSavesTheChoiceLoadsItsSceneAndShowsTheHud()
    {
        GameRunner runner = StartWithProgress();

        StartChapterOneLevel(runner, 2);

        // A new PlayerData is used instead of the running instance, so these checks read the
        // stored choice.
        PlayerData saved = new PlayerData();
        Assert.Equal(2, saved.GetCurrentSelectLevel());
        Assert.Equal(1, saved.GetCurrentSelectChapter());
        Assert.Equal(2, saved.GetCurrentSelectDifficulty());
        // Key 212 is hard, chapter 1, level 2, and the active scene must be the one that row
        // names.
        Assert.Equal(LevelData.Instance.GetSceneName(LevelData.Instance.GetId(212)), SceneManager.GetActiveScene().name);
        Assert.Empty(EngineLoop.Exceptions);
        string screen = runner.Show();
        Assert.Contains("[GamePlayerUI]", screen);
        Assert.Contains("hpSprite <hp_bar> 100%", screen);
        Assert.Contains("bulletCountText: 8/192", screen);
        Assert.Contains("missionText: " + MissionData.Instance.GetMissionDesc(1), screen);
        Assert.Contains("currentGunIcon <" + GunData.Instance.GetIconName(11) + ">", screen);

        // Running frames lets the level spawn its first zombies, and those frames must raise no
        // engine exceptions.
        runner.Frames(60);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ZombieItem>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void APauseHoldsTheLevelAndItsBoxResumesOrQuitsToHome()
    {
        GameRunner runner = StartWithProgress();
        StartChapterOneLevel(runner, 1);
        runner.Frames(60);
        Transform zombie = UnityEngine.Object.FindObjectsOfType<ZombieItem>()[0].transform;

        runner.Click("GamePlayerUI", "PauseOnClick");
        // The position just after the pause click is the reference, and 30 paused frames must
        // leave it unchanged.
        Vector3 held = zombie.position;
        runner.Frames(30);
        Assert.True(GameData.Instance.IsPause);
        Assert.Equal(held, zombie.position);
        Assert.Contains("[PauseBox]", runner.Show());
        Assert.DoesNotContain("[GamePlayerUI]", runner.Show());

        runner.Click("PauseBox", "ResumeOnClick");
        runner.Frames(30);
        Assert.False(GameData.Instance.IsPause);
        // After resuming, the same zombie has moved, which shows that frames are applied again.
        Assert.NotEqual(held, zombie.position);
        Assert.Contains("[GamePlayerUI]", runner.Show());
        Assert.DoesNotContain("[PauseBox]", runner.Show());

        runner.Click("GamePlayerUI", "PauseOnClick");
        // Even with FirstShowBox set to LevelBox, quitting through the pause box lands on HomeBox,
        // as the asserts below require.
        Global.FirstShowBox = UIBoxType.LevelBox;
        runner.Click("PauseBox", "HomeOnClick");
        Assert.Equal("UIScene", SceneManager.GetActiveScene().name);
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("[HomeBox]", runner.Show());
    }

    [Fact]
    public void AProtectLevelStartsWithTheNpcAtItsPointAndTheTimeOnTheHud()
    {
        // On a device whose culture writes a decimal comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so the NPC's point must still come out as 2.13; the
        // old culture is put back at the end.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        GameRunner runner = StartWithProgress();
        runner.Click("HomeBox", "LevelOnClick");
        // This is chapter 1, normal, level 5, the level this save has cleared with three stars and
        // a protect mission.
        runner.Click("LevelBox", "LeftOnClick");
        runner.Click("LevelBox", "DropDownOnDown");
        runner.Click("DropDownItem1", "ItemSelected");
        runner.Click("LevelItem5", "LevelOnClick");
        runner.Click("LevelInfoBox", "StarGameOnClick");

        Assert.Empty(EngineLoop.Exceptions);
        Assert.Equal(MissionType.Protect, GameData.Instance.missionType);
        Assert.True(NpcController.Instance.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(3f, -2.13f, 2f), NpcController.Instance.transform.position);
        Assert.Equal(100f, NpcController.Instance.Hp);
        Assert.Contains("missionText: 保护队友", runner.Show());
        CultureInfo.CurrentCulture = culture;
    }
}
