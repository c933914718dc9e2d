// Plain stand-in for the proxy activity of the Android Native plugin (SA.Android.App), written for this project
// from what GauntletMenuController calls. No Android screen exists here: starting an activity opens nothing and
// calls back at once, as when the player closes the screen straight away.
using System;
using SA.Android.Content;

namespace SA.Android.App
{
    public class AN_ActivityResult
    {
    }

    public class AN_ProxyActivity
    {
        public bool StartActivityForResult(AN_Intent intent, Action<AN_ActivityResult> callback)
        {
            callback?.Invoke(new AN_ActivityResult());
            return true;
        }

        /// <summary>Nothing was opened, so there is nothing to close.</summary>
        public void Finish()
        {
        }
    }
}
