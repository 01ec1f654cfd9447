using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene table: the root objects that the game expects in each scene it loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A level scene: the GameManager that loads the level's pools, player and boxes, the UI
    /// camera, and the ground and walls.
    /// </summary>
    private static readonly string[] levelScene = { "GameManager", "UICamera", "tk2dUIManager", "Ground", "Wall" };

    private static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>
    {
        { "Loading", new[] { "LoadingManager" } },
        { "UIScene", new[] { "UICamera", "tk2dUIManager", "UIItemPool", "UIGunPool", "GunCameraManager", "UIBoxPool", "UIManager" } },
        { "OfficeScene", levelScene },
        { "MarketScene", levelScene },
        { "StreetScene", levelScene },
        { "SewerScene", levelScene },
        { "TrainScene", levelScene },
        { "HouseScene", levelScene },
        { "CityScene", levelScene },
    };

    public static void Build(string sceneName)
    {
        string[] roots;
        if (!table.TryGetValue(sceneName, out roots))
        {
            throw new ArgumentException("no scene " + sceneName);
        }
        foreach (string root in roots)
        {
            UnityEngine.Object.Instantiate(Resources.Load(root)).name = root;
        }
    }
}
