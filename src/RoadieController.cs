using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Roadie errands in the menu. A RoadieButton opens the destination picker when idle and the skip
/// panel while its errand runs; the button itself reads the saved errand back from PlayerPrefs.
/// </summary>
public class RoadieController : Controller
{
    private const string skipTitle = "SKIP ERRAND";
    private const string gemCurrencyLabel = "Gems";
    private const float secondsPerHour = 3600f;

    public MenuArchitect MenuArchitect;
    public RoadieButton CurrentRoadieButton;
    public RoadieRewardPanel RoadieRewardPanel;
    public RoadieDestinationPickerPanel[] RoadieDestinationPickerPanels;
    public GameObject RoadieDestinationPickerPanelGroup;
    public GameObject RoadieSkipPanel;
    public Text SkipRemainingTimeValueLabel;
    public Text SkipGemCostValueLabel;
    /// <summary>
    /// Gems per started hour left. With 2.5 hours left and 10 per hour, a skip costs 30.
    /// </summary>
    public int SkipGemCostPerHour;

    public override void Initialize()
    {
        for (int i = 0; i < RoadieDestinationPickerPanels.Length; i++)
        {
            RoadieDestinationPickerPanels[i].Initialize();
        }
    }

    /// <summary>
    /// Writes the keys RoadieButton reads, then lets the button start its countdown. The start time
    /// uses the invariant culture, as RoadieButton parses it.
    /// </summary>
    public void StartErrand(RoadieDestinationPickerPanel roadieDestinationPickerPanel)
    {
        int roadieDestinationIndex = Array.IndexOf(RoadieDestinationPickerPanels, roadieDestinationPickerPanel);
        string roadieTag = CurrentRoadieButton.Tag;

        PlayerPrefs.SetInt(roadieTag + "Roadie Destination Index", roadieDestinationIndex);
        PlayerPrefs.SetString(roadieTag + "Roadie Timer Start Time", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt(roadieTag + RoadieButton.RoadieTimerStartedSuffix, 1);

        RoadieDestinationPickerPanelGroup.SetActive(false);
        CurrentRoadieButton.Initialize();
    }

    /// <summary>
    /// Only the current button writes the remaining time to the skip label.
    /// </summary>
    public void InitializeRoadieErrandSkipPanel(RoadieButton roadieButton)
    {
        if (CurrentRoadieButton != null)
        {
            CurrentRoadieButton.IsCurrentRoadieButton = false;
        }
        CurrentRoadieButton = roadieButton;
        CurrentRoadieButton.IsCurrentRoadieButton = true;

        SkipGemCostValueLabel.text = GetSkipGemCost().ToString();
        RoadieSkipPanel.SetActive(true);
    }

    public void CloseRoadieErrandSkipPanel()
    {
        CurrentRoadieButton.IsCurrentRoadieButton = false;
        RoadieSkipPanel.SetActive(false);
    }

    public int GetSkipGemCost()
    {
        return (int)Math.Ceiling(CurrentRoadieButton.RemainingTime / secondsPerHour) * SkipGemCostPerHour;
    }

    public void InitializeSkip()
    {
        int skipGemCost = GetSkipGemCost();
        MenuArchitect.GemShopController.CheckGems(skipGemCost, () =>
        {
            SkipRemainingTime();
        }, skipTitle, MessageConstants.GetItemActionMessage("Skip", skipGemCost.ToString(), gemCurrencyLabel));
    }

    /// <summary>
    /// Moves the saved start back by the whole minutes left, so the errand stays finished after a
    /// restart; the button then ends its countdown and closes the skip panel.
    /// </summary>
    private void SkipRemainingTime()
    {
        float remainingMinutes = (float)Math.Ceiling(CurrentRoadieButton.RemainingTime / 60f);
        CurrentRoadieButton.ReduceTime(remainingMinutes);
    }
}
