using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop countdown: refreshes every character's equipment offers once ShopRefreshRate seconds have
/// passed since "Shop Refresh Timer", and shows the time left until the next refresh.
/// </summary>
public class RefreshTimer : MonoBehaviour
{
    public ShopController ShopController;
    public Text TimerValueLabel;

    void Update()
    {
        CheckIfRefresh();
        InitializeTimerValueLabel();
    }

    private void CheckIfRefresh()
    {
        if (ShopController.GetTimePassed() > ShopController.ShopRefreshRate)
        {
            ShopController.RefreshEquipments();
        }
    }

    /// <summary>
    /// Example: with a rate of 28800 and 1200 seconds into the period, shows "07h 40m 00s".
    /// </summary>
    private void InitializeTimerValueLabel()
    {
        float timeLeft = ShopController.ShopRefreshRate - ShopController.GetNormalizedTimerPassed();
        TimerValueLabel.text = TimeUtilities.SecondsToHoursMinutes(timeLeft);
    }
}
