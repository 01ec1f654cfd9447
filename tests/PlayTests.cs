using System;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Inside a level: looking around, the guns, the zombies and the missions.
/// </summary>
public class PlayTests
{
    // A seed whose first spread draw is almost nil: the next shot flies where the camera looks.
    private const int Steady = 146;

    // Chapter 1 on normal: 1 is Clear, 3 Stick, 5 Protect.
    private static readonly Action<PlayerData> OpenAll = data => data.SetUnlockLevelState(1, 1, 7);

    private static Transform[] Effects(string name)
    {
        Transform pool = PoolManager.Pools["ItemPool"].transform;
        return Enumerable.Range(0, pool.childCount).Select(pool.GetChild).Where(t => t.name == name && t.gameObject.activeSelf).ToArray();
    }

    // A tap on the fire button, then time for the gun to cool down.
    private static void Fire(GameRunner runner)
    {
        runner.Click("GamePlayerUI", "FireOnDown");
        // A shot that ends the round lets go of the trigger by itself, and the HUD takes no taps.
        if (!GameData.Instance.IsGameEnd)
        {
            runner.Click("GamePlayerUI", "FireOnUp");
        }
        runner.Frames(20);
    }

    // Turns the view onto a zombie's head (1.7 up) or body (1 up) and fires a steady shot.
    private static void Shoot(GameRunner runner, ZombieItem zombie, float height)
    {
        Transform camera = CameraManager.Instance.transform;
        camera.rotation = Quaternion.LookRotation(zombie.transform.position + Vector3.up * height - camera.position);
        UnityEngine.Random.InitState(Steady);
        Fire(runner);
    }

    private static void Kill(GameRunner runner, ZombieItem zombie)
    {
        for (int i = 0; i < 20 && zombie.state != ZombieState.Dead; i++)
        {
            Shoot(runner, zombie, 1.7f);
        }
        Assert.Equal(ZombieState.Dead, zombie.state);
    }

    [Fact]
    public void DraggingTurnsTheViewByTheSavedSensitivityWithinThePitchLimits()
    {
        GameRunner runner = TestGame.StartLevel(1, data => data.SetSensitive(1.5f));
        Transform camera = CameraManager.Instance.transform;

        runner.Command(new[] { "drag", "60", "0" });
        // 60 px x 1/30 s x 4 x 1.5 = 12 degrees to the right.
        Assert.Equal(12f, camera.localEulerAngles.y, 2);
        runner.Command(new[] { "drag", "0", "-1000" });
        Assert.Equal(75f, camera.localEulerAngles.x, 2);
        runner.Command(new[] { "drag", "0", "2000" });
        Assert.Equal(285f, camera.localEulerAngles.x, 2);
        Assert.Equal(12f, camera.localEulerAngles.y, 2);

        // Gyroscope mode follows the gyroscope, and a drag no longer steers.
        runner = TestGame.StartLevel(1, data => data.SetScreenMode(false));
        camera = CameraManager.Instance.transform;
        runner.Command(new[] { "gyro", "80", "-30", "0" });
        Assert.Equal(10f, camera.localEulerAngles.x, 2);
        Assert.Equal(30f, camera.localEulerAngles.y, 2);
        runner.Command(new[] { "drag", "60", "0" });
        Assert.Equal(30f, camera.localEulerAngles.y, 2);
    }

    [Fact]
    public void AShotHitsAZombieByTheGunsDamageMoreOnTheHeadAndTheShotgunFiresNinePellets()
    {
        GameRunner runner = TestGame.StartLevel(1, data =>
        {
            data.SetHaveGunStr("11|41");
            data.SetWeaponEquipStr("11|41");
        });
        runner.Frames(30);
        ZombieItem zombie = TestGame.Zombies()[0];
        zombie.transform.position = new Vector3(0f, -2.13f, 8f);

        Shoot(runner, zombie, 1f);
        // Pistol: 20 damage x (1 + 0.1 for a recommended gun) = 22.
        Assert.Equal(78f, TestGame.Hp(zombie), 3);
        Assert.Equal(1, GameData.Instance.AttackCount);
        Assert.Contains("bulletCountText: 7/186", runner.Show());
        Shoot(runner, zombie, 1.7f);
        // A head hit adds 20 x the head-shot rate 1.0.
        Assert.Equal(36f, TestGame.Hp(zombie), 3);
        Assert.Equal(1, GameData.Instance.PerfectCount);
        zombie.transform.position = new Vector3(0f, -2.13f, 16f);
        Shoot(runner, zombie, 1f);
        // Beyond the pistol's 15 m, half.
        Assert.Equal(25f, TestGame.Hp(zombie), 3);
        Assert.Contains("bulletCountText: 5/186", runner.Show());

        runner.Click("GamePlayerUI", "ExchangeOnClick");
        runner.Frames(70);
        zombie.transform.position = new Vector3(0f, -2.13f, 2f);
        int body = GameData.Instance.AttackCount, head = GameData.Instance.PerfectCount;
        float hp = TestGame.Hp(zombie);
        Shoot(runner, zombie, 0.6f);
        body = GameData.Instance.AttackCount - body;
        head = GameData.Instance.PerfectCount - head;
        // Nine pellets land, on the zombie or the ground and wall; each hit does a ninth of
        // 80 x (1 + 0.1 for a gun above the level's grade) = 88, a head hit a ninth of 88 + 40.
        Assert.Equal(9, Effects("FX_shouji01").Length + Effects("FX_shouqiang_zidan01").Length);
        Assert.True(body + head > 1);
        Assert.Equal((body * 88f + head * 128f) / 9f, hp - TestGame.Hp(zombie), 3);
        Assert.Contains("bulletCountText: 5/186", runner.Show());
    }

    [Fact]
    public void AReloadFillsTheClipFromTheStockAfterItsTimeAndWithNoStockTheBulletPackOpens()
    {
        GameRunner runner = TestGame.StartLevel(1, data => data.SetPropCount(PropType.Bullet, 11));
        Assert.Contains("bulletCountText: 8/3", runner.Show());
        Fire(runner);
        runner.Click("GamePlayerUI", "BulletOnClick");
        Assert.Contains("bulletCountText: 7/3", runner.Show());
        runner.Frames(35);
        // The pistol reloads in 1.2 s.
        Assert.Contains("bulletCountText: 8/2", runner.Show());

        // The shot on an empty clip reloads instead.
        for (int i = 0; i < 9; i++)
        {
            Fire(runner);
        }
        Assert.Contains("bulletCountText: 0/2", runner.Show());
        runner.Frames(40);
        Assert.Contains("bulletCountText: 2/0", runner.Show());

        Fire(runner);
        Fire(runner);
        runner.Click("GamePlayerUI", "FireOnDown");
        Assert.True(GameData.Instance.IsPause);
        Assert.Contains("[PropNotEnoughBox]", runner.Show());
    }

    [Fact]
    public void SwitchingBringsTheOtherGunWithItsClipCrosshairAndIconAndAnAutomaticFiresWhileHeld()
    {
        GameRunner runner = TestGame.StartLevel(1, data =>
        {
            data.SetHaveGunStr("11|21");
            data.SetWeaponEquipStr("11|21");
        });
        Fire(runner);

        runner.Click("GamePlayerUI", "ExchangeOnClick");
        string screen = runner.Show();
        Assert.Contains("bulletCountText: 30/162", screen);
        Assert.Contains("targetSprite <target_chongfeng>", screen);
        Assert.Contains("currentGunIcon <gun_21>", screen);
        Assert.True(GameRunner.Find("Gun21").activeSelf && GameRunner.Find("Gun11") == null);

        // Held for a second, it fires every 0.1 s: ten shots; let go, it stops.
        runner.Click("GamePlayerUI", "FireOnDown");
        runner.Frames(25);
        runner.Click("GamePlayerUI", "FireOnUp");
        Assert.Contains("bulletCountText: 20/162", runner.Show());
        runner.Frames(30);
        Assert.Contains("bulletCountText: 20/162", runner.Show());

        runner.Click("GamePlayerUI", "ExchangeOnClick");
        Assert.Contains("bulletCountText: 7/162", runner.Show());
        Assert.Contains("targetSprite <target_handgun>", runner.Show());
    }

    [Fact]
    public void ZombiesComeByTheirSpawnPointsAttackWakeAndDieAndAClearedStopStartsTheNext()
    {
        GameRunner runner = TestGame.StartLevel(1);
        runner.Frames(30);
        // The first point: three walkers after 1 s; the second waits until they are dead.
        ZombieItem[] first = TestGame.Zombies();
        Assert.Equal(new[] { "Zombie1", "Zombie1", "Zombie1" }, first.Select(z => z.name));
        Assert.All(first, z => Assert.Equal(ZombieState.Run, z.state));
        Kill(runner, first[0]);
        Kill(runner, first[1]);
        Assert.Single(TestGame.Zombies(), z => z.state != ZombieState.Dead);

        TestGame.Until(runner, () => GameData.Instance.Hp < 100);
        runner.Frames(1);
        Assert.Equal(ZombieState.Attack, first[2].state);
        Assert.Equal(95f, GameData.Instance.Hp);
        Assert.Contains("hpSprite <hp_bar> 95%", runner.Show());
        Assert.Single(Effects("FX_zhuahen01"));
        Assert.NotEqual(0f, CameraManager.Instance.transform.parent.localEulerAngles.y);

        Kill(runner, first[2]);
        Assert.Equal(3, GameData.Instance.KillCount);
        Assert.Equal(3, GameData.Instance.GetKillCount(ZombieType.Common));
        Assert.Equal(3, GameData.Instance.HeadShootCount);
        Assert.False(first[2].headObj.activeSelf);
        Material skin = first[2].materialList[0];
        runner.Frames(30);
        Assert.InRange(skin.GetFloat("_SliceAmount"), 0.3f, 0.7f);
        runner.Frames(40);
        Assert.False(first[2].gameObject.activeSelf);
        Assert.DoesNotContain(first[2], GameData.Instance.GamePauseEvent.GetInvocationList().Select(handler => handler.Target));

        ZombieItem[] second = TestGame.Zombies().Where(z => z.state != ZombieState.Dead).ToArray();
        Assert.Equal(new[] { "Zombie1", "Zombie2" }, second.Select(z => z.name));
        Kill(runner, second[0]);
        Kill(runner, second[1]);
        Assert.Equal(1, GameData.Instance.GetKillCount(ZombieType.Fast));

        // The stop is cleared: the player walks on to the next, where two zombies wait until one
        // is hit.
        Assert.Equal(new Vector3(0f, -2.13f, 15f), PlayerController.Instance.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        ZombieItem[] idle = TestGame.Zombies().Where(z => z.state == ZombieState.Idle).ToArray();
        Assert.Equal(2, idle.Length);
        Vector3 waiting = idle[1].transform.position;
        runner.Frames(10);
        Assert.Equal(waiting, idle[1].transform.position);
        Shoot(runner, idle[0], 1f);
        Assert.True(TestGame.Hp(idle[0]) < 100f);
        Assert.All(idle, z => Assert.Equal(ZombieState.Run, z.state));
        Assert.NotEqual(waiting, idle[1].transform.position);
    }

    [Fact]
    public void ClearCountsKillsDownToAWinStickCountsTheTimeAndProtectIsLostWithTheNpc()
    {
        GameRunner runner = TestGame.StartLevel(1);
        Assert.Equal(9, GameData.Instance.MissionCount);
        runner.Frames(30);
        Kill(runner, TestGame.Zombies()[0]);
        Assert.Equal(9 - GameData.Instance.KillCount, GameData.Instance.MissionCount);
        for (int i = 0; i < 40 && !GameData.Instance.IsGameEnd; i++)
        {
            ZombieItem alive = TestGame.Zombies().FirstOrDefault(z => z.state != ZombieState.Dead);
            if (alive == null)
            {
                runner.Frames(30);
                continue;
            }
            Kill(runner, alive);
        }
        Assert.Equal(0, GameData.Instance.MissionCount);
        Assert.True(GameData.Instance.IsGameEnd && GameData.Instance.IsWin);

        runner = TestGame.StartLevel(3, OpenAll);
        int left = GameData.Instance.MissionCount;
        runner.Frames(300);
        Assert.Equal(left - 10, GameData.Instance.MissionCount);
        Assert.Contains("missionText: 坚守" + (left - 10) + "秒", runner.Show());

        // The NPC shoots the zombies that come near, with a hit effect where it hits.
        runner = TestGame.StartLevel(5, OpenAll);
        NpcController npc = NpcController.Instance;
        TestGame.Until(runner, () => TestGame.Zombies().Any(z => TestGame.Hp(z) < 140f));
        ZombieItem target = TestGame.Zombies().First(z => TestGame.Hp(z) < 140f);
        Assert.InRange(Vector3.Distance(Effects("FX_shouji01")[0].position, target.transform.position), 0f, 1.5f);
        TestGame.Until(runner, () => npc.Hp < 100f);
        TestGame.Until(runner, () => GameData.Instance.IsGameEnd);
        Assert.True(npc.Hp <= 0f);
        Assert.False(GameData.Instance.IsWin);
        // The dead NPC shoots no more; revived, it can be lost again.
        ZombieItem[] near = TestGame.Zombies();
        float[] hps = near.Select(TestGame.Hp).ToArray();
        runner.Frames(200);
        Assert.Equal(hps, near.Select(TestGame.Hp));
        PayBuild.PayBuildPayManage.NextResult = "Success";
        runner.Click("RebornBox", "ReborenOnClick");
        Assert.False(GameData.Instance.IsGameEnd);
        TestGame.Until(runner, () => GameData.Instance.IsGameEnd);
        Assert.False(GameData.Instance.IsWin);
    }
}
