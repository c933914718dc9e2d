using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads through Unity Ads. The scene holds one; each ShowRewardedAds reports its
/// result once to OnAdsResultHandler (Unity Ads reports Failed when no ad is ready).
/// </summary>
public class TestAds : MonoBehaviour
{
    public const string RewardedPlacementId = "rewardedVideo";

    public static TestAds instance;

    public string GameId;
    public bool TestMode = true;
    public Action<ShowResult> OnAdsResultHandler;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InitializeAds();
    }

    public static bool IsReady()
    {
        return Advertisement.IsReady(RewardedPlacementId);
    }

    public void InitializeAds()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(GameId, TestMode);
        }
    }

    public void ShowRewardedAds()
    {
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(RewardedPlacementId, options);
    }

    private void HandleShowResult(ShowResult result)
    {
        OnAdsResultHandler?.Invoke(result);
    }
}
