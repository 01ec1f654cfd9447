using System;
using System.IO;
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
    /// Drops every plain singleton and the cross-scene state, as a new run of the program would.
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
        GameRunner runner = new GameRunner(NewSaveDir());
        runner.Start();
        return runner;
    }
}
