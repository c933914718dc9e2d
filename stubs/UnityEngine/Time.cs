// Plain stand-in for the Unity engine's Time, written for this project: a virtual clock that the Engine loop
// advances by Engine.FrameTime real seconds a frame (game time by that times timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal const float fixedDeltaTime = 0.02f;
        internal static double gameTime;
        internal static double realTime;
        internal static double fixedTime;
        internal static bool inFixedStep;
        static float frameDeltaTime;
        static float frameUnscaledDeltaTime;

        /// <summary>Scaled game time; inside FixedUpdate, the fixed step's time.</summary>
        public static float time { get { return (float)(inFixedStep ? fixedTime : gameTime); } }

        /// <summary>Scaled time of this frame; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; } }

        public static float unscaledDeltaTime { get { return frameUnscaledDeltaTime; } }

        /// <summary>Virtual real time: advances every frame, whatever timeScale is.</summary>
        public static float realtimeSinceStartup { get { return (float)realTime; } }

        public static float timeScale { get; set; } = 1;

        internal static void BeginFrame(float realDelta)
        {
            frameUnscaledDeltaTime = realDelta;
            frameDeltaTime = realDelta * timeScale;
            realTime += realDelta;
            gameTime += frameDeltaTime;
        }

        internal static void Reset()
        {
            gameTime = 0;
            realTime = 0;
            fixedTime = 0;
            inFixedStep = false;
            frameDeltaTime = 0;
            frameUnscaledDeltaTime = 0;
            timeScale = 1;
        }
    }
}
