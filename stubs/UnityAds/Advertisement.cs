// Plain stand-in for the legacy Unity Ads API (UnityEngine.Advertisements: Advertisement, ShowOptions, ShowResult),
// written for this project from what TestAds calls. No video is shown: once initialized every placement is ready,
// and showing one reports Finished to the callback at once, as if the ad was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        /// <summary>Finished when the placement is ready, Failed when it is not.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
