// Stand-in for the Unity engine: SceneManager (loads at the end of the frame through SceneBuilder).
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Builds the root objects of the named scene (set by the example program's scene table).
        public static Action<string> SceneBuilder;

        internal static string activeName = "";
        internal static string pendingName;
        internal static AsyncOperation pendingOperation;

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        public static void LoadScene(string sceneName)
        {
            pendingName = sceneName;
            pendingOperation = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingName = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        // Run by EngineLoop at the end of each frame.
        internal static void EndOfFrame()
        {
            if (pendingName == null)
            {
                return;
            }
            AsyncOperation op = pendingOperation;
            if (op != null && !op.allowSceneActivation)
            {
                op.steps++;
                // While activation is withheld, progress climbs 0.1 each frame and stops at 0.9;
                // Unity also holds at 0.9, but its climb follows the real loading, not a fixed
                // step.
                op.progress = op.steps >= 9 ? 0.9f : op.steps * 0.1f;
                return;
            }
            string name = pendingName;
            pendingName = null;
            pendingOperation = null;
            EngineLoop.UnloadScene();
            activeName = name;
            EngineLoop.Build(() =>
            {
                if (SceneBuilder != null)
                {
                    SceneBuilder(name);
                }
            });
            if (op != null)
            {
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            activeName = "";
            pendingName = null;
            pendingOperation = null;
        }
    }
}
