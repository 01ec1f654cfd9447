/*
 * Starts chapter-1 levels through TestGame with a PlayerData setup action, drives them with
 * clicks, drags, keys and frames on a GameRunner, and checks GameData, PlayerData and the text
 * that runner.Show() renders. Equip builds the setup action that fills the prop slot,
 * ZombiesAtThePlayer brings the first wave into reach, and HpAfterClick and CardGain read what a
 * click or the reward cards gave. CancelPack waits for a gift pack by its title and dismisses it,
 * which the win and tutorial paths need before the score or reward box can show. Most tests end by
 * checking that EngineLoop.Exceptions stayed empty, so an error thrown inside the engine loop
 * fails the test.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Inside a level of chapter 1 at normal: props, grenades, amulets, the end of a round, the tutorial.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// Builds the setup action for one prop: the slot takes the prop's id, its enum value plus one,
    /// as a string, the same id that CardGain uses to find the prop's icon.
    /// </summary>
    private static Action<PlayerData> Equip(PropType type, int count)
    {
        return data => { data.SetPropEquip(((int)type + 1).ToString()); data.SetPropCount(type, count); };
    }

    /// <summary>
    /// Reads the saved count in PlayerData, not the HUD text.
    /// </summary>
    private static int Count(PropType type)
    {
        return PlayerData.Instance.GetPropCount(type);
    }

    /// <summary>
    /// The first wave, three zombies of 100 HP, stands attacking 2 in front; the view looks down
    /// at their feet (45°), where a grenade falls.
    /// </summary>
    private static void ZombiesAtThePlayer(GameRunner runner)
    {
        // The length check comes first because All is true on an empty list, which would pass
        // before any zombie has spawned.
        TestGame.Until(runner, () => TestGame.Zombies().Length == 3 && TestGame.Zombies().All(z => z.state == ZombieState.Attack));
        // A negative vertical drag pitches the view down; this one stops at the 45° of the
        // summary, short of the pitch limit.
        runner.Command(new[] { "drag", "0", "-675" });
    }

    /// <summary>
    /// The HP that the click leaves, before any zombie blow in the frames after it.
    /// </summary>
    private static float HpAfterClick(GameRunner runner, string target, string method)
    {
        // The ?? keeps only the first HP change, so blows landing in the frames that Click runs
        // don't overwrite the value.
        float? first = null;
        GameData.Instance.HpChangeEvent += hp => first = first ?? hp;
        runner.Click(target, method);
        // Value throws if the click raised no HpChangeEvent, so the click must change HP.
        return first.Value;
    }

    /// <summary>
    /// What the reward cards give of a prop (its icon and "xN").
    /// </summary>
    private static int CardGain(PropType type)
    {
        // Cards are matched by icon name; the count text is "xN", so Substring(1) drops the x, and
        // a prop that no card gave sums to 0.
        return UnityEngine.Object.FindObjectsOfType<RewardItem>()
            .Where(card => card.iconSprite.spriteName == PropData.Instance.GetIconName((int)type + 1))
            .Sum(card => int.Parse(card.countText.text.Substring(1)));
    }

    private static void FramesUntilShown(GameRunner runner, string text)
    {
        TestGame.Until(runner, () => runner.Show().Contains(text));
    }

    private static void CancelPack(GameRunner runner, string title)
    {
        // Gift packs show by title before the score box; each one has to be cancelled for the
        // round to go on.
        FramesUntilShown(runner, "titleText: " + title);
        runner.Click("PropNotEnoughBox", "CancelOnclick");
    }

    [Fact]
    public void TheEquippedPropCountsDownHealsOrRaisesTheDamageAndEmptiesItsSlot()
    {
        GameRunner runner = TestGame.StartLevel(1, Equip(PropType.BloodBag_Normal, 2));
        Assert.Contains("propCountText: x2", runner.Show());
        ZombiesAtThePlayer(runner);
        // Waiting until HP is under 70 keeps HP plus 30 under the 100 maximum, so a cap at the
        // maximum can't hide the heal.
        TestGame.Until(runner, () => GameData.Instance.Hp < 70f);
        float hp = GameData.Instance.Hp;
        Assert.Equal(hp + 30f, HpAfterClick(runner, "GamePlayerUI", "PropOnClick"));
        Assert.Equal(1, Count(PropType.BloodBag_Normal));
        Assert.Contains("propCountText: x1", runner.Show());
        runner.Click("GamePlayerUI", "PropOnClick");
        Assert.Equal(0, Count(PropType.BloodBag_Normal));
        // Using the last one clears the equipped prop to an empty string, and the HUD then drops
        // the prop icon.
        Assert.Equal(string.Empty, PlayerData.Instance.GetPropEquip());
        Assert.DoesNotContain("propIcon", runner.Show());

        // A normal magic bullet: +50% of the gun's damage for 10 s.
        runner = TestGame.StartLevel(1, Equip(PropType.MagicBullet_Normal, 1));
        OnceWeapon gun = UnityEngine.Object.FindObjectOfType<OnceWeapon>();
        // A point 2 ahead is inside the gun's range, so GetDamage applies no distance cut and only
        // the bullet bonus differs.
        Vector3 ahead = PlayerController.Instance.cameraTran.position + Vector3.forward * 2f;
        runner.Click("GamePlayerUI", "PropOnClick");
        Assert.NotNull(GameRunner.Find("FX_yindan01"));
        Assert.Equal(gun.damage + gun.originDamage * 0.5f, gun.GetDamage(ahead, gun.damage, false));
        // At 30 frames a second, 280 frames is about 9.3 s, so the bonus is still on; 20 more
        // frames reach 10 s and it is gone.
        runner.Frames(280);
        Assert.True(GameData.Instance.isMagicBullet);
        runner.Frames(20);
        Assert.Equal(gun.damage, gun.GetDamage(ahead, gun.damage, false));
        Assert.Null(GameRunner.Find("FX_yindan01"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EachGrenadeHitsTheZombiesNearOnceAndItsAreaBurnsOrSlows()
    {
        // Gun 11 deals 20: a normal high explosive grenade 60, a cluster or burning one 40.
        foreach (PropType type in new[] { PropType.HighExplosivegGrenade_Normal, PropType.ClusterGrenade_Normal, PropType.BurningGrenade_Normal })
        {
            GameRunner runner = TestGame.StartLevel(1, Equip(type, 1));
            ZombiesAtThePlayer(runner);
            runner.Click("GamePlayerUI", "PropOnClick");
            runner.Frames(25);
            // HP left after the blast from 100: the high explosive deals 60 and leaves 40, the
            // other two deal 40 and leave 60.
            float left = type == PropType.HighExplosivegGrenade_Normal ? 40f : 60f;
            // Each cluster blast effect is a separate object named with a #n suffix, so counting
            // the names from 1 to 9 counts the blasts.
            if (type == PropType.ClusterGrenade_Normal)
            {
                // The blast where it fell and four more around it (each effect shows for 2 s).
                Assert.Equal(5, Enumerable.Range(1, 9).Count(n => GameRunner.Find("FX_shoulei_jisu01#" + n) != null));
            }
            // The burning area keeps hurting, so only the other two grenades are checked for a
            // fixed HP this early.
            if (type != PropType.BurningGrenade_Normal)
            {
                Assert.All(TestGame.Zombies(), z => Assert.Equal(left, TestGame.Hp(z)));
            }
            runner.Frames(60);
            // Burning, the three left at 60 by the blast die in the fire.
            Assert.Equal(type == PropType.BurningGrenade_Normal ? 3 : 0, GameData.Instance.KillCount);
            // For those two, all three zombies still at the same HP 60 frames later shows the
            // blast hit each of them only once.
            Assert.Equal(type == PropType.BurningGrenade_Normal ? 0 : 3, TestGame.Zombies().Count(z => TestGame.Hp(z) == left));
            Assert.Empty(EngineLoop.Exceptions);
        }
    }

    [Fact]
    public void AClusterGrenadesFollowUpBlastHitsAZombieOutOfTheFirstBlastsReach()
    {
        GameRunner runner = TestGame.StartLevel(1, Equip(PropType.ClusterGrenade_Normal, 1));
        ZombiesAtThePlayer(runner);
        ZombieItem[] zombies = TestGame.Zombies();
        // The grenade falls at (0.5, 2.06) on the ground; with the level's seed two follow-up
        // blasts land 2.65 and 2.98 behind it, between which the third zombie stands.
        zombies[0].transform.position += new Vector3(10f, 0f, 0f);
        // Ten units to each side puts the first two zombies out of every blast, so any damage can
        // only reach the third.
        zombies[1].transform.position += new Vector3(-10f, 0f, 0f);
        zombies[2].transform.position = new Vector3(0.5f, zombies[2].transform.position.y, -0.75f);
        runner.Click("GamePlayerUI", "PropOnClick");
        runner.Frames(40);
        // Only the third zombie loses 40, to a follow-up blast.
        Assert.Equal(new[] { 100f, 100f, 60f }, zombies.Select(TestGame.Hp));
    }

    [Fact]
    public void TwoSlowingPatchesOnOneSpotAndAFireOnTheEmptyFloorSlowAndBurnTheZombiesThatWalkIn()
    {
        // Thrown straight ahead at once: the zombies walk through the ice at a quarter of their speed.
        GameRunner slow = TestGame.StartLevel(1, Equip(PropType.DecelerationGrenade_Normal, 2));
        slow.Click("GamePlayerUI", "PropOnClick");
        // 30 frames is 1 s, so the second patch lands on the same spot as the first.
        slow.Frames(30);
        slow.Click("GamePlayerUI", "PropOnClick");
        TestGame.Until(slow, () => TestGame.Zombies().Any(z => z.BDeceleration && z.state == ZombieState.Run));
        ZombieItem zombie = TestGame.Zombies().First(z => z.BDeceleration);
        slow.Frames(1);
        // Two patches still give a quarter of the speed of 1, 0.25 rather than 0.25 × 0.25, so
        // overlapping patches don't stack.
        Assert.Equal(0.25f, zombie.GetComponent<NavMeshAgent>().speed);
        TestGame.Until(slow, () => zombie.transform.position.z < 5f);
        // Past z 5 the zombie has walked out of the ice, and its flag and speed go back.
        Assert.False(zombie.BDeceleration);
        Assert.Equal(1f, zombie.GetComponent<NavMeshAgent>().speed);
        Assert.Empty(EngineLoop.Exceptions);

        GameRunner fire = TestGame.StartLevel(1, Equip(PropType.BurningGrenade_Normal, 1));
        // Thrown before any zombie is in reach, the fire still kills the ones that walk into it
        // later.
        fire.Click("GamePlayerUI", "PropOnClick");
        TestGame.Until(fire, () => GameData.Instance.KillCount > 0);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnAmuletsSkillsRaiseMaxHpHealSoftenBlowsAndAddDamage()
    {
        // Ids of each group's own table: recovery 1 and 2 (+5% max HP, 1% of HP a second unhurt),
        // defence 1 (-5% damage taken), plus 1 and 10 (+5% with hand guns, +5% under 70% HP).
        GameRunner runner = TestGame.StartLevel(1, data =>
        {
            data.AddAmulet(new Amulet { id = 1, qualityId = 1, recoveryId = new[] { 1, 2 }, defenseId = new[] { 1 }, plusId = new[] { 1, 10 } });
            data.SetAmuletEquip("1");
        });
        // Recovery 1 adds 5% to the base 100: 100 × 1.05 = 105.
        Assert.Equal(105f, GameData.Instance.MaxHp, 3);
        // 90 frames are 3 s with no zombie blow; the next 30 frames, 1 s, must add 1% of HP,
        // within ±0.05%.
        runner.Frames(90);
        float unhurt = GameData.Instance.Hp;
        runner.Frames(30);
        Assert.InRange(GameData.Instance.Hp, unhurt * 1.0095f, unhurt * 1.0105f);

        // The recommended hand gun: 20 x (1 + 0.1 + 0.05).
        OnceWeapon gun = UnityEngine.Object.FindObjectOfType<OnceWeapon>();
        Assert.Equal(23f, gun.damage, 3);
        Vector3 ahead = PlayerController.Instance.cameraTran.position + Vector3.forward * 2f;
        // A blow through the one-argument BeAttack, as a boss or a thrown ball would deal it.
        float hp = GameData.Instance.Hp;
        PlayerController.Instance.BeAttack(40f);
        // Defence 1 takes 5% off: 40 × 0.95 = 38.
        Assert.Equal(hp - 38f, GameData.Instance.Hp, 3);
        // After that blow HP is about 63 of 105, under 70% (73.5), so plus 10 adds 5% of the base
        // 20, that is 1.
        Assert.Equal(gun.damage + 1f, gun.GetDamage(ahead, gun.damage, false), 3);
    }

    [Fact]
    public void AWinIsGradedSavedUnlocksTheNextLevelPaysCoinsAndDealsCards()
    {
        GameRunner runner = TestGame.StartLevel(1, data => data.SetLevelStarCount(1, 1, 1, 1));
        runner.Key(KeyCode.P);
        // A 100-HP win with a gun at the recommended level scores S, as the comment after this
        // line adds up.
        runner.Key(KeyCode.P);
        // Full HP (100) and a gun at the recommended level (50) pass 25 a kill with no kills.
        CancelPack(runner, "五星礼包");
        Assert.Equal(ScoreType.S, GameData.Instance.scoreType);
        CancelPack(runner, "三星礼包");
        FramesUntilShown(runner, "[RewardBox]");
        string screen = runner.Show();
        Assert.Contains("titleSprite <text_success>", screen);
        Assert.Contains("scoreSprite <score_S>", screen);
        int total = int.Parse(TestGame.Box<ScoreBox>("ScoreBox").totalGiftText.text);
        PlayerData data = PlayerData.Instance;
        // The saved star count of level 1 rises from the 1 set up to 4.
        Assert.Equal(4, data.GetLevelStarCount(1, 1, 1));
        // The next level, 2, opens.
        Assert.Equal(2, data.GetCurrentUnLockLevel(1, 1));

        Assert.Contains("descText: 点击3张卡牌抽取奖品", screen);
        for (int i = 0; i < 3; i++)
        {
            runner.Click("RewardItem" + i, "ItemOnClick");
            runner.Frames(15);
            // A clicked card turns off its collider, so it can't be drawn twice.
            Assert.False(GameRunner.Find("RewardItem" + i).GetComponent<BoxCollider>().enabled);
        }
        // The gun's clip went back to the stock of 200.
        Assert.Equal(2000 + total + CardGain(PropType.Coin), Count(PropType.Coin));
        // The stock of 200 includes the clip that was put back.
        Assert.Equal(200 + CardGain(PropType.Bullet), Count(PropType.Bullet));
        Assert.Equal(CardGain(PropType.HighExplosivegGrenade_Normal), Count(PropType.HighExplosivegGrenade_Normal));
        runner.Click("btnGet", "GetOnClick");
        Assert.DoesNotContain("[RewardBox]", runner.Show());
        // Of the five daily counters, only the third and fourth move after one win.
        Assert.Equal(new[] { 0, 0, 1, 1, 0 }, data.GetDailyCurrentCount());
        Assert.Equal(1, data.GetAchievementCurrentCount((int)AchievementType.PassLevel_Common_One_Count - 1));

        runner.Click("ScoreBox", "ContinueOnClick");
        Assert.Equal(UIBoxType.LevelBox, UIManager.Instance.CurrentUIBoxType);
        // The level list shows level 2 without its lock.
        Assert.False(GameRunner.Find("LevelItem2").GetComponent<LevelItem>().lockSprite.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ACardOfTheChaptersLastLevelCanGrantAnAmulet()
    {
        GameRunner runner = TestGame.StartLevel(7, data => data.SetUnlockLevelState(1, 1, 7));
        // Seeding after the level starts fixes the card draws for this test.
        UnityEngine.Random.InitState(5);
        runner.Key(KeyCode.P);
        CancelPack(runner, "五星礼包");
        CancelPack(runner, "三星礼包");
        FramesUntilShown(runner, "[RewardBox]");
        for (int i = 0; i < 3; i++)
        {
            runner.Click("RewardItem" + i, "ItemOnClick");
        }
        int amuletCards = UnityEngine.Object.FindObjectsOfType<RewardItem>().Count(card => card.iconSprite.spriteName == "amulet");
        Assert.True(amuletCards > 0);
        // Each amulet card adds exactly one amulet to the saved list.
        Assert.Equal(amuletCards, PlayerData.Instance.GetAmulet().Count);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ALossOffersAPaidReviveOrTheFailedScoreWithRestart()
    {
        // An empty setup action: no prop is equipped.
        GameRunner runner = TestGame.StartLevel(1, data => { });
        ZombiesAtThePlayer(runner);
        FramesUntilShown(runner, "[RebornBox]");
        Assert.True(GameData.Instance.Hp <= 0f);
        // With no successful payment set, the revive fails and the round stays ended.
        runner.Click("RebornBox", "ReborenOnClick");
        Assert.True(GameData.Instance.IsGameEnd);

        // The stub payment returns this result for the next payment.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        // A paid revive sets HP straight back to 100.
        Assert.Equal(100f, HpAfterClick(runner, "RebornBox", "ReborenOnClick"));
        Assert.False(GameData.Instance.IsGameEnd);
        Assert.DoesNotContain("[RebornBox]", runner.Show());
        // Three free cluster grenades (40 each) fall among the zombies at the player's feet.
        runner.Frames(60);
        // Three cluster grenades of 40 each deal 120, enough for each 100-HP zombie of the first
        // wave.
        Assert.Equal(3, GameData.Instance.KillCount);
        // The free grenades don't come from the stock, which stays at 0.
        Assert.Equal(0, Count(PropType.ClusterGrenade_Normal));

        runner.Key(KeyCode.O);
        FramesUntilShown(runner, "[RebornBox]");
        // A second revive and loss count each kill once.
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("RebornBox", "ReborenOnClick");
        runner.Key(KeyCode.O);
        FramesUntilShown(runner, "[RebornBox]");
        // Daily counter 0 equals the total kills, so no kill is counted twice over the two
        // revives.
        Assert.Equal(GameData.Instance.KillCount, PlayerData.Instance.GetDailyCurrentCount()[0]);
        runner.Click("RebornBox", "CloseOnClick");
        string screen = runner.Show();
        Assert.Contains("titleSprite <text_fail>", screen);
        Assert.Contains("scoreSprite <score_D>", screen);
        // A loss shows no coin total, and the coins stay at the starting 2000.
        Assert.DoesNotContain("totalGiftText", screen);
        Assert.Equal(2000, Count(PropType.Coin));

        runner.Click("BtnRestart", "RestartOnClick");
        // Restart reloads the level's own scene and resets the kill count to 0.
        Assert.Equal(LevelData.Instance.GetSceneName(1), SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameData.Instance.KillCount);
        Assert.DoesNotContain("[ScoreBox]", runner.Show());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheFirstLevelTeachesHpCameraFireAndReloadThenTheTutorialIsOff()
    {
        GameRunner runner = TestGame.Start();
        // The back key leaves the tutorial's steps as they are.
        runner.Key(KeyCode.Escape);
        runner.Click("btnStartTran", "LevelOnClick");
        runner.Key(KeyCode.Escape);
        runner.Click("LevelItem1", "LevelOnClick");
        runner.Click("btnGun", "GunOnClick");
        runner.Click("btnFire", "FireOnClick");
        runner.Click("btnStartTran#2", "StarGameOnClick");
        runner.Frames(30);
        // Each tutorial step shows its own tip text from GuideData, so the tip on screen tells
        // which step is open.
        Func<GuideType, string> tip = step => "tipText: " + GuideData.Instance.GetTipContent((int)step);
        Assert.Contains(tip(GuideType.Game_Blood), runner.Show());
        // A tip pauses the round until its button is pressed.
        Assert.True(GameData.Instance.IsPause);
        runner.Click("btnBlood", "BloodOnClick");
        Assert.Contains(tip(GuideType.Game_Camera), runner.Show());
        runner.Click("btnCamera", "CameraOnDown");
        // Moving the mouse while the camera button is held turns the view, which the check on the
        // camera's yaw confirms.
        runner.Command(new[] { "mouse", "200", "300" });
        runner.Frames(3);
        runner.Click("btnCamera", "CameraOnUp");
        Assert.NotEqual(0f, PlayerController.Instance.cameraTran.localEulerAngles.y);
        Assert.Contains(tip(GuideType.Game_Fire), runner.Show());
        runner.Click("btnFireTran", "FireOnClick");
        Assert.Contains(tip(GuideType.Game_Bullet), runner.Show());

        runner.Click("btnBulletTran", "BulletOnClick");
        // After the bullet step the guide box closes and the three-star pack comes next;
        // cancelling it resumes the round.
        Assert.DoesNotContain("[GuideBox]", runner.Show());
        CancelPack(runner, "三星礼包");
        Assert.False(GameData.Instance.IsPause);
        Assert.Empty(EngineLoop.Exceptions);
        runner = TestGame.Restart(runner);
        // The finished tutorial is saved as off, so a restarted level shows no guide box.
        Assert.False(PlayerData.Instance.GetGuideState());
        Assert.DoesNotContain("[GuideBox]", runner.Show());
    }

    [Fact]
    public void ATimedRoundEndsOnceAndPaysItsCoinsDoubledWithDoubleCoin()
    {
        // Level 3 (hold out 60 s, graded against 20): passed at A, not the newest open one.
        GameRunner runner = TestGame.StartLevel(3, data =>
        {
            data.SetUnlockLevelState(1, 1, 7);
            data.SetLevelStarCount(1, 1, 3, 3);
            // Double coin is checked below as twice the score box total.
            data.SetDoubleCoin(true);
        });
        // Looking down, the grenades of each paid revive clear the zombies at the player's feet.
        runner.Command(new[] { "drag", "0", "-675" });
        // Each loss is revived through a paid revive until the round is won.
        while (!GameData.Instance.IsWin)
        {
            TestGame.Until(runner, () => GameData.Instance.IsWin || runner.Show().Contains("[RebornBox]"));
            if (!GameData.Instance.IsWin)
            {
                PayBuild.PayBuildPayManage.NextResult = "Success";
                runner.Click("RebornBox", "ReborenOnClick");
            }
        }
        Assert.True(GameData.Instance.MissionCount <= 0);
        CancelPack(runner, "三星礼包");
        FramesUntilShown(runner, "[RewardBox]");
        runner.Frames(60);

        int total = int.Parse(TestGame.Box<ScoreBox>("ScoreBox").totalGiftText.text);
        // Double coin pays the score total twice: 2000 + 2 × total, plus any coins the cards give.
        Assert.Equal(2000 + 2 * total + CardGain(PropType.Coin), Count(PropType.Coin));
        Assert.True(GameData.Instance.scoreType < ScoreType.A);
        // A D grade deals one card, any other grade below A two.
        int cards = GameData.Instance.scoreType == ScoreType.D ? 1 : 2;
        Assert.Contains("descText: 点击" + cards + "张卡牌抽取奖品", runner.Show());
        Assert.Equal(1, PlayerData.Instance.GetDailyCurrentCount()[2]);
        // The saved 3 stars are kept after this win.
        Assert.Equal(3, PlayerData.Instance.GetLevelStarCount(1, 1, 3));
        // The unlocked level stays 7, since level 3 isn't the newest open one.
        Assert.Equal(7, PlayerData.Instance.GetCurrentUnLockLevel(1, 1));

        for (int i = 0; i < cards; i++)
        {
            runner.Click("RewardItem" + i, "ItemOnClick");
        }
        runner.Frames(15);
        runner.Click("btnGet", "GetOnClick");
        runner.Click("ScoreBox", "HomeOnClick");
        // Home closes the score box and shows the home box.
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
