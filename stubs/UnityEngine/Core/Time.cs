// Stand-in for the Unity engine: Time (advanced by EngineLoop, one step per frame).
namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static double preciseTime
        {
            get { return scaledTime; }
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            // Unity caps deltaTime at Time.maximumDeltaTime; this stub passes any frame length
            // through with no cap.
            deltaTime = frameTime * timeScale;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = 0.0;
            timeScale = 1f;
            deltaTime = 0f;
            frameCount = 0;
        }
    }
}
