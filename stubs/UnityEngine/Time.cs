// Stand-in for Unity's Time: a fixed step (StandIn.Engine.Step) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = StandIn.Engine.Step;
        public static float fixedUnscaledDeltaTime { get { return StandIn.Engine.Step; } }
        /// <summary>
        /// smoothDeltaTime is plain deltaTime here, with none of Unity's smoothing.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }
        public static float fixedTime { get { return time; } }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Follows the simulated steps here, not the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void ResetClock()
        {
            timeScale = 1f; deltaTime = 0f; unscaledDeltaTime = 0f; time = 0f; unscaledTime = 0f;
            frameCount = 0; levelLoadTime = 0f; fixedDeltaTime = StandIn.Engine.Step;
        }
    }
}
