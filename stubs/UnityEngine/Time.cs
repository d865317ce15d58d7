// Stand-in for the Unity engine's Time. Every frame lasts a fixed 1/60 s of real time, times
// timeScale for game time, so runs are the same every time.
namespace UnityEngine
{
    public static class Time
    {
        private const double FrameLength = 1.0 / 60.0;

        internal static double s_time;
        internal static double s_realTime;
        internal static int s_frameCount;
        private static float s_deltaTime;
        private static float s_timeScale = 1f;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_frameCount == 0 ? 0f : (float)FrameLength; }
        }

        /// <summary>
        /// There is only one scene, loaded at the start.
        /// </summary>
        public static float timeSinceLevelLoad
        {
            get { return time; }
        }

        /// <summary>
        /// The time of the latest fixed step, which the fixed 1/60 s frame matches.
        /// </summary>
        public static float fixedTime
        {
            get { return time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_realTime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance()
        {
            ++s_frameCount;
            s_deltaTime = (float)(FrameLength * s_timeScale);
            s_time += FrameLength * s_timeScale;
            s_realTime += FrameLength;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_realTime = 0;
            s_frameCount = 0;
            s_deltaTime = 0f;
            s_timeScale = 1f;
        }
    }
}
