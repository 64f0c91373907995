// Stand-in for UnityEngine.Time: the player loop's clock, advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        /// <summary>
        /// Unlike Unity's, this holds still between host updates instead of reading the clock live.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; internal set; }
    }
}
