using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a temporary save folder, with the engine and the
/// game's singletons fresh.
/// </summary>
public static class TestGame
{
    public static string NewSaveDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Fresh(dir);
        return dir;
    }

    /// <summary>
    /// Drops every plain singleton and the game's static state, as a new run of the program would.
    /// </summary>
    public static void Fresh(string saveDir)
    {
        EngineLoop.Reset();
        Application.persistentDataPath = saveDir;
        foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(SingletonBase<>))
                {
                    baseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
        Global.CurrentSceneName = "UIScene";
        Global.FirstShowBox = UIBoxType.HomeBox;
        Global.IsFirstIn = true;
    }

    public static GameRunner Start()
    {
        return Start(data => { });
    }

    /// <summary>
    /// Starts on a save that the setup has changed, as a player who got there would.
    /// </summary>
    public static GameRunner Start(Action<PlayerData> setup)
    {
        GameRunner runner = new GameRunner(NewSaveDir());
        // Past the home screen's one-time offers, which would open over it.
        PlayerData.Instance.SetIsShowedMonthCardGift(true);
        PlayerData.Instance.SetIsShowedChangXiangGift(true);
        setup(PlayerData.Instance);
        PlayerData.Instance.SaveData();
        runner.Start();
        return runner;
    }

    public static GameRunner StartWithoutTutorial()
    {
        return Start(data => data.SetGuideState(false));
    }

    /// <summary>
    /// From home into an open level of chapter 1 on normal; the seed, the level's, places the
    /// zombies.
    /// </summary>
    public static GameRunner StartLevel(int level, Action<PlayerData> setup = null)
    {
        UnityEngine.Random.InitState(level);
        GameRunner runner = Start(data =>
        {
            data.SetGuideState(false);
            setup?.Invoke(data);
        });
        runner.Click("HomeBox", "LevelOnClick");
        runner.Click("LevelItem" + level, "LevelOnClick");
        runner.Click("LevelInfoBox", "StarGameOnClick");
        return runner;
    }

    /// <summary>
    /// The zombies of the level that are not dead.
    /// </summary>
    public static ZombieItem[] Zombies()
    {
        return UnityEngine.Object.FindObjectsOfType<ZombieItem>().Where(z => z.state != ZombieState.Dead).ToArray();
    }

    /// <summary>
    /// Runs frames until done holds, and fails if it never does.
    /// </summary>
    public static void Until(GameRunner runner, Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            runner.Frames(1);
        }
        Assert.True(done());
    }

    public static float Hp(ZombieItem zombie)
    {
        return (float)typeof(ZombieItem).GetField("hp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zombie);
    }

    /// <summary>
    /// Quits and starts again on the same save, as the next run of the program does.
    /// </summary>
    public static GameRunner Restart(GameRunner runner)
    {
        runner.Quit();
        Fresh(runner.SaveDir);
        GameRunner next = new GameRunner(runner.SaveDir);
        next.Start();
        return next;
    }

    public static T Box<T>(string name) where T : Component
    {
        return GameRunner.Find(name).GetComponent<T>();
    }
}
