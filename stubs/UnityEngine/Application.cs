// Plain stand-in for the Unity engine's Application, written for this project.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        /// <summary>The game runs as its Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Stored only; the host's frame rate is Engine.FrameTime.</summary>
        public static int targetFrameRate { get; set; } = -1;
    }
}
