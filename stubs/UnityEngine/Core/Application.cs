// Stand-in for the Unity engine: Application, SystemInfo and LayerMask.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityStandIn");
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class SystemInfo
    {
        // The device the example stands in for has a gyroscope; its attitude is set through Input.
        public static bool supportsGyroscope { get; set; } = true;
    }

    public struct LayerMask
    {
        // Unity's built-in layers and the project's own (its layer settings); an unknown name is -1.
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Guide", 8 }, { "First", 13 }, { "Zombie", 15 }, { "Wall", 16 }
        };

        public int value;

        public static int NameToLayer(string layerName)
        {
            int layer;
            return layers.TryGetValue(layerName, out layer) ? layer : -1;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }
}
