// Plain stand-in for the game engine: frame time at a fixed 60 frames a second.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 60f;

        internal static double timeExact;
        private static float _timeScale = 1f;

        // Scaled length of the current frame.
        public static float deltaTime { get { return FrameLength * _timeScale; } }

        // Scaled time since the start.
        public static float time { get { return (float)timeExact; } }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeExact = 0;
            _timeScale = 1f;
            frameCount = 0;
        }

        internal static void BeginFrame()
        {
            frameCount++;
            timeExact += deltaTime;
        }
    }
}
