/*
 * Drives the armory, the upgrade screen and gun swapping through the UI runner, checking the save
 * after each click. The local Start seeds the owned and equipped guns as '|'-separated id strings,
 * along with coins and jewels. OpenArmory takes the path from home through the bag to the armory.
 * Clicks on numbered tabs and gun rows select what the buy, equip and upgrade buttons act on, so
 * their order matters.
 */
using System.Collections.Generic;
using PayBuild;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// The tutorial is off, and the owned and equipped guns are given as '|'-separated ids, so each
    /// test starts from a known loadout and purse.
    /// </summary>
    private static GameRunner Start(string haveGun, string weaponEquip, int coin, int jewel)
    {
        return TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetHaveGunStr(haveGun);
            data.SetWeaponEquipStr(weaponEquip);
            data.SetPropCount(PropType.Coin, coin);
            data.SetPropCount(PropType.Jewel, jewel);
        });
    }

    /// <summary>
    /// Home, the bag, and the armory button of its loadout page.
    /// </summary>
    private static void OpenArmory(GameRunner runner)
    {
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("EquipBox", "WeaponOnClick");
        Assert.Equal(UIBoxType.WeaponBox, UIManager.Instance.CurrentUIBoxType);
    }

    private static int AchievementCount(AchievementType type)
    {
        // The achievement counts are stored by position, one below the enum value, so the type is
        // shifted before lookup.
        return PlayerData.Instance.GetAchievementCurrentCount((int)type - 1);
    }

    [Fact]
    public void TheArmoryShowsGunClassTabsAndEachGunsNamePriceLevelAndStats()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        runner.Click("HomeBox", "LevelOnClick");
        runner.Click("LevelItem1", "LevelOnClick");
        // The armory can also open from the level screen's add-weapon button.
        runner.Click("btnAdd", "AddWeaponOnClick");
        Assert.Equal(UIBoxType.WeaponBox, UIManager.Instance.CurrentUIBoxType);

        string screen = runner.Show().Replace("\r", "");
        // Exactly five class tabs, in this order, and no sixth. The selection opens on gun 11 with
        // its current/max stats.
        Assert.Contains("[WeaponBox]\n  titleText: 手枪\n  titleText: 冲锋枪\n  titleText: 步枪\n  titleText: 霰弹枪\n  titleText: 机枪\n", screen);
        Assert.Null(GameRunner.Find("TabItem#6"));
        Assert.Contains("nameText: 手枪一型", screen);
        Assert.Contains("iconSprite <coin>", screen);
        Assert.Contains("countText: 1000", screen);
        Assert.Contains("levelText: 等级: 1/31", screen);
        Assert.Contains("damageValueText: 20.00/32.21", screen);
        Assert.Contains("shootingSpeedValueText: 0.40/0.33", screen);
        Assert.Contains("clipSizeValueText: 8/13", screen);
        Assert.Contains("reloadSpeedValueText: 1.20/0.93", screen);
        Assert.Contains("stabilityValueText: 3.00/3.83", screen);
        Assert.Contains("shootingDistanceValueText: 15.00/19.14", screen);
        Assert.NotNull(GameRunner.Find("BtnHaveEquip"));
        Assert.NotNull(GameRunner.Find("UIGun11"));

        // The third class tab, second gun: a jewel-priced gun not owned, so Buy shows in place of
        // Equip, and the previous gun's model is gone.
        runner.Click("TabItem#3", "TabOnClick");
        runner.Click("GunItem#2", "GunOnClick");
        screen = runner.Show();
        Assert.Contains("iconSprite <gun_31>", screen);
        Assert.Contains("nameText: 步枪二型", screen);
        Assert.Contains("iconSprite <jewel>", screen);
        Assert.Contains("countText: 200", screen);
        Assert.Contains("levelText: 等级: 25/55", screen);
        Assert.DoesNotContain("手枪一型", screen);
        Assert.NotNull(GameRunner.Find("BtnBuy"));
        Assert.NotNull(GameRunner.Find("UIGun32"));
        Assert.Null(GameRunner.Find("UIGun11"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BuyingAGunTakesItsPriceInCoinsOrJewelsAndCountsForGunCountOrOffersAPack()
    {
        // 6000 coins and 150 jewels, owning only gun 11.
        GameRunner runner = Start("11", "11", 6000, 150);
        OpenArmory(runner);

        // The second pistol costs 5000 coins: 6000 becomes 1000. It becomes owned, the button
        // turns to Equip, and the gun-count achievement reaches 1.
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("BtnBuy", "BuyOnClick");
        Assert.Equal(1000, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Equal(new List<int> { 11, 12 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.NotNull(GameRunner.Find("BtnEquip"));
        Assert.Equal(1, AchievementCount(AchievementType.Gun_Count));

        // The second gun of class 2 is gun 22 at 100 jewels: 150 becomes 50, and the coins are
        // untouched.
        runner.Click("TabItem#2", "TabOnClick");
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("BtnBuy", "BuyOnClick");
        Assert.Equal(50, PlayerData.Instance.GetPropCount(PropType.Jewel));
        Assert.Equal(1000, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Equal(new List<int> { 11, 12, 22 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.Equal(2, AchievementCount(AchievementType.Gun_Count));

        // Gun 21 costs 10000 coins: with 1000 nothing is taken and the coin pack is offered.
        runner.Click("GunItem#1", "GunOnClick");
        runner.Click("BtnBuy", "BuyOnClick");
        // A failed buy opens the coin pack and leaves the counts, the gun list and the achievement
        // as they were.
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("titleText: 金币礼包", runner.Show());
        Assert.Equal(1000, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Equal(50, PlayerData.Instance.GetPropCount(PropType.Jewel));
        Assert.Equal(new List<int> { 11, 12, 22 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.Equal(2, AchievementCount(AchievementType.Gun_Count));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquippingAddsASecondGunAThirdReplacesTheOnePickedAndTheLoadoutSwapsThem()
    {
        // Owns 11, 12 and 22, with only 11 equipped.
        GameRunner runner = Start("11|12|22", "11", 0, 0);
        OpenArmory(runner);

        // With one gun equipped, equipping gun 12 fills the second slot directly.
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("BtnEquip", "EquiOnClick");
        Assert.Equal(new List<int> { 11, 12 }, PlayerData.Instance.GetWeaponEquip());
        Assert.NotNull(GameRunner.Find("BtnHaveEquip"));

        runner.Click("TabItem#2", "TabOnClick");
        // With both slots full, equipping 22 opens the swap box listing the two equipped guns, and
        // turns the gun camera off while it is open.
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("BtnEquip", "EquiOnClick");
        Assert.Equal(UIBoxType.SwitchGunBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("[SwitchGunBox]\n  iconSprite <gun_11>\n  nameText: 手枪一型\n  iconSprite <gun_12>\n  nameText: 手枪二型\n", runner.Show().Replace("\r", ""));
        Assert.False(GunCameraManager.Instance.gameObject.activeSelf);

        // Row 1 is the second slot, so 12 is replaced: {11, 22}. The armory returns with the
        // camera back on.
        runner.Click("GunItem1", "GunOnClick");
        Assert.Equal(new List<int> { 11, 22 }, PlayerData.Instance.GetWeaponEquip());
        Assert.Equal(UIBoxType.WeaponBox, UIManager.Instance.CurrentUIBoxType);
        Assert.True(GunCameraManager.Instance.gameObject.activeSelf);
        Assert.NotNull(GameRunner.Find("BtnHaveEquip"));

        runner.Click("PropertyBox", "BackOnClick");
        // The loadout's switch button swaps the two slots, and the shown gun follows the new first
        // slot.
        runner.Click("btnSwitch", "SwitchOnClick");
        Assert.Equal(new List<int> { 22, 11 }, PlayerData.Instance.GetWeaponEquip());
        Assert.Contains("nameText: 冲锋枪二型", runner.Show());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void UpgradingAPartTakesTheShownPriceAndRaisesItsLevelUpToFull()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Gun 11's first part starts at level 3 of 5, and the other five at 0.
            data.SetGunPartsLevel(11, new[] { 3, 0, 0, 0, 0, 0 });
        });
        OpenArmory(runner);
        runner.Click("WeaponBox", "UpgradeOnClick");
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        // The prices shown for raising the first part from 3 to 4.
        Assert.Contains("coinText: 400", screen);
        Assert.Contains("jewelText: 4", screen);

        // The coin price is taken from the starting 2000. The gun level becomes 5, which matches
        // one plus the sum of part levels: 1 + 4.
        runner.Click("BtnCoin", "CoinUpgradeOnClick");
        Assert.Equal(2000 - 400, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Equal(new[] { 4, 0, 0, 0, 0, 0 }, PlayerData.Instance.GetGunPartsLevel(11));
        Assert.Equal(5, PlayerData.Instance.GetGunLevel(11));
        screen = runner.Show();
        Assert.Contains("levelText: 4/5", screen);
        Assert.Contains("curValueText: 29.28", screen);
        Assert.Contains("nextValueText: 32.21", screen);
        // The jewel price for the last step rises to 5.
        Assert.Contains("jewelText: 5", screen);

        // Paid in jewels from the starting 50. The part reaches 5, and the two upgrades count 2
        // toward the achievement.
        runner.Click("BtnJewel", "JewelUpgradeOnClick");
        Assert.Equal(50 - 5, PlayerData.Instance.GetPropCount(PropType.Jewel));
        Assert.Equal(new[] { 5, 0, 0, 0, 0, 0 }, PlayerData.Instance.GetGunPartsLevel(11));
        Assert.Equal(2, AchievementCount(AchievementType.Upgrade_Count));
        // At full level both buy buttons give way to the full marker.
        Assert.NotNull(GameRunner.Find("BtnFull"));
        Assert.Null(GameRunner.Find("BtnCoin"));
        Assert.Null(GameRunner.Find("BtnJewel"));
        Assert.Contains("curValueText: 32.21", runner.Show());

        // Back in the armory, gun 11 now reads level 6 of 31: one plus its part levels, out of 1 +
        // 6 × 5. Its damage is at its maximum.
        runner.Click("PropertyBox", "BackOnClick");
        runner.Click("GunItem#1", "GunOnClick");
        screen = runner.Show();
        Assert.Contains("levelText: 等级: 6/31", screen);
        Assert.Contains("damageValueText: 32.21/32.21", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OneKeyFullLevelOffersItsPackAndUnpaidChangesNothing()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        OpenArmory(runner);
        runner.Click("WeaponBox", "UpgradeOnClick");

        // One-key full level is sold for money, so it opens a pack naming the gun being upgraded.
        runner.Click("BtnOneKey", "OneKeyFullLevelOnClick");
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        Assert.Contains("titleText: 一键满级", screen);
        Assert.Contains("gunNameText: 手枪一型", screen);

        // Unpaid, every part stays at 0, the flag stays false, and the pack stays open.
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, PlayerData.Instance.GetGunPartsLevel(11));
        Assert.False(PlayerData.Instance.GetOneKeyFullLevel());
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);

        PayBuildPayManage.NextResult = "Success";
        // Paid, all six parts go to 5, the gun reaches its maximum level, and the screen swaps the
        // one-key button for the full marker.
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5 }, PlayerData.Instance.GetGunPartsLevel(11));
        Assert.Equal(PlayerData.Instance.GetMaxGunLevel(11), PlayerData.Instance.GetGunLevel(11));
        Assert.Equal(1, AchievementCount(AchievementType.FullLevel_Count));
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.NotNull(GameRunner.Find("BtnFull"));
        Assert.Null(GameRunner.Find("BtnOneKey"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquipOnTheUpgradeScreenLeavesTheOnlyEquippedGunAddsASecondAndSwapsForAThird()
    {
        // The upgrade screen opens on the first owned gun, 11, which is the one equipped.
        GameRunner runner = Start("11|12|21", "11", 2000, 0);
        OpenArmory(runner);
        runner.Click("WeaponBox", "UpgradeOnClick");
        // Equipping the only equipped gun changes nothing and raises nothing.
        runner.Click("UpgradeBox", "EquiOnClick");
        Assert.Equal(new List<int> { 11 }, PlayerData.Instance.GetWeaponEquip());
        Assert.Empty(EngineLoop.Exceptions);
        runner.Click("BtnCoin", "CoinUpgradeOnClick");
        // The upgrade screen then still acts on gun 11.
        Assert.Equal(1, PlayerData.Instance.GetGunPartsLevel(11)[0]);

        // The upgrade screen's tabs, one for each owned gun, come after the armory's five.
        runner.Click("TabItem#7", "TabOnClick");
        // Tab 7 is the second owned gun, 12. With one slot free it is added without the swap box.
        runner.Click("UpgradeBox", "EquiOnClick");
        Assert.Equal(new List<int> { 11, 12 }, PlayerData.Instance.GetWeaponEquip());
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);

        // Tab 8 is gun 21. Both slots are taken, so the swap box opens.
        runner.Click("TabItem#8", "TabOnClick");
        runner.Click("UpgradeBox", "EquiOnClick");
        Assert.Contains("[SwitchGunBox]\n  iconSprite <gun_11>\n  nameText: 手枪一型\n  iconSprite <gun_12>\n", runner.Show().Replace("\r", ""));
        // Row 0 is the first slot: 11 is replaced, giving {21, 12}.
        runner.Click("GunItem0", "GunOnClick");
        Assert.Equal(new List<int> { 21, 12 }, PlayerData.Instance.GetWeaponEquip());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheBagsGunPageKeepsShowingItsGunWhenAnotherGunIsUpgraded()
    {
        // Owns 11 and 12. The bag's gun page is opened on gun 12 before going to the upgrade
        // screen.
        GameRunner runner = Start("11|12", "11", 2000, 0);
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("GunTabItem", "TabOnClick");
        runner.Click("GunItem#2", "GunOnClick");
        runner.Click("GunBox", "WeaponOnClick");
        runner.Click("WeaponBox", "UpgradeOnClick");
        // The upgrade screen opens on the first owned gun, 11, not on the gun the bag page shows.
        Assert.Equal(11, UpgradeBox.Instance.CurGunId);

        runner.Click("BtnCoin", "CoinUpgradeOnClick");
        Assert.Equal(1, PlayerData.Instance.GetGunPartsLevel(11)[0]);
        // After gun 11 is upgraded, the bag page still shows gun 12's level, not gun 11's.
        Assert.Equal("等级: 5/35", TestGame.Box<GunBox>("GunBox").gunDetailBox.levelText.text);
    }
}
