// Stands in for UnityEngine.Time: the clock that EngineLoop.Step moves.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        /// <summary>Scaled seconds since start.</summary>
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is the raw frame delta, not averaged over recent frames as Unity's smoothDeltaTime
        /// is.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float realDelta)
        {
            deltaTime = realDelta * s_TimeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }
    }
}
