// Stand-in for the Unity engine: Time (advanced by EngineLoop, one step per frame).
namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;
        private static double unscaledTime_;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float time
        {
            get { return (float)scaledTime; }
        }

        internal static double preciseTime
        {
            get { return scaledTime; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledTime_; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)unscaledTime_; }
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            unscaledTime_ += frameTime;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = 0.0;
            unscaledTime_ = 0.0;
            timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
