// Plain stand-in for the Unity engine's Resources, written for this project.
namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Nothing to unload; the operation is done at the end of the frame.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            Engine.CompleteAtEndOfFrame(op);
            return op;
        }
    }
}
