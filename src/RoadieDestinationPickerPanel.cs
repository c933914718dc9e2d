using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One destination in the picker. Choosing it sends the roadie of RoadieController.CurrentRoadieButton.
/// </summary>
public class RoadieDestinationPickerPanel : MonoBehaviour
{
    private const string hourSuffix = "h";
    private const string percentSuffix = "%";

    public RoadieController RoadieController;
    public RoadieDestination RoadieDestination;

    public Text NameValueLabel;
    public Text DurationValueLabel;
    public Text ItemCountValueLabel;
    public Text SuccessChanceValueLabel;

    public void Initialize()
    {
        NameValueLabel.text = RoadieDestination.Name;
        DurationValueLabel.text = RoadieDestination.ErrandDurationInHours + hourSuffix;
        ItemCountValueLabel.text = RoadieDestination.SuccessCount.ToString();
        // Success needs a roll above FailureChance out of 0..99, so 30 gives 69%.
        SuccessChanceValueLabel.text = System.Math.Max(0, 99 - RoadieDestination.FailureChance) + percentSuffix;
    }

    public void OnClick()
    {
        RoadieController.StartErrand(this);
    }
}
