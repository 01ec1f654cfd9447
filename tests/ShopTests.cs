/*
 * Drives the shop, the gift packs and the month card through the UI runner, reading results from
 * the save and from the text dump of the screen. Purchases with coins or jewels go through at
 * once. Money purchases open a pack box whose Sure button grants nothing until
 * PayBuildPayManage.NextResult is set to "Success". Restart quits and reloads on the same save
 * folder, which shows what was persisted. EngineLoop.Exceptions collects errors raised during
 * frames, so an empty list means a flow ran cleanly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Reads the live singleton, so a count reflects every grant up to that moment, whether saved
    /// yet or not.
    /// </summary>
    private static int Count(PropType propType)
    {
        return PlayerData.Instance.GetPropCount(propType);
    }

    [Fact]
    public void ShopOpensOnTheJewelTabEachTabSlidesInItsRowsAndTheHeaderOpensItsTab()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();

        // The shop opens on the jewel tab: its rows are listed and the coin rows are not.
        runner.Click("HomeBox", "ShopOnClick");
        Assert.Equal(UIBoxType.ShopBox, UIManager.Instance.CurrentUIBoxType);
        string screen = runner.Show();
        Assert.Contains("nameText: 钻石礼包", screen);
        Assert.Contains("nameText: 一把钻石", screen);
        Assert.DoesNotContain("nameText: 一小袋金币", screen);
        Assert.Equal(450f, TestGame.Box<ShopBox>("ShopBox").itemScrollableArea.ContentLength);

        // Switching tabs starts the rows off to the left at -500. After 60 frames they rest 225
        // apart: -225 for row 1, then 0, 225 and 450 for row 4.
        runner.Click("CoinTabItem", "TabOnClick");
        Assert.Equal(-500f, GameRunner.Find("ShopItem#1").transform.localPosition.x);
        runner.Frames(60);
        Assert.Equal(-225f, GameRunner.Find("ShopItem#1").transform.localPosition.x);
        Assert.Equal(450f, GameRunner.Find("ShopItem#4").transform.localPosition.x);
        screen = runner.Show();
        Assert.Contains("nameText: 一小袋金币", screen);
        Assert.Contains("priceText: 6元", screen);
        Assert.DoesNotContain("nameText: 钻石礼包", screen);

        runner.Click("BulletTabItem", "TabOnClick");
        Assert.Contains("nameText: 一箱子弹", runner.Show());
        runner.Click("GiftTabItem", "TabOnClick");
        screen = runner.Show();
        Assert.Contains("nameText: 新手礼包", screen);
        Assert.Contains("countText: 霰弹枪一型", screen);
        Assert.Contains("nameText: 双倍金币", screen);

        // Each add button of the property bar opens the shop on its own tab. Back from the shop
        // returns home, and the coin button also works from home.
        runner.Click("PropertyBox", "AddBulletOnClick");
        Assert.Contains("nameText: 一盒子弹", runner.Show());
        runner.Click("PropertyBox", "BackOnClick");
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        runner.Click("PropertyBox", "AddCoinOnClick");
        Assert.Equal(UIBoxType.ShopBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("nameText: 一大袋金币", runner.Show());
        runner.Click("PropertyBox", "AddJewelOnClick");
        Assert.Contains("nameText: 一把钻石", runner.Show());
        // The whole flow, with its slides and tab switches, must have raised no exception inside a
        // frame.
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BuyingInTheShopTakesThePriceAndAddsTheGoodsAndAMoneyRowOpensItsPackUnpaid()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        runner.Click("HomeBox", "ShopOnClick");
        runner.Click("BulletTabItem", "TabOnClick");

        // With the starting 2000 coins and 50 jewels, bullet row 1 costs 1000 coins and row 2
        // costs 30 jewels. Each adds 300 bullets.
        runner.Click("ShopItem#1", "BuyOnClick");
        Assert.Equal(1000, Count(PropType.Coin));
        Assert.Equal(300, Count(PropType.Bullet));
        runner.Click("ShopItem#2", "BuyOnClick");
        Assert.Equal(20, Count(PropType.Jewel));
        Assert.Equal(600, Count(PropType.Bullet));
        // The second jewel buy finds only 20 of the 30 jewels it needs, so nothing is taken or
        // given.
        runner.Click("ShopItem#2", "BuyOnClick");
        Assert.Equal(20, Count(PropType.Jewel));
        Assert.Equal(600, Count(PropType.Bullet));

        // Row 3 is sold for money, so it opens its pack instead of charging anything.
        runner.Click("ShopItem#3", "BuyOnClick");
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("titleText: 子弹礼包", runner.Show());
        // Without a pay result of "Success", Sure grants nothing and leaves the pack open. Cancel
        // returns to the shop.
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Equal(600, Count(PropType.Bullet));
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.Equal(UIBoxType.ShopBox, UIManager.Instance.CurrentUIBoxType);

        runner.Click("CoinTabItem", "TabOnClick");
        // A coin pack bought for money: 1000 coins become 4000 only on the paid Sure.
        runner.Click("ShopItem#4", "BuyOnClick");
        Assert.Contains("titleText: 金币补给", runner.Show());
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Equal(1000, Count(PropType.Coin));
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Equal(4000, Count(PropType.Coin));
    }

    [Fact]
    public void GiftPacksFromTheMenusShowTheirContentsAndPriceAndGrantNothingUnpaid()
    {
        // Zero coins and zero jewels, with the tutorial off, so nothing here can be paid from the
        // save and any grant would show in the final counts.
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetPropCount(PropType.Coin, 0);
            data.SetPropCount(PropType.Jewel, 0);
        });
        // Each row gives the box that holds the button, the handler name, then the texts the
        // opened pack must show.
        string[][] packs =
        {
            new[] { "HomeBox", "TimeLimitOnClick", "titleText: 限时礼包", "gunNameText: 冲锋枪二型", "buyText: 30元购买" },
            new[] { "HomeBox", "JiaoChaOnClick", "titleText: 交叉礼包", "gunNameText: 霰弹枪二型", "buyText: 30元购买" },
            new[] { "HomeBox", "KuangFengOnClick", "titleText: 狂风礼包", "gunIcon1 <gun_52>", "hintText1: 仅需30元" },
            new[] { "HomeBox", "ChangXiangOnClick", "titleText: 畅享礼包", "propCountText: x10000", "buyText: 30元购买" },
            new[] { "LevelBox", "NewPlayerOnClick", "titleText: 新手礼包", "propIcon1 <jewel>", "buyText: 6元购买" },
            new[] { "LevelBox", "DoubleCoinOnClick", "titleText: 双倍金币", "hintText2: 永久获得双倍金币", "buyText: 6元购买" },
            new[] { "LevelBox", "ThreeStarOnClick", "titleText: 三星礼包", "propCountText: x3000", "buyText: 6元购买" },
            new[] { "LevelBox", "FourStarOnClick", "titleText: 四星礼包", "propBg <prop_", "propCountText: x50" },
            new[] { "LevelBox", "FiveStarOnClick", "titleText: 五星礼包", "propCountText: x8000", "hintText2: 五星通关奖励" },
            new[] { "UpgradeBox", "CoinUpgradeOnClick", "titleText: 金币礼包", "propCountText: x10000", "buyText: 6元购买" },
            new[] { "UpgradeBox", "JewelUpgradeOnClick", "titleText: 钻石礼包", "propIcon0 <jewel>", "buyText: 6元购买" },
        };
        foreach (string[] pack in packs)
        {
            // Level-screen packs need the level box open first. The loop only leaves home once,
            // since each cancel returns to the same box.
            if (pack[0] == "LevelBox" && UIManager.Instance.CurrentUIBoxType == UIBoxType.HomeBox)
            {
                runner.Click("HomeBox", "LevelOnClick");
            }
            // Upgrade-screen packs are reached through level 1's info box and its left upgrade
            // button.
            if (pack[0] == "UpgradeBox" && UIManager.Instance.CurrentUIBoxType == UIBoxType.LevelBox)
            {
                runner.Click("LevelItem1", "LevelOnClick");
                runner.Click("LevelInfoBox", "LeftUpgradeOnClick");
            }
            runner.Click(pack[0], pack[1]);
            string screen = runner.Show();
            Assert.Contains("[PropNotEnoughBox]", screen);
            for (int i = 2; i < pack.Length; i++)
            {
                Assert.Contains(pack[i], screen);
            }
            // Unpaid, Sure must leave the pack open. Cancel must return to the box named in the
            // row, compared by the UI box type's enum name.
            runner.Click("PropNotEnoughBox", "SureOnClick");
            Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
            runner.Click("PropNotEnoughBox", "CancelOnclick");
            Assert.Equal(pack[0], UIManager.Instance.CurrentUIBoxType.ToString());
        }
        // After all eleven unpaid packs, the counts, the gun list and every purchase flag must
        // still be at their start values.
        Assert.Equal(0, Count(PropType.Coin));
        Assert.Equal(0, Count(PropType.Jewel));
        Assert.Equal(new List<int> { 11 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.False(PlayerData.Instance.GetTimeLimit() || PlayerData.Instance.GetJiaoCha() || PlayerData.Instance.GetKuangFeng()
            || PlayerData.Instance.GetChangXiangGiftState() || PlayerData.Instance.GetNewPlayer() || PlayerData.Instance.GetDoubleCoin());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void APaidGiftPackPutsItsContentsAndFlagInTheSaveAndItsButtonHides()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        HomeBox home = TestGame.Box<HomeBox>("HomeBox");

        // Set before each paid Sure in this test, so each of the three packs below is paid for.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("HomeBox", "JiaoChaOnClick");
        runner.Click("PropNotEnoughBox", "SureOnClick");
        // Paying closes the pack and hides its home button at once.
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.False(home.btnJiaoCha.activeSelf);

        runner.Click("HomeBox", "ChangXiangOnClick");
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.False(home.btnChangXiang.activeSelf);

        runner.Click("HomeBox", "LevelOnClick");
        PayBuild.PayBuildPayManage.NextResult = "Success";
        // With a pay result already set, the level screen's pack still opens its box first. Only
        // Sure pays.
        runner.Click("LevelBox", "NewPlayerOnClick");
        Assert.Equal(UIBoxType.PropNotEnoughBox, UIManager.Instance.CurrentUIBoxType);
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.False(TestGame.Box<LevelBox>("LevelBox").btnNewPlayer.activeSelf);

        // The totals after restart are the start amounts plus what the three paid packs add. They
        // show the grants and flags reached the save, not just memory.
        runner = TestGame.Restart(runner);
        Assert.Equal(new List<int> { 11, 41, 42 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.Equal(300 + 200, Count(PropType.Bullet));
        Assert.Equal(2000 + 10000 + 5000, Count(PropType.Coin));
        Assert.Equal(50 + 100 + 100, Count(PropType.Jewel));
        Assert.True(PlayerData.Instance.GetJiaoCha() && PlayerData.Instance.GetChangXiangGiftState() && PlayerData.Instance.GetNewPlayer());
        home = TestGame.Box<HomeBox>("HomeBox");
        Assert.False(home.btnJiaoCha.activeSelf || home.btnChangXiang.activeSelf);
        // Packs not bought keep their buttons.
        Assert.True(home.btnTimeLimit.activeSelf && home.btnKuangFeng.activeSelf);
    }

    [Fact]
    public void TheMonthCardIsUnpaidThenBoughtAndInALaterMonthRenewsOnce()
    {
        // The month after this one, wrapping December to 1: March gives 4 and December gives 1, so
        // it always differs from now.
        int otherMonth = DateTime.Now.Month % 12 + 1;
        GameRunner runner = TestGame.StartWithoutTutorial();
        HomeBox home = TestGame.Box<HomeBox>("HomeBox");
        Assert.True(home.btnBaoYue.activeSelf);

        runner.Click("HomeBox", "BaoYueOnClick");
        string screen = runner.Show();
        Assert.Contains("titleText: 月卡礼包", screen);
        Assert.Contains("buyText: 30元/月", screen);
        Assert.Contains("countText: x300", screen);
        runner.Click("MonthCardBox", "DetailOnClick");
        Assert.Contains("detailText: 超值礼包   30元/月", runner.Show());
        runner.Click("MonthCardDetailDialog", "CloseOnClick");

        // Unpaid, Buy leaves the month box open, sets no flag and keeps the 50 starting jewels.
        runner.Click("MonthCardBox", "BuyOnClick");
        Assert.Equal(UIBoxType.MonthCardBox, UIManager.Instance.CurrentUIBoxType);
        Assert.False(PlayerData.Instance.GetMonthCardGiftState());
        Assert.Equal(50, Count(PropType.Jewel));

        // Paid, the card grants 300 jewels at once (50 to 350), goes home, and switches the home
        // button to its bought sprite with the collider off.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("MonthCardBox", "BuyOnClick");
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.True(PlayerData.Instance.GetMonthCardGiftState());
        Assert.Equal(350, Count(PropType.Jewel));
        Assert.Equal("btn_monthcard_gift_after", home.vipSprite.spriteName);
        Assert.False(home.btnBaoYue.GetComponent<BoxCollider>().enabled);

        // A saved buy month other than the current one makes the next start treat the card as due
        // for renewal.
        PlayerData.Instance.SetBuyMonthCardDate(otherMonth);
        runner = TestGame.Restart(runner);
        Assert.Equal(DateTime.Now.Month, PlayerData.Instance.GetBuyMonthCardDate());
        Assert.Equal(UIBoxType.MonthCardRewardBox, UIManager.Instance.CurrentUIBoxType);
        // The renewal adds another 300 jewels (350 to 650), and the buy month is now the current
        // one.
        runner.Click("MonthCardRewardBox", "GetOnClick");
        Assert.Equal(650, Count(PropType.Jewel));
        // A second claim must fail to click rather than pay again.
        Assert.Throws<ArgumentException>(() => runner.Click("MonthCardRewardBox", "GetOnClick"));

        // In the same month no reward box opens, the jewel count stays, and the button still shows
        // the bought card.
        runner = TestGame.Restart(runner);
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Equal(650, Count(PropType.Jewel));
        Assert.Equal("btn_monthcard_gift_after", TestGame.Box<HomeBox>("HomeBox").vipSprite.spriteName);
    }

    [Fact]
    public void ABoughtOneTimeRowLeavesTheShopAndTheOthersCloseTheGap()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        runner.Click("HomeBox", "ShopOnClick");
        runner.Click("GiftTabItem", "TabOnClick");

        // Gift row 1 is the new-player pack. Paying for it sets its one-time flag.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("ShopItem#1", "BuyOnClick");
        Assert.Equal("新手礼包", PropNotEnoughBox.Instance.titleText.text);
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.True(PlayerData.Instance.GetNewPlayer());
        // Leaving the tab and coming back rebuilds the rows without the bought pack. After the
        // slide, the next pack sits in row 1 at -225.
        runner.Click("CoinTabItem", "TabOnClick");
        runner.Click("GiftTabItem", "TabOnClick");
        runner.Frames(60);
        Assert.Equal("手雷补给", GameRunner.Find("ShopItem#1").GetComponent<ShopItem>().nameText.text);
        Assert.Equal(-225f, GameRunner.Find("ShopItem#1").transform.localPosition.x);
        Assert.DoesNotContain("nameText: 新手礼包", runner.Show());

        // The row stays gone after a restart, so its removal comes from the saved flag. The other
        // gift rows remain.
        runner = TestGame.Restart(runner);
        runner.Click("HomeBox", "ShopOnClick");
        runner.Click("GiftTabItem", "TabOnClick");
        Assert.DoesNotContain("nameText: 新手礼包", runner.Show());
        Assert.Contains("nameText: 双倍金币", runner.Show());
    }

    [Fact]
    public void AGunPackRefundsTheCostOfAGunAlreadyOwned()
    {
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            // Owning gun 22 before the pack is bought is what brings the refund into play.
            data.AddGun(22);
        });

        runner.Click("HomeBox", "TimeLimitOnClick");
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("PropNotEnoughBox", "SureOnClick");
        // Gun 22 was already owned, so it is not listed twice and only 32 is added. The jewels end
        // at the starting 50 plus two grants of 100.
        Assert.Equal(new List<int> { 11, 22, 32 }, PlayerData.Instance.GetPlayerHaveGun());
        Assert.Equal(50 + 100 + 100, Count(PropType.Jewel));
        Assert.True(PlayerData.Instance.GetTimeLimit());
    }

    [Fact]
    public void TheChangXiangOfferOpensOnceOverTheTutorialAndCancelGoesBackToItsHomeStep()
    {
        // Undoing Start's shown flag, with the tutorial still on, makes the offer open over the
        // tutorial at launch.
        GameRunner runner = TestGame.Start(data => data.SetIsShowedChangXiangGift(false));
        Assert.Contains("titleText: 畅享礼包", runner.Show());

        // Cancel goes back to the tutorial's home step, not to the plain home screen, and the
        // offer's home button stays.
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.Equal(UIBoxType.GuideBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("tipText: 点击这里开始游戏", runner.Show());
        Assert.True(TestGame.Box<HomeBox>("HomeBox").btnChangXiang.activeSelf);

        // The shown flag was saved, so a restart goes straight to the tutorial without the offer.
        runner = TestGame.Restart(runner);
        Assert.Equal(UIBoxType.GuideBox, UIManager.Instance.CurrentUIBoxType);
        Assert.True(TestGame.Box<HomeBox>("HomeBox").btnChangXiang.activeSelf);
    }

    [Fact]
    public void StarPacksOpenByThemselvesOnceForTheSaveOrAtEveryTopGrade()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();

        // The first check opens the three-star pack. Once cancelled, the next check does not show
        // it again.
        Assert.True(AutoGiftChecker.IsShowATypeBag(false));
        Assert.Equal("三星礼包", PropNotEnoughBox.Instance.titleText.text);
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.False(AutoGiftChecker.IsShowATypeBag(true));

        Assert.False(AutoGiftChecker.IsShowBTypeBag());
        // The four-star pack is not due at first and becomes due after three trips into the level
        // screen and back. After one showing it is not due again.
        for (int i = 0; i < 3; i++)
        {
            runner.Click("HomeBox", "LevelOnClick");
            runner.Click("PropertyBox", "BackOnClick");
        }
        Assert.True(AutoGiftChecker.IsShowBTypeBag());
        Assert.Equal("四星礼包", PropNotEnoughBox.Instance.titleText.text);
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.False(AutoGiftChecker.IsShowBTypeBag());

        // The pass pack needs an S grade: A shows nothing, while S shows it on each check, twice
        // here.
        GameData.Instance.scoreType = ScoreType.A;
        Assert.False(AutoGiftChecker.IsShowPassGift());
        GameData.Instance.scoreType = ScoreType.S;
        Assert.True(AutoGiftChecker.IsShowPassGift());
        Assert.Equal("五星礼包", PropNotEnoughBox.Instance.titleText.text);
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.True(AutoGiftChecker.IsShowPassGift());
        runner.Click("PropNotEnoughBox", "CancelOnclick");

        // The A and B shown flags survive a restart, and with the ShenHe pay version even an S
        // grade opens no pass pack.
        runner = TestGame.Restart(runner);
        Assert.True(PlayerData.Instance.GetATypeBagState() && PlayerData.Instance.GetBTypeBagState());
        Assert.False(AutoGiftChecker.IsShowATypeBag(false) || AutoGiftChecker.IsShowBTypeBag());
        PlatformSetting.Instance.PayVersionType = PayVersionItemType.ShenHe;
        GameData.Instance.scoreType = ScoreType.S;
        Assert.False(AutoGiftChecker.IsShowPassGift());
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
    }

    [Fact]
    public void InALevelTheBulletGiftBaoLieAndAnEmptyReloadOpenTheirPacksAndPauseUntilCancel()
    {
        // Zero bullets, so the reload in the third row finds an empty clip, and any grant would
        // show in the count.
        GameRunner runner = TestGame.StartLevel(1, data => data.SetPropCount(PropType.Bullet, 0));
        // Gives the level time to load before its UI is looked up.
        runner.Frames(100);
        Assert.NotNull(GameRunner.Find("GamePlayerUI"));

        string[][] packs =
        {
            new[] { "BulletGiftOnClick", "titleText: 子弹礼包", "propCountText: x500" },
            new[] { "BaoLieOnClick", "titleText: 暴裂礼包", "propIcon0 <burninggrenade_normal>" },
            new[] { "BulletOnClick", "titleText: 子弹礼包", "buyText: 2元购买" },
        };
        foreach (string[] pack in packs)
        {
            runner.Click("GamePlayerUI", pack[0]);
            string screen = runner.Show();
            Assert.Contains(pack[1], screen);
            Assert.Contains(pack[2], screen);
            // Each pack pauses the game. An unpaid Sure keeps it paused, and only Cancel resumes
            // play and closes the box.
            Assert.True(GameData.Instance.IsPause);
            runner.Click("PropNotEnoughBox", "SureOnClick");
            Assert.True(GameData.Instance.IsPause);
            runner.Click("PropNotEnoughBox", "CancelOnclick");
            Assert.False(GameData.Instance.IsPause);
            Assert.DoesNotContain("[PropNotEnoughBox]", runner.Show());
        }
        // None of the three unpaid packs gave bullets or grenades.
        Assert.Equal(0, Count(PropType.Bullet));
        Assert.Equal(0, Count(PropType.BurningGrenade_Normal));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AWonLevelOpensItsStarPacksAndTheScoreBoxFollowsOnCancelOrPurchase()
    {
        GameRunner runner = TestGame.StartLevel(1);
        runner.Frames(100);

        // A won end of level 1 on the seeded layout grades S after the end sequence's frames.
        GameManager.Instance.GameEnd(true);
        runner.Frames(200);
        Assert.Equal(ScoreType.S, GameData.Instance.scoreType);
        // The five-star pack comes first, and the score box waits behind it.
        Assert.Contains("titleText: 五星礼包", runner.Show());
        Assert.DoesNotContain("[ScoreBox]", runner.Show());
        // Cancelling brings the three-star pack next and saves its shown flag.
        runner.Click("PropNotEnoughBox", "CancelOnclick");
        Assert.Contains("titleText: 三星礼包", runner.Show());
        Assert.True(PlayerData.Instance.GetATypeBagState());

        // Paying for that pack closes it. The score box then follows, and the game is no longer
        // paused.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("PropNotEnoughBox", "SureOnClick");
        Assert.Contains("[ScoreBox]", runner.Show());
        Assert.DoesNotContain("[PropNotEnoughBox]", runner.Show());
        Assert.False(GameData.Instance.IsPause);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
