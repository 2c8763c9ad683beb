// Stand-in for the Unity engine: Time (frames of 1/30 s).
namespace UnityEngine
{
    /// <summary>Frame time; one frame is 1/30 s of unscaled time.</summary>
    public static class Time
    {
        internal const float FrameSeconds = 1f / 30f;
        internal static double scaledTime;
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

        public static int frameCount { get; internal set; }

        public static double timeAsDouble
        {
            get { return scaledTime; }
        }

        /// <summary>Starts a new frame: advances the clocks.</summary>
        internal static void BeginFrame()
        {
            frameCount++;
            frameDelta = FrameSeconds * scale;
            scaledTime += frameDelta;
        }
    }
}
