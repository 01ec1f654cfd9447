/*
 * Drives the bag and loadout screens end to end. Each test starts a game from seeded save data
 * through TestGame and presses named buttons with runner.Click(object, handler). It then checks
 * the text dump from runner.Show(), the UI box UIManager reports as current, and what PlayerData
 * holds. The helpers turn tile ids into clickable names and into screen order, reading the live
 * page each time they are called. Tests that open chests seed UnityEngine.Random just before the
 * roll so the awards are known, and every test ends by requiring EngineLoop.Exceptions to be
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BagTests
{
    /// <summary>
    /// An array argument left null means the amulet has no rows of that kind, and extraHarvest is
    /// never set here; the legend test reads all four arrays through ?? for that reason.
    /// </summary>
    private static Amulet NewAmulet(int id, int quality, int[] recovery, int[] defense, int[] plus)
    {
        return new Amulet { id = id, qualityId = quality, recoveryId = recovery, defenseId = defense, plusId = plus };
    }

    /// <summary>
    /// The name by which a click reaches the page's tile of this id ("PropItem#2").
    /// </summary>
    private static string Tile<T>(string page, Func<T, int> id, int wanted) where T : Component
    {
        // Positions follow GetComponentsInChildren order, not screen order, so the name must be
        // built after the page last changed.
        T[] items = GameRunner.Find(page).GetComponentsInChildren<T>();
        // The suffix is the 1-based position of the first tile whose id matches: with tiles 4, 8,
        // 6 and wanted 8, FindIndex gives 1 and the name is "PropItem#2". No match gives -1 and so
        // "#0".
        return typeof(T).Name + "#" + (Array.FindIndex(items, item => id(item) == wanted) + 1);
    }

    /// <summary>
    /// The ids of the page's tiles in screen order: rows top to bottom, left to right.
    /// </summary>
    private static List<int> Order<T>(string page, Func<T, int> id) where T : Component
    {
        // Higher local y sorts first because it is nearer the top. Tiles of one row must share
        // exactly the same y for the x tie-break to apply, and tiles tied on both keys keep their
        // child order since OrderBy is stable.
        return GameRunner.Find(page).GetComponentsInChildren<T>()
            .OrderBy(item => -item.transform.localPosition.y).ThenBy(item => item.transform.localPosition.x)
            .Select(id).ToList();
    }

    private static bool Active(string name)
    {
        // Only asks whether GameRunner.Find gives a non-null result for the name.
        return GameRunner.Find(name) != null;
    }

    [Fact]
    public void LoadoutShowsTheEquippedGunsPropAndAmuletAndTheAddButtonsOpenTheirPages()
    {
        // The first half uses the default save: gun 11 at level 1, no second gun tile and no prop
        // tiles, so the add buttons are shown.
        GameRunner runner = TestGame.StartWithoutTutorial();
        runner.Click("HomeBox", "EquipOnClick");
        Assert.Equal(UIBoxType.PackageBox, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        Assert.Contains("nameText: 手枪一型", screen);
        Assert.Contains("levelText: 等级: 1", screen);
        Assert.Equal("UIGun11", GameRunner.Find("modelContainer").transform.GetChild(0).name);
        Assert.False(Active("GunItem1"));
        Assert.False(Active("propItem1"));
        Assert.False(Active("propItem2"));

        // Each add button opens its own page. The test goes back to the loadout tab before each
        // press, and opening the amulet page leaves EquipBox inactive.
        runner.Click("btnAdd", "AddGunOnClick");
        Assert.True(Active("GunBox"));
        runner.Click("EquipTabItem", "TabOnClick");
        runner.Click("propBtnAdd1", "AddPropOnClick");
        Assert.True(Active("PropBox"));
        runner.Click("EquipTabItem", "TabOnClick");
        runner.Click("propBtnAdd2", "AddPartOnClick");
        Assert.True(Active("PartBox"));
        Assert.False(Active("EquipBox"));

        // A fresh game with two guns owned, 12 first in the weapon equip, cluster grenades
        // equipped as prop id 8 and a quality 2 amulet equipped.
        runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetHaveGunStr("11|12");
            data.SetWeaponEquip(new List<int> { 12, 11 });
            data.SetPropCount(PropType.ClusterGrenade_Normal, 3);
            data.SetPropEquip("8");
            data.AddAmulet(NewAmulet(1, 2, null, null, new[] { 12 }));
            data.SetAmuletEquip("1");
        });
        runner.Click("HomeBox", "EquipOnClick");
        screen = runner.Show();
        // Gun 12, first in the equip list, fills the main slot with its model. Gun 11 takes the
        // second slot, which shows a switch button in place of the add button.
        Assert.Contains("nameText: 手枪二型", screen);
        Assert.Contains("levelText: 等级: 5", screen);
        Assert.Equal("UIGun12", GameRunner.Find("modelContainer").transform.GetChild(0).name);
        Assert.Contains("nameText: 手枪一型", screen);
        Assert.True(Active("btnSwitch"));
        Assert.False(Active("btnAdd"));
        // Prop slot 1 shows the equipped grenade with its count of 3. Slot 2 shows the amulet,
        // whose quality 2 gives the rare background.
        Assert.Contains("propIconSprite1 <clustergrenade_normal>", screen);
        Assert.Contains("propCountText: x3", screen);
        Assert.Contains("propIconSprite2 <amulet>", screen);
        Assert.Contains("propBgSprite2 <prop_rare_bg>", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void GunPageListsOwnedGunsShowsTheChosenOneAndEquipsItOrOffersTheSwapUpgradeAndArmory()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Three guns owned and no weapon equip set.
            data.SetHaveGunStr("11|12|21");
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("GunTabItem", "TabOnClick");
        Assert.Equal(3, GameRunner.Find("GunBox").GetComponentsInChildren<GunItem>().Length);
        Assert.True(Active("BtnHaveEquip"));

        // The tiles are in the order the guns were bought: 11, 12, 21.
        runner.Click("GunItem#2", "GunOnClick");
        // The level is followed by a slash on this page, so a maximum is shown after it.
        Assert.Contains("levelText: 等级: 5/", runner.Show());
        runner.Click("BtnEquip", "EquipOnClick");
        // With one slot free, equipping gun 12 adds it after gun 11 instead of replacing it.
        Assert.Equal(new List<int> { 11, 12 }, PlayerData.Instance.GetWeaponEquip());
        Assert.True(Active("BtnHaveEquip"));

        runner.Click("GunItem#3", "GunOnClick");
        // Both slots are now full, so equipping gun 21 opens SwitchGunBox; closing that returns to
        // the bag.
        runner.Click("BtnEquip", "EquipOnClick");
        Assert.Equal(UIBoxType.SwitchGunBox, UIManager.Instance.CurrentUIBoxType);
        runner.Click("SwitchGunBox", "CloseOnClick");
        Assert.Equal(UIBoxType.PackageBox, UIManager.Instance.CurrentUIBoxType);

        // The upgrade page opens for the last chosen gun, 21, not for an equipped one.
        runner.Click("GunBox", "UpgradeOnClick");
        Assert.Equal(UIBoxType.UpgradeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Equal(21, UpgradeBox.Instance.CurGunId);
        // Escape leaves the upgrade page so that GunBox's armory button can be pressed next.
        runner.Key(KeyCode.Escape);
        runner.Click("GunBox", "WeaponOnClick");
        Assert.Equal(UIBoxType.WeaponBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquippingABattlePropSavesItListsItFirstAndShowsItInTheLoadout()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetHaveGunStr("11|12");
            data.SetWeaponEquip(new List<int> { 12, 11 });
            data.SetPropCount(PropType.HighExplosivegGrenade_Normal, 2);
            data.SetPropCount(PropType.ClusterGrenade_Normal, 4);
            data.SetPropCount(PropType.HighExplosivegGrenade_Epic, 1);
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("PropTabItem", "TabOnClick");
        // Screen order before anything is equipped.
        Assert.Equal(new List<int> { 4, 8, 6 }, Order<PropItem>("PropBox", item => item.propId));
        string screen = runner.Show();
        Assert.Contains("nameText: 集束手雷（普通）", screen);
        Assert.Contains("countText: x4", screen);
        // The epic high-explosive grenade's quality gives its tile the epic background.
        Assert.Contains("bgSprite <prop_epic_bg>", screen);

        runner.Click(Tile<PropItem>("PropBox", item => item.propId, 8), "ItemOnClick");
        // Clicking a tile opens the prop dialog instead of equipping the prop at once.
        Assert.Equal(UIBoxType.EquipmentPropDialog, UIManager.Instance.CurrentUIBoxType);
        screen = runner.Show();
        // The first gun, 12, does 26 damage; this grenade's X and Y are twice that.
        Assert.Contains("descText: 爆炸造成52点伤害，随后在周围连续爆炸4次，每次对新命中的僵尸造成52点伤害。", screen);
        Assert.Contains("iconSprite <clustergrenade_normal>", screen);
        Assert.Contains("nameText: 集束手雷（普通）", screen);

        runner.Click("BtnEquip", "EquipOnClick");
        Assert.Equal(UIBoxType.PackageBox, UIManager.Instance.CurrentUIBoxType);
        // The equip is saved as the prop id in string form, and prop 8 moves to the front while
        // the other two keep their order.
        Assert.Equal("8", PlayerData.Instance.GetPropEquip());
        Assert.Equal(new List<int> { 8, 4, 6 }, Order<PropItem>("PropBox", item => item.propId));
        // The name is rebuilt here because equipping changed the tile order.
        runner.Click(Tile<PropItem>("PropBox", item => item.propId, 8), "ItemOnClick");
        // An equipped prop's dialog shows BtnHaveEquip in place of BtnEquip.
        Assert.True(Active("BtnHaveEquip"));
        Assert.False(Active("BtnEquip"));
        runner.Click("EquipmentPropDialog", "CancelOnClick");

        runner.Click("EquipTabItem", "TabOnClick");
        screen = runner.Show();
        Assert.Contains("propIconSprite1 <clustergrenade_normal>", screen);
        // The loadout shows the full count of 4, not a share of it.
        Assert.Contains("propCountText: x4", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PropChestAndAmuletListsSortByQualityCountAndType()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            // Four battle props, four chest kinds and three amulets of qualities 3, 1 and 2; each
            // list is sorted on its own tab.
            data.SetGuideState(false);
            data.SetPropCount(PropType.HighExplosivegGrenade_Normal, 1);
            data.SetPropCount(PropType.ClusterGrenade_Rare, 5);
            data.SetPropCount(PropType.HighExplosivegGrenade_Epic, 3);
            data.SetPropCount(PropType.BloodBag_Normal, 2);
            data.SetPropCount(PropType.PropBox_Normal, 1);
            data.SetPropCount(PropType.PartsBox_Rare, 4);
            data.SetPropCount(PropType.BulletBox_Rare, 2);
            data.SetPropCount(PropType.MoneyBag_Normal, 3);
            data.AddAmulet(NewAmulet(1, 3, new[] { 9 }, null, null));
            data.AddAmulet(NewAmulet(2, 1, new[] { 1 }, null, null));
            data.AddAmulet(NewAmulet(3, 2, new[] { 5 }, null, null));
        });
        runner.Click("HomeBox", "EquipOnClick");

        runner.Click("PropTabItem", "TabOnClick");
        // Three sort presses give three orders, the second by ascending id. The third press
        // returns to the order the page opened with.
        Assert.Equal(new List<int> { 4, 24, 9, 6 }, Order<PropItem>("PropBox", item => item.propId));
        runner.Click("PropBox", "SortOnClick");
        Assert.Equal(new List<int> { 9, 6, 24, 4 }, Order<PropItem>("PropBox", item => item.propId));
        runner.Click("PropBox", "SortOnClick");
        Assert.Equal(new List<int> { 4, 6, 9, 24 }, Order<PropItem>("PropBox", item => item.propId));
        runner.Click("PropBox", "SortOnClick");
        Assert.Equal(new List<int> { 4, 24, 9, 6 }, Order<PropItem>("PropBox", item => item.propId));

        runner.Click("MaterialTabItem", "TabOnClick");
        // After two presses the chest list is also in ascending id order; a third press is not
        // checked here.
        Assert.Equal(new List<int> { 33, 36, 31, 41 }, Order<MaterialItem>("MaterialBox", item => item.propId));
        runner.Click("MaterialBox", "SortOnClick");
        Assert.Equal(new List<int> { 41, 33, 31, 36 }, Order<MaterialItem>("MaterialBox", item => item.propId));
        runner.Click("MaterialBox", "SortOnClick");
        Assert.Equal(new List<int> { 31, 33, 36, 41 }, Order<MaterialItem>("MaterialBox", item => item.propId));

        runner.Click("PartTabItem", "TabOnClick");
        // The list opens with 2, 3, 1, the amulets of quality 1, 2 and 3, and switches between
        // that order and ascending id.
        Assert.Equal(new List<int> { 2, 3, 1 }, Order<AmuletItem>("PartBox", item => item.amuletId));
        runner.Click("PartBox", "SortOnClick");
        Assert.Equal(new List<int> { 1, 2, 3 }, Order<AmuletItem>("PartBox", item => item.amuletId));
        runner.Click("PartBox", "SortOnClick");
        Assert.Equal(new List<int> { 2, 3, 1 }, Order<AmuletItem>("PartBox", item => item.amuletId));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OpeningChestsShowsTheirPropsAndAmuletAndKeepsThemInTheSave()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Two rare prop boxes and one normal parts box.
            data.SetPropCount(PropType.PropBox_Rare, 2);
            data.SetPropCount(PropType.PartsBox_Normal, 1);
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("MaterialTabItem", "TabOnClick");

        runner.Click(Tile<MaterialItem>("MaterialBox", item => item.propId, 37), "ItemOnClick");
        // The dialog's name confirms that material tile 37 is the rare prop box.
        Assert.Contains("nameText: 道具箱（稀有）", runner.Show());
        // Seeding right before the open sets the three awards checked below; any random draw added
        // between the seed and the roll would change them.
        UnityEngine.Random.InitState(7);
        runner.Click("MaterialDetailDialog", "OpenOnClick");
        Assert.Equal(UIBoxType.AwardPropBox, UIManager.Instance.CurrentUIBoxType);
        // One box is used up, so 2 becomes 1.
        Assert.Equal(1, PlayerData.Instance.GetPropCount(PropType.PropBox_Rare));
        string screen = runner.Show();
        Assert.Equal(3, GameRunner.Find("AwardPropBox").GetComponentsInChildren<AwardPropItem>().Length);
        Assert.Contains("iconSprite <burninggrenade_rare>", screen);
        Assert.Contains("iconSprite <magicbullet_normal>", screen);
        Assert.Contains("iconSprite <coin>", screen);
        Assert.Contains("countText: x500", screen);
        // These props start at 0 in this save, so the award gave 2 of each. Coins go from the
        // starting 2000 to 2500 with the 500 shown.
        Assert.Equal(2, PlayerData.Instance.GetPropCount(PropType.BurningGrenade_Rare));
        Assert.Equal(2, PlayerData.Instance.GetPropCount(PropType.MagicBullet_Normal));
        Assert.Equal(2500, PlayerData.Instance.GetPropCount(PropType.Coin));
        runner.Click("AwardPropBox", "GetOnClick");
        // The props it gave join the prop list.
        runner.Click("PropTabItem", "TabOnClick");
        // Prop tiles report the PropType value plus one as their propId.
        Assert.Contains(GameRunner.Find("PropBox").GetComponentsInChildren<PropItem>(), item => item.propId == (int)PropType.BurningGrenade_Rare + 1);
        runner.Click("MaterialTabItem", "TabOnClick");

        // Tile 40 is the normal parts box; it gives two awards, one of them a quality 1 amulet
        // with the normal background.
        runner.Click(Tile<MaterialItem>("MaterialBox", item => item.propId, 40), "ItemOnClick");
        runner.Click("MaterialDetailDialog", "OpenOnClick");
        screen = runner.Show();
        Assert.Equal(2, GameRunner.Find("AwardPropBox").GetComponentsInChildren<AwardPropItem>().Length);
        Assert.Contains("iconSprite <amulet>", screen);
        Assert.Contains("bgSprite <prop_normal_bg>", screen);
        // Single() also requires that the save now holds exactly one amulet.
        Amulet amulet = PlayerData.Instance.GetAmulet().Single();
        Assert.Equal(1, amulet.qualityId);
        runner.Click("AwardPropBox", "GetOnClick");

        // Restart reloads from the save, so these checks show that the chests, awards and amulet
        // were written out. Coins read 3000, 500 more than after the first chest, so the parts box
        // added another 500.
        runner = TestGame.Restart(runner);
        Assert.Equal(1, PlayerData.Instance.GetPropCount(PropType.PropBox_Rare));
        Assert.Equal(0, PlayerData.Instance.GetPropCount(PropType.PartsBox_Normal));
        Assert.Equal(2, PlayerData.Instance.GetPropCount(PropType.BurningGrenade_Rare));
        Assert.Equal(3000, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Equal(1, PlayerData.Instance.GetAmulet().Single().id);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquippingAnAmuletShowsItsQualityAndNumberedPropertiesSavesItAndShowsItInTheLoadout()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Amulet 1 has quality 1 and one plus row. Amulet 2 has quality 3 and one row in each
            // of recovery, defense and plus.
            data.AddAmulet(NewAmulet(1, 1, null, null, new[] { 1 }));
            data.AddAmulet(NewAmulet(2, 3, new[] { 9 }, new[] { 7 }, new[] { 23 }));
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("PartTabItem", "TabOnClick");
        runner.Click(Tile<AmuletItem>("PartBox", item => item.amuletId, 2), "ItemOnClick");
        Assert.Equal(UIBoxType.EquipmentAmuletDialog, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        // Quality 3 gives the epic background.
        Assert.Contains("bgSprite <prop_epic_bg>", screen);
        // One numbered line for each property row, three here, each ending in a newline.
        Assert.Contains("descText: 1、开局时血量上限提高0.15倍\n2、受到的伤害降低0.15倍\n3、使用手枪时伤害提高0.15倍\n", screen);

        runner.Click("BtnEquip", "EquipOnClick");
        Assert.Equal(UIBoxType.PackageBox, UIManager.Instance.CurrentUIBoxType);
        // The amulet equip is saved as the id in string form.
        Assert.Equal("2", PlayerData.Instance.GetAmuletEquip());
        // The equipped amulet moves to the front of the list.
        Assert.Equal(new List<int> { 2, 1 }, Order<AmuletItem>("PartBox", item => item.amuletId));
        runner.Click("EquipTabItem", "TabOnClick");
        screen = runner.Show();
        Assert.Contains("propIconSprite2 <amulet>", screen);
        Assert.Contains("propBgSprite2 <prop_epic_bg>", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SellingPickedAmuletsPaysByQualityAndRemovesThemButNotTheEquippedOne()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            // Ids 1 to 4 have qualities 1, 2, 4 and 3, and amulet 4 is equipped.
            data.SetGuideState(false);
            data.AddAmulet(NewAmulet(1, 1, new[] { 1 }, null, null));
            data.AddAmulet(NewAmulet(2, 2, new[] { 5 }, null, null));
            data.AddAmulet(NewAmulet(3, 4, new[] { 13 }, null, null));
            data.AddAmulet(NewAmulet(4, 3, new[] { 9 }, null, null));
            data.SetAmuletEquip("4");
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("PartTabItem", "TabOnClick");
        runner.Click("BtnSell", "SellOnClick");
        // Sell mode shows BtnEmpty while nothing is picked, and clicking the equipped amulet does
        // not pick it.
        Assert.True(Active("BtnEmpty"));
        runner.Click(Tile<AmuletItem>("PartBox", item => item.amuletId, 4), "ItemOnClick");
        Assert.True(Active("BtnEmpty"));
        // Picking amulet 1 (quality 1) and amulet 3 (quality 4) sells two for 10050 coins between
        // them.
        runner.Click(Tile<AmuletItem>("PartBox", item => item.amuletId, 1), "ItemOnClick");
        runner.Click(Tile<AmuletItem>("PartBox", item => item.amuletId, 3), "ItemOnClick");
        runner.Click("BtnSure", "SureOnClick");
        Assert.Equal(UIBoxType.SellDetailDialog, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("descText: 出售配件共2个，获得10050金币", runner.Show());

        runner.Click("SellDetailDialog", "SureOnClick");
        // The starting 2000 coins plus the 10050 from the sale.
        Assert.Equal(12050, PlayerData.Instance.GetPropCount(PropType.Coin));
        // The unsold amulets remain in save order and the equip is unchanged, while the list still
        // puts the equipped one first.
        Assert.Equal(new[] { 2, 4 }, PlayerData.Instance.GetAmulet().Select(amulet => amulet.id));
        Assert.Equal("4", PlayerData.Instance.GetAmuletEquip());
        Assert.Equal(new List<int> { 4, 2 }, Order<AmuletItem>("PartBox", item => item.amuletId));
        // Confirming the sale leaves sell mode.
        Assert.True(Active("BtnSell"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SellModeCountsPicksBothWaysAndCancelOrCloseSellsNothing()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.AddAmulet(NewAmulet(1, 1, new[] { 1 }, null, null));
            data.AddAmulet(NewAmulet(2, 2, new[] { 5 }, null, null));
            data.SetAmuletEquip("2");
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("PartTabItem", "TabOnClick");
        runner.Click("BtnSell", "SellOnClick");
        // The equipped amulet gets no checkbox in sell mode.
        Assert.False(GameRunner.Find(Tile<AmuletItem>("PartBox", item => item.amuletId, 2)).GetComponent<AmuletItem>().checkboxSprite.activeSelf);

        // Built once and reused; the tile order does not change in this test, so the name stays
        // valid.
        string picked = Tile<AmuletItem>("PartBox", item => item.amuletId, 1);
        runner.Click(picked, "ItemOnClick");
        Assert.True(Active("BtnSure"));
        // A second click unpicks the amulet, and with nothing picked, BtnSure gives way to
        // BtnEmpty again.
        runner.Click(picked, "ItemOnClick");
        Assert.True(Active("BtnEmpty"));
        Assert.False(Active("BtnSure"));

        runner.Click(picked, "ItemOnClick");
        runner.Click("BtnSure", "SureOnClick");
        // Closing the sell dialog and then cancelling sell mode sells nothing and clears the pick.
        runner.Click("SellDetailDialog", "CloseOnClick");
        runner.Click("BtnCancel", "CancelOnClick");
        Assert.True(Active("BtnSell"));
        Assert.False(GameRunner.Find(picked).GetComponent<AmuletItem>().isHaveSelected);

        // Out of sell mode a click opens the amulet instead of picking it.
        runner.Click(picked, "ItemOnClick");
        Assert.Equal(UIBoxType.EquipmentAmuletDialog, UIManager.Instance.CurrentUIBoxType);
        // Both amulets and the starting 2000 coins remain.
        Assert.Equal(2, PlayerData.Instance.GetAmulet().Count);
        Assert.Equal(2000, PlayerData.Instance.GetPropCount(PropType.Coin));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ALegendPartsBoxMakesAnAmuletOfFiveDifferentLegendRowsNumberedAfterTheLast()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Four legend parts boxes and a quality 1 amulet with id 7.
            data.SetPropCount(PropType.PartsBox_Legend, 4);
            data.AddAmulet(NewAmulet(7, 1, new[] { 1 }, null, null));
        });
        runner.Click("HomeBox", "EquipOnClick");
        runner.Click("MaterialTabItem", "TabOnClick");
        // One seed before the loop sets all four rolls.
        UnityEngine.Random.InitState(3);
        for (int i = 0; i < 4; i++)
        {
            // The plain name works because the chest list holds only the legend box tile, which
            // remains until the last box is opened.
            runner.Click("MaterialItem", "ItemOnClick");
            runner.Click("MaterialDetailDialog", "OpenOnClick");
            runner.Click("AwardPropBox", "GetOnClick");
        }

        List<Amulet> amulets = PlayerData.Instance.GetAmulet();
        // New amulets take ids after the highest existing one, 8 to 11.
        Assert.Equal(new[] { 7, 8, 9, 10, 11 }, amulets.Select(amulet => amulet.id));
        // Skip(1) leaves out amulet 7, the quality 1 amulet from the save.
        foreach (Amulet amulet in amulets.Skip(1))
        {
            Assert.Equal(4, amulet.qualityId);
            List<AmuletQuality> qualities = new List<AmuletQuality>();
            List<AmuletFunProperty> properties = new List<AmuletFunProperty>();
            // Each table maps a row id to its quality and its property; ?? covers arrays an amulet
            // leaves null.
            foreach (int row in amulet.recoveryId ?? new int[0])
            {
                qualities.Add(AmuletRecoveryData.Instance.GetAmuletQuality(row));
                properties.Add(AmuletRecoveryData.Instance.GetAmuletFunProperty(row));
            }
            foreach (int row in amulet.defenseId ?? new int[0])
            {
                qualities.Add(AmuletDefenseData.Instance.GetAmuletQuality(row));
                properties.Add(AmuletDefenseData.Instance.GetAmuletFunProperty(row));
            }
            foreach (int row in amulet.plusId ?? new int[0])
            {
                qualities.Add(AmuletPlusData.Instance.GetAmuletQuality(row));
                properties.Add(AmuletPlusData.Instance.GetAmuletFunProperty(row));
            }
            foreach (int row in amulet.extraHarvest ?? new int[0])
            {
                qualities.Add(AmuletExtraHarvestData.Instance.GetAmuletQuality(row));
                properties.Add(AmuletExtraHarvestData.Instance.GetAmuletFunProperty(row));
            }
            // Five rows in all across the four tables, with no property repeated.
            Assert.Equal(5, properties.Count);
            Assert.Equal(5, properties.Distinct().Count());
            Assert.All(qualities, quality => Assert.Equal(AmuletQuality.Legend, quality));
        }
        // The last chest is gone from the chest list; the jewels it gave are counted.
        Assert.Empty(GameRunner.Find("MaterialBox").GetComponentsInChildren<MaterialItem>());
        // 250 jewels in all: 50 plus 50 for each of the four chests.
        Assert.Equal(50 + 4 * 50, PlayerData.Instance.GetPropCount(PropType.Jewel));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
