[System.Serializable]
public class RoadieDestination
{
    public string Name;
    /// <summary>
    /// Items brought back from a successful errand; the inventory must have this many free slots.
    /// </summary>
    public int SuccessCount;
    /// <summary>
    /// Percentage, 0 to 100. 30 fails on rolls 0..30.
    /// </summary>
    public int FailureChance;
    public float ErrandDurationInHours;
    /// <summary>
    /// Gems that bring the items back after a failed errand.
    /// </summary>
    public int RetrieveGemCost;
}
