// Stand-in for the Unity engine: Time (frames of 1/30 s).
namespace UnityEngine
{
    /// <summary>Frame time; one frame is 1/30 s of unscaled time.</summary>
    public static class Time
    {
        internal const float FrameSeconds = 1f / 30f;
        internal static double scaledTime;
        internal static double unscaledTimeSum;
        private static float scale = 1f;
        private static float frameDelta = FrameSeconds;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0 ? 0 : value; }
        }

        public static float deltaTime
        {
            get { return frameDelta; }
        }

        public static float smoothDeltaTime
        {
            get { return frameDelta; }
        }

        public static float unscaledDeltaTime
        {
            get { return FrameSeconds; }
        }

        public static float fixedDeltaTime
        {
            get { return FrameSeconds; }
        }

        public static int frameCount { get; internal set; }

        public static float time
        {
            get { return (float)scaledTime; }
        }

        public static double timeAsDouble
        {
            get { return scaledTime; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledTimeSum; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)unscaledTimeSum; }
        }

        /// <summary>Starts a new frame: advances the clocks.</summary>
        internal static void BeginFrame()
        {
            frameCount++;
            frameDelta = FrameSeconds * scale;
            scaledTime += frameDelta;
            unscaledTimeSum += FrameSeconds;
        }

        internal static void Reset()
        {
            frameCount = 0;
            scaledTime = 0;
            unscaledTimeSum = 0;
            scale = 1f;
            frameDelta = FrameSeconds;
        }
    }
}
