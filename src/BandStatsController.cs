/*
 * Shows the player's level and experience stars. After a level-up it fills a notification panel
 * with the gains, once. The star count and the level-up flag come from PlayerPrefs, and the level
 * comes from PlayerPrefsConstants.
 */
using UnityEngine;
using UnityEngine.UI;

public class BandStatsController : Controller
{
    private const string equipmentNotificationTag = "Rank {0} Equipment Unlocked";
    private const string activeSkillNotificationTag = "Level {0} Active Skill Unlocked";
    private const string passiveSkillNotificationTag = "Level {0} Passive Skill Unlocked";
    private const string damageIncreasedMessage = "Damage Increased ";
    private const string armorIncreasedMessage = "Health Increased";
    private const string levelPrefix = "Lvl ";
    public const string BandNameTag = "Band Name";

    /// <summary>
    /// Stars per level; the display shows only the remainder.
    /// </summary>
    public const int StarPerLevel = 9;

    public GameObject LevelUpNotificationPanel;

    public BandMenuSkillsController BandMenuSkillsController;


    public Image[] ExpStars;

    public Text LevelUpNotificationValueLabel;
    public Text LevelNotificationValueLabel;
    public Text LevelUpLevelLabel;


    public override void Initialize()
    {
        SetCurrentExp();
        CheckRecentlyLeveledUp();
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        LevelNotificationValueLabel.text = currentLevel.ToString();
        LevelUpLevelLabel.text = levelPrefix + currentLevel.ToString();
    }

    private void SetCurrentExp()
    {
        int currentExperience = PlayerPrefs.GetInt("Current Stars", 0);
        // Example: 20 stars give 20 % 9 = 2 filled, and exactly 9 shows none. Stars are only
        // switched on here, never off.
        int filledStarCount = currentExperience % StarPerLevel;
        for (int starIndex = 0; starIndex < filledStarCount; starIndex++)
        {
            ExpStars[starIndex].gameObject.SetActive(true);
        }
    }

    private void CheckRecentlyLeveledUp()
    {
        if (PlayerPrefs.GetInt("Recently Leveled Up", 0) == 0)
        {
            return;
        }

        // The flag is cleared at once so that the panel appears a single time for each level-up.
        PlayerPrefs.SetInt("Recently Leveled Up", 0);
        LevelUpNotificationPanel.SetActive(true);
        // The label is emptied before lines are appended to it.
        InitializeLevelUpNotificationValueLabel();
        AddLevelUpNotification(damageIncreasedMessage);
        AddLevelUpNotification(armorIncreasedMessage);
        CheckUnlockedActiveSkill();
        CheckUnlockedPassiveSkill();
    }

    private void InitializeLevelUpNotificationValueLabel()
    {
        LevelUpNotificationValueLabel.text = string.Empty;
    }

    private void CheckUnlockedEquipment()
    {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        if (currentLevel % 5 != 0)
        {
            return;
        }
        AddLevelUpNotification(string.Format(equipmentNotificationTag, (ItemInventoryList.GetAvailableItemRank() + 1).ToString()));
    }

    private void CheckUnlockedActiveSkill()
    {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        // Skill lines are added only at every fifth level, such as 5 or 10.
        if (currentLevel % 5 != 0)
        {
            return;
        }
        AddLevelUpNotification(string.Format(activeSkillNotificationTag, (BandMenuSkillsController.GetCurrentAvailableActivateSkillCount()).ToString()));
    }

    private void CheckUnlockedPassiveSkill()
    {
        int currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        if (currentLevel % 5 != 0)
        {
            return;
        }
        AddLevelUpNotification(string.Format(passiveSkillNotificationTag, (BandMenuSkillsController.GetCurrentAvailablePassiveSkillCount()).ToString()));
    }

    private void AddLevelUpNotification(string notification)
    {
        // Each notification becomes its own line.
        LevelUpNotificationValueLabel.text = LevelUpNotificationValueLabel.text + notification + System.Environment.NewLine;
    }
}
