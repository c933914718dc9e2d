// Plain stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms), written for
// this project. As Unity's local platform does, signing in always succeeds, at once, for a local player.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }

        void Authenticate(Action<bool> callback);
    }

    class LocalUser : ILocalUser
    {
        public string userName { get; private set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            userName = "Local Player";
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
    }
}
