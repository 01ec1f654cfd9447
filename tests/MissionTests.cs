/*
 * Tests the daily and achievement missions: how they are listed, how they count, how rewards are
 * claimed and how the daily state resets. StartWith writes a save past the tutorial whose 24
 * achievement slots each hold a row id, a count and a finish state. It lets the test edit those
 * arrays and dates the daily counts today so they are kept. Slot maps an AchievementType to its
 * index in those arrays, and AchievementIdsTopDown reads the drawn list as ids from top to bottom
 * so ordering can be checked. Counts are raised either through the menus or by calling the check
 * managers directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// A save past the tutorial whose 24 achievement slots hold the first row of each kind with no
    /// progress, changed by slots(ids, counts, finishStates), and today's daily counts.
    /// </summary>
    private static GameRunner StartWith(Action<int[], int[], int[]> slots, int[] dailyCounts)
    {
        return TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Rows come three to a kind, so slot i starts at row 3*i + 1: slot 0 at 1 and slot 22
            // at 67.
            int[] ids = Enumerable.Range(0, 24).Select(i => 3 * i + 1).ToArray();
            int[] counts = new int[24];
            int[] finishStates = new int[24];
            // The test edits the arrays in place before they are saved.
            slots(ids, counts, finishStates);
            data.SetAchievementCurrentId(ids);
            data.SetAchievementCurrentCount(counts);
            data.SetAchievementFinishState(finishStates);
            // Today's date keeps the daily counts from being zeroed at start, which the new-day
            // test below relies on.
            data.SetDailyDateTime(DateTime.Now.ToString());
            data.SetDailyCurrentCount(dailyCounts);
            data.SetDailyCurrentState(new int[5]);
        });
    }

    private static int Slot(AchievementType type)
    {
        // A slot is the AchievementType value minus one; Upgrade_Count sits at slot 22, whose
        // first row is 67.
        return (int)type - 1;
    }

    private static int[] AchievementIdsTopDown()
    {
        return TestGame.Box<MissionBox>("MissionBox").achievementItemContainer.GetComponentsInChildren<AchievementItem>()
            .OrderByDescending(item => item.transform.localPosition.y).Select(item => item.id).ToArray();
    }

    [Fact]
    public void MissionsListTheDailyAndAchievementTabsClaimableFirstAndHomeShowsTheDot()
    {
        // Ten upgrades meet the 10 that the first upgrade row asks for, so that row is claimable:
        // the home menu shows its dot and the list puts row 67 first.
        GameRunner runner = StartWith((ids, counts, finish) => counts[Slot(AchievementType.Upgrade_Count)] = 10, new int[5]);
        Assert.True(TestGame.Box<HomeBox>("HomeBox").tipSprite.activeSelf);

        runner.Click("HomeBox", "MissionOnClick");
        string screen = runner.Show();
        Assert.Contains("[MissionBox]", screen);
        // The daily tab opens first. Carriage returns are removed before the multi-line text is
        // matched.
        Assert.Contains("descText: 击杀50只僵尸\n  progressText: 0/50\n  iconSprite <coin>\n  bgSprite <prop_normal_bg>\n  countText: 500", screen.Replace("\r", ""));
        Assert.Contains("descText: 消耗200发子弹", screen);
        // Daily items have no title line, which tells the two tabs apart.
        Assert.DoesNotContain("titleText:", screen);

        runner.Click("AchievementTabItem", "TabOnClick");
        screen = runner.Show().Replace("\r", "");
        // Each of the 24 slots starts at level 1 of its kind.
        Assert.Equal(24, screen.Split('\n').Count(line => line.StartsWith("  titleText: ") && line.Contains(" Lv.1")));
        Assert.Contains("titleText: 改装师 Lv.1\n  descText: 累计升级配件10次", screen);
        Assert.Contains("progressText: 0/100", screen);
        // A reward of a thousand is written as 1千.
        Assert.Contains("countText: 1千", screen);
        Assert.DoesNotContain("击杀50只僵尸", screen);
        int[] order = Enumerable.Range(0, 24).Select(i => 3 * i + 1).Where(id => id != 67).Prepend(67).ToArray();
        Assert.Equal(order, AchievementIdsTopDown());

        runner.Click("DailyTabItem", "TabOnClick");
        screen = runner.Show();
        Assert.Contains("descText: 击杀50只僵尸", screen);
        Assert.DoesNotContain("titleText:", screen);
    }

    [Fact]
    public void MenusAndLevelsRaiseTheAchievementAndDailyCounts()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetPropCount(PropType.Coin, 100000);
            data.SetPropCount(PropType.Jewel, 1000);
        });
        PlayerData data = PlayerData.Instance;

        // Two level ends, as GameManager.GameEnd reports them (the level flow is not driven here).
        foreach (int kills in new[] { 5, 7 })
        {
            // Kills of 5 and 7 add up to 12 in both counters. The head-shot achievement counts
            // within one game and keeps 6, while the daily sums 4 + 6 = 10.
            AchievementCheckManager.Instance.Check(AchievementType.Kill_Count, kills);
            AchievementCheckManager.Instance.Check(AchievementType.HeadShoot_Count, kills - 1);
            DailyCheckManager.Instance.Check(DailyType.Kill_Count, kills);
            DailyCheckManager.Instance.Check(DailyType.HeadShoot_Count, kills - 1);
        }

        runner.Click("HomeBox", "ShopOnClick");
        runner.Click("GiftTabItem", "TabOnClick");
        int grenades = data.GetPropCount(PropType.HighExplosivegGrenade_Normal);
        // The second item of the gift tab adds grenades, and the same number must reach the
        // Prop_Count achievement.
        runner.Click("ShopItem#2", "BuyOnClick");
        int gained = data.GetPropCount(PropType.HighExplosivegGrenade_Normal) - grenades;
        Assert.True(gained > 0);
        runner.Key(KeyCode.Escape);

        runner.Click("HomeBox", "LevelOnClick");
        runner.Click("LevelItem1", "LevelOnClick");
        runner.Click("LevelInfoBox", "AddWeaponOnClick");
        // Buying the second gun counts one gun, and the two coin upgrades count two upgrades.
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("WeaponBox", "BuyOnClick");
        runner.Click("WeaponBox", "UpgradeOnClick");
        runner.Click("UpgradeBox", "CoinUpgradeOnClick");
        runner.Click("UpgradeBox", "CoinUpgradeOnClick");

        Assert.Equal(12, data.GetAchievementCurrentCount(Slot(AchievementType.Kill_Count)));
        Assert.Equal(6, data.GetAchievementCurrentCount(Slot(AchievementType.HeadShoot_Count)));
        Assert.Equal(gained, data.GetAchievementCurrentCount(Slot(AchievementType.Prop_Count)));
        Assert.Equal(1, data.GetAchievementCurrentCount(Slot(AchievementType.Gun_Count)));
        Assert.Equal(2, data.GetAchievementCurrentCount(Slot(AchievementType.Upgrade_Count)));
        // Only the first two daily kinds moved, kills and head shots.
        Assert.Equal(new[] { 12, 10, 0, 0, 0 }, data.GetDailyCurrentCount());
    }

    [Fact]
    public void ClaimingAnAchievementAddsItsRewardsAndMovesTheSlotOnUntilItIsFinished()
    {
        GameRunner runner = StartWith((ids, counts, finish) =>
        {
            // Kills sit at row 3, the last kill row, with 2000; head shots at row 16 with 10;
            // upgrades at row 67 with 12. Each of the three is claimable.
            ids[Slot(AchievementType.Kill_Count)] = 3;
            counts[Slot(AchievementType.Kill_Count)] = 2000;
            ids[Slot(AchievementType.HeadShoot_Count)] = 16;
            counts[Slot(AchievementType.HeadShoot_Count)] = 10;
            ids[Slot(AchievementType.Upgrade_Count)] = 67;
            counts[Slot(AchievementType.Upgrade_Count)] = 12;
        }, new int[5]);
        PlayerData data = PlayerData.Instance;
        int coins = data.GetPropCount(PropType.Coin);
        int jewels = data.GetPropCount(PropType.Jewel);
        runner.Click("HomeBox", "MissionOnClick");
        runner.Click("AchievementTabItem", "TabOnClick");

        for (int i = 0; i < 3; i++)
        {
            runner.Click("BtnContent", "GetOnClick");
        }
        // After the three claims, no claim button is left and the runner throws.
        Assert.Throws<ArgumentException>(() => runner.Click("BtnContent", "GetOnClick"));

        // Together, the three rows reward 7000 coins, 50 jewels and one of prop 36.
        Assert.Equal(coins + 5000 + 1000 + 1000, data.GetPropCount(PropType.Coin));
        Assert.Equal(jewels + 50, data.GetPropCount(PropType.Jewel));
        Assert.Equal(1, data.GetPropCount((PropType)36));
        // The last kill row is marked finished, while the other two slots move on to their next
        // row.
        Assert.Equal(1, data.GetAchievementFinishState(Slot(AchievementType.Kill_Count)));
        Assert.Equal(17, data.GetAchievementCurrentId()[Slot(AchievementType.HeadShoot_Count)]);
        Assert.Equal(68, data.GetAchievementCurrentId()[Slot(AchievementType.Upgrade_Count)]);
        string screen = runner.Show();
        // The head-shot count is per game and restarts at 0, while the upgrade count is a running
        // total and carries 12 into level 2.
        Assert.Contains("titleText: 神枪手 Lv.2\n  descText: 在一局中爆头30次\n  progressText: 0/30", screen.Replace("\r", ""));
        Assert.Contains("titleText: 改装师 Lv.2\n  descText: 累计升级配件50次\n  progressText: 12/50", screen.Replace("\r", ""));
        AchievementItem finished = TestGame.Box<MissionBox>("MissionBox").achievementItemContainer.GetComponentsInChildren<AchievementItem>()[0];
        Assert.True(finished.FinishContent.activeSelf);
        // The finished row sorts to the bottom of the list.
        Assert.Equal(3, AchievementIdsTopDown().Last());

        AchievementCheckManager.Instance.Check(AchievementType.Kill_Count, 5);
        // A finished slot ignores further checks.
        Assert.Equal(2000, data.GetAchievementCurrentCount(Slot(AchievementType.Kill_Count)));
    }

    [Fact]
    public void ClaimingADailyMissionAddsItsRewardAndShowsItClaimed()
    {
        // A daily kill count of 50 meets its target of 50, so the home dot shows and one claim is
        // possible.
        GameRunner runner = StartWith((ids, counts, finish) => { }, new[] { 50, 0, 0, 0, 0 });
        PlayerData data = PlayerData.Instance;
        int coins = data.GetPropCount(PropType.Coin);
        Assert.True(TestGame.Box<HomeBox>("HomeBox").tipSprite.activeSelf);
        runner.Click("HomeBox", "MissionOnClick");

        runner.Click("BtnContent", "GetOnClick");

        Assert.Equal(coins + 500, data.GetPropCount(PropType.Coin));
        // State 1 marks the first daily mission as claimed, and a second claim is refused.
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, data.GetDailyCurrentState());
        DailyItem item = TestGame.Box<MissionBox>("MissionBox").dailyItemContainer.GetComponentsInChildren<DailyItem>()[0];
        Assert.True(item.FinishContent.activeSelf);
        Assert.False(item.BtnContent.activeSelf);
        Assert.False(TestGame.Box<HomeBox>("HomeBox").tipSprite.activeSelf);
        Assert.Throws<ArgumentException>(() => runner.Click("BtnContent", "GetOnClick"));
    }

    [Fact]
    public void ANewDayZeroesTheDailyCountsAndStatesAndTheSameDayKeepsThem()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Yesterday's date makes the start zero all five counts and states and store today's
            // date.
            data.SetDailyDateTime(DateTime.Now.AddDays(-1).ToString());
            data.SetDailyCurrentCount(new[] { 50, 20, 3, 1, 200 });
            data.SetDailyCurrentState(new[] { 1, 1, 0, 0, 0 });
        });

        Assert.Equal(new int[5], PlayerData.Instance.GetDailyCurrentCount());
        Assert.Equal(new int[5], PlayerData.Instance.GetDailyCurrentState());
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerData.Instance.GetDailyDateTime()).Date);
        runner.Click("HomeBox", "MissionOnClick");
        Assert.Contains("progressText: 0/50", runner.Show());

        DailyCheckManager.Instance.Check(DailyType.Kill_Count, 5);
        // Restarting on the same day keeps the count of 5.
        runner = TestGame.Restart(runner);
        Assert.Equal(new[] { 5, 0, 0, 0, 0 }, PlayerData.Instance.GetDailyCurrentCount());
    }

    /// <summary>
    /// A finished slot counts no more, and the other slots go on counting, the first one too.
    /// </summary>
    [Fact]
    public void AFinishedSlotStopsCountingAndTheOthersGoOn()
    {
        StartWith((ids, counts, finish) =>
        {
            // Row 66 is the last gun row, and it is stored finished at 9.
            ids[Slot(AchievementType.Gun_Count)] = 66;
            counts[Slot(AchievementType.Gun_Count)] = 9;
            finish[Slot(AchievementType.Gun_Count)] = 1;
        }, new int[5]);

        AchievementCheckManager.Instance.Check(AchievementType.Gun_Count, 1);
        AchievementCheckManager.Instance.Check(AchievementType.Kill_Count, 5);
        AchievementCheckManager.Instance.Check(AchievementType.Upgrade_Count, 2);

        Assert.Equal(9, PlayerData.Instance.GetAchievementCurrentCount(Slot(AchievementType.Gun_Count)));
        Assert.Equal(5, PlayerData.Instance.GetAchievementCurrentCount(Slot(AchievementType.Kill_Count)));
        Assert.Equal(2, PlayerData.Instance.GetAchievementCurrentCount(Slot(AchievementType.Upgrade_Count)));
    }
}
