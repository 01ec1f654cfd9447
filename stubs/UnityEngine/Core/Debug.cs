// Stand-in for the Unity engine: Debug (one line per message on Console.Out).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // The example and the tests run the game as a development build does.
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("Exception: " + exception.GetType().FullName + ": " + exception.Message);
        }
    }
}
