using UnityEngine;

public static class PlayerPrefsConstants
{
    private const int starPerLevel = 9;

    private const string currentStarsTag = "Current Stars";
    private const string currentAvailableActiveSkillCountTag = "Current Available Active Skill Count";
    // Spelled as BandMenuSkillsController writes it.
    private const string currentAvailablePassiveSkillCountTag = "Current Avaialbe Passive Skill Count";
    private const string currentAvailableDistrictIndexTag = "Current Available District Index";
    private const string currentAvailableStageIndexTag = "Current Available Stage Index";

    /// <summary>
    /// Nine stars fill one level and levels start at 1: 0 to 8 stars is level 1, 9 is level 2.
    /// </summary>
    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentStarsTag, 0) / starPerLevel + 1;
    }

    /// <summary>
    /// The highest active skill count already announced. One skill is open from the start, so the
    /// default is 1.
    /// </summary>
    public static int GetCurrentAvailableActiveSkillCount()
    {
        return PlayerPrefs.GetInt(currentAvailableActiveSkillCountTag, 1);
    }

    public static int GetCurrentAvailablePassiveSkillCount()
    {
        return PlayerPrefs.GetInt(currentAvailablePassiveSkillCountTag, 0);
    }

    /// <summary>
    /// District 0 is open from the start.
    /// </summary>
    public static int GetCurrentAvailableDistrictIndex()
    {
        return PlayerPrefs.GetInt(currentAvailableDistrictIndexTag, 0);
    }

    public static void SetCurrentAvailableDistrictIndex(int index)
    {
        PlayerPrefs.SetInt(currentAvailableDistrictIndexTag, index);
    }

    public static int GetCurrentAvailableStageIndex()
    {
        return PlayerPrefs.GetInt(currentAvailableStageIndexTag, 0);
    }

    public static void SetCurrentAvailableStageIndex(int index)
    {
        PlayerPrefs.SetInt(currentAvailableStageIndexTag, index);
    }
}
