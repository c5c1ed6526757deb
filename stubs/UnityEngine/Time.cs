// Stand-in for UnityEngine.Time (engine): game time, advanced by the frame loop (Engine.Frame) by a fixed
// step scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;
        static float s_LevelStart;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; }
        public static float timeSinceLevelLoad { get { return time - s_LevelStart; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        static Time() { Reset(); }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            time = s_LevelStart = 0f;
            frameCount = 0;
            deltaTime = Engine.FrameTime;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float step)
        {
            frameCount++;
            // deltaTime is the fixed step times timeScale, not the measured real time of the frame
            // as in Unity.
            deltaTime = step * s_TimeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { s_LevelStart = time; }
    }
}
