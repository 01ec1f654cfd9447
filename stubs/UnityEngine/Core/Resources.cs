// Stand-in for the Unity engine: Resources and TextAsset (text files next to the program, prefabs by name).
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        // Builds a live GameObject for a prefab path (set by the example program).
        public static Func<string, GameObject> PrefabFactory;

        // What Load returns for a path that is not a text file: Object.Instantiate turns it into a GameObject.
        internal sealed class PrefabReference : Object
        {
            internal readonly string path;

            internal PrefabReference(string path)
            {
                this.path = path;
                int slash = path.LastIndexOf('/');
                name = slash >= 0 ? path.Substring(slash + 1) : path;
            }
        }

        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string candidate in new[] { path + ".json", path + ".txt", path })
            {
                string file = Path.Combine(folder, candidate);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    return asset;
                }
            }
            return new PrefabReference(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
