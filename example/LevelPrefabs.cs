using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefab table of the level scenes: what the names of the player rig, the weapons, the
/// zombies and the level's boxes cannot give.
/// </summary>
public static class LevelPrefabs
{
    public static readonly Dictionary<string, Action<GameObject>> Table = new Dictionary<string, Action<GameObject>>
    {
    };
}
