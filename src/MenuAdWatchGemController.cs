/*
 * Lets the player watch rewarded ads for gems, at most MaxAdCount per calendar day, with the daily
 * count and the last reset time kept in PlayerPrefs. ShowAd first resets the count if the saved
 * day is earlier than today, and refuses with a message once the cap is reached. Otherwise it
 * hands AdCallbackHandler to TestAds and shows an ad; only a finished ad reaches
 * InitializeAdResult, which grants GemReward and raises the count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuAdWatchGemController : Controller {
    public const int        MaxAdCount = 3;
    public const string     GemAdCount = "Gem Ad Count";
    public const string     CurrentDate = "Current Ad Date";
    public const string     noMoreAdsTitle = "NO ADS LEFT";
    public const string     noMoreAdsMessage = "Come back tomorrow for more ads.";
    public Button           AdButton;
    public GemShopController GemShopController;
    public MessagePanel      MessagePanel;
    public int              GemReward;
    public GameObject       MenuGemAdPanel;
    public Text             GemRewardValueLabel;
    
    public override void Initialize(){

    }
    void Update(){
        UpdateAdsButton();
    }

    private void UpdateAdsButton()
    {
    }

    public void CheckResetAdCount()
    {
        // The saved value is written and parsed with the same invariant format; with no saved
        // value, the DateTime.MinValue default makes the first check always reset the count.
        string value = PlayerPrefs.GetString(CurrentDate, DateTime.MinValue.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        DateTime timeValue = DateTime.ParseExact(value, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

        // Only the calendar days are compared: a reset saved at 23:59 counts as stale one minute
        // after midnight, while any later time on the same day does not.
        if (DateTime.Now.Date > timeValue.Date) {
            ResetAdCount();
        }
        
    }
    public void ResetAdCount()
    {
        PlayerPrefs.SetInt(GemAdCount, 0);
        PlayerPrefs.SetString(CurrentDate, DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
    }
    public int GetGemAdCount() 
    {
        int gemAdCount = PlayerPrefs.GetInt(GemAdCount, 0);
        Debug.Log("Gem Ad Count = " + gemAdCount);
        return gemAdCount;
    }
    public void IncreaseGemAdCount()
    {
        int gemAdCount = GetGemAdCount() + 1;
        PlayerPrefs.SetInt(GemAdCount, gemAdCount);
    }
    public void ShowAd(string zone = "")
    {
        CheckResetAdCount();
        // Reaching MaxAdCount (3) blocks further ads until a later day's reset sets the count back
        // to 0.
        if (GetGemAdCount() == MaxAdCount)
        {
            MessagePanel.InitializeMessageOnly(noMoreAdsMessage, noMoreAdsTitle);
            return;
        }

        if (!TestAds.IsReady() && TestAds.instance != null)
        {
            TestAds.instance.InitializeAds();
        }
        if (TestAds.instance != null)
        {
            // The button stays disabled until AdCallbackHandler re-enables it, whatever the
            // result.
            AdButton.interactable = false;
            TestAds.instance.OnAdsResultHandler = AdCallbackHandler;
            TestAds.instance.ShowRewardedAds();
        }
        
    }
    void AdCallbackHandler(ShowResult result)
    {
        AdButton.interactable = true;
        switch(result){
            case ShowResult.Finished:
                InitializeAdResult();
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;

        }
    }

    public void InitializeAdResult()
    {
        GemShopController.AddGem(GemReward);
        MenuGemAdPanel.SetActive(true);
        GemRewardValueLabel.text = GemReward + " Gems";
        IncreaseGemAdCount();
    }
}
