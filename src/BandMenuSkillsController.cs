/*
 * Builds the band menu's skills page for the character being previewed. It resets every active and
 * passive SkillSlotPanel, fills each panel with that character's skills, and marks which skills
 * the player level unlocks. It then restores the equipped slots from PlayerPrefs keys made of
 * character name, tag and slot number. SkillSlotPanel writes those same keys on equip or unequip
 * and then calls Initialize again, so the whole page is rebuilt from stored values after every
 * change.
 */
using UnityEngine;

public class BandMenuSkillsController : Controller
{
    private const int maxPassiveSkillsCount = 3;
    private const int skillAvailabilityDivider = 5;

    public BandMenuController BandMenuController;
    /// <summary>
    /// Empty-slot icons, one per character, indexed by
    /// MenuCharacterController.CurrentCharacterIndex.
    /// </summary>
    public Sprite[] SkillEmptySprites;
    public EquippedSkillSlot[] EquippedActiveSkillSlots;
    public EquippedSkillSlot EquippedPassiveSkillSlot;
    public GameObject Notification;
    public GameObject ActiveSkillNotification;
    public GameObject PassiveSkillNotification;
    public SkillSlotPanel[] ActiveSkillSlotPanels;
    public SkillSlotPanel[] PassiveSkillSlotPanels;

    private PlayerCharacter currentPlayer;

    /// <summary>
    /// The order matters. Reset binds every panel's button to Equip, so equipped slots are restored
    /// last; only then can they switch their panels to Unequip without being overwritten.
    /// </summary>
    public override void Initialize()
    {
        currentPlayer = BandMenuController.GetCurrentCharacterPreview();

        ResetSkillSlotPanels();

        InitializeActiveSkillsSlotPanels();
        InitializePassiveSkillsSlotPanels();

        InitializeEquippedActiveSkillSlots();
        InitializeEquippedPassiveSkillSlots();
    }

    public void InitializeEquippedActiveSkillSlots()
    {
        string currentCharacterName;
        currentCharacterName = BandMenuController.GetCurrentCharacterName();

        InitializeEquippedActiveSkillSlot1(currentCharacterName);
        IniatializEquippedActiveSkillSlot2(currentCharacterName);

        // Lights the equipped active slot that the next Equip would fill: slot 1 when slot 0 is
        // taken, otherwise slot 0. The helpers above first hide each indicator, so only this one
        // stays lit.
        EquippedActiveSkillSlots[GetAvailableSkillSlot(ActiveSkillSlotPanels[0].EquipmentTag)].CurrentEquippedSkillSlotIndicator.SetActive(true);
    }

    public void InitializeEquippedPassiveSkillSlots()
    {
        string currentCharacterName;
        int currentEquippedPlayerPlayerSkillIndex0;

        currentCharacterName = BandMenuController.GetCurrentCharacterName();
        // The default of -1 means a character with nothing stored starts with the passive slot
        // empty.
        currentEquippedPlayerPlayerSkillIndex0 = PlayerPrefs.GetInt(currentCharacterName + " Equipped Player Passive Skill " + 0, -1);

        InitializeEquippedSkillSlot(
            currentEquippedPlayerPlayerSkillIndex0,
            0,
            PassiveSkillSlotPanels,
            EquippedPassiveSkillSlot,
            currentPlayer.EquippedSkillsController.PassivePlayerSkills);
    }

    private void InitializeEquippedActiveSkillSlot1(string currentCharacterName)
    {
        int currentEquippedPlayerPlayerSkillIndex0;
        // The default of 0 equips the first active skill in slot 0 when nothing is stored, while
        // the second slot defaults to -1, which means empty.
        currentEquippedPlayerPlayerSkillIndex0 = PlayerPrefs.GetInt(currentCharacterName + " Equipped Player Active Skill " + 0, 0);

        InitializeEquippedSkillSlot(
            currentEquippedPlayerPlayerSkillIndex0,
            0,
            ActiveSkillSlotPanels,
            EquippedActiveSkillSlots[0],
            currentPlayer.EquippedSkillsController.ActiveSkills);
    }

    private void IniatializEquippedActiveSkillSlot2(string currentCharacterName)
    {
        int currentEquippedPlayerPlayerSkillIndex1;
        currentEquippedPlayerPlayerSkillIndex1 = PlayerPrefs.GetInt(currentCharacterName + " Equipped Player Active Skill " + 1, -1);

        InitializeEquippedSkillSlot(
            currentEquippedPlayerPlayerSkillIndex1,
            1,
            ActiveSkillSlotPanels,
            EquippedActiveSkillSlots[1],
            currentPlayer.EquippedSkillsController.ActiveSkills);
    }

    /// <summary>
    /// A negative index means empty. Otherwise the index selects both the skill and the panel,
    /// since panel i was filled with skill i. That panel's button becomes Unequip for slotIndex.
    /// </summary>
    private void InitializeEquippedSkillSlot(int currentSkillIndex, int slotIndex, SkillSlotPanel[] skillSlotPanels, EquippedSkillSlot equipSkillSlot, PlayerSkill[] playerSkills)
    {
        if (equipSkillSlot.CurrentEquippedSkillSlotIndicator != null)
        {
            equipSkillSlot.CurrentEquippedSkillSlotIndicator.gameObject.SetActive(false);
        }

        if (currentSkillIndex < 0)
        {
            ResetEquippedSlot(equipSkillSlot);
        }
        else
        {
            equipSkillSlot.Icon.sprite = playerSkills[currentSkillIndex].Icon;
            equipSkillSlot.Equipped = true;
            skillSlotPanels[currentSkillIndex].InitializeEquipped(slotIndex);
        }

    }

    public void ResetEquippedSlot(EquippedSkillSlot skillButton)
    {
        // Clears Equipped, which GetAvailableSkillSlot reads, and shows the current character's
        // empty sprite.
        skillButton.Icon.sprite = SkillEmptySprites[BandMenuController.MenuCharacterController.CurrentCharacterIndex];

        skillButton.Equipped = false;
    }
    /// <summary>
    /// Changes only the icon and leaves Equipped as it was.
    /// </summary>
    public void ResetEquippedPassiveSlot()
    {
        EquippedPassiveSkillSlot.Icon.sprite = SkillEmptySprites[BandMenuController.MenuCharacterController.CurrentCharacterIndex];
    }

    public void ResetSkillSlotPanels()
    {
        ResetPassiveSkillsSlotPanels();
        ResetActiveSkillsSlotPanels();
    }

    public void ResetPassiveSkillsSlotPanels()
    {
        for (int i = 0; i < PassiveSkillSlotPanels.Length; i++)
        {
            PassiveSkillSlotPanels[i].Reset();
        }
    }

    public void ResetActiveSkillsSlotPanels()
    {
        for (int i = 0; i < ActiveSkillSlotPanels.Length; i++)
        {
            ActiveSkillSlotPanels[i].Reset();
        }
    }

    private void InitializeActiveSkillsSlotPanels()
    {
        int availableActiveSkillCount;
        availableActiveSkillCount = GetActiveSkillsCount();

        // Panels below the unlocked count get usable buttons, and the rest look locked. Every
        // panel still receives skill i, so the skill array must be at least as long as the panel
        // array.
        for (int i = 0; i < availableActiveSkillCount; i++)
        {
            ActiveSkillSlotPanels[i].Initialize(currentPlayer.EquippedSkillsController.ActiveSkills[i], i, true);
        }

        for (int i = availableActiveSkillCount; i < ActiveSkillSlotPanels.Length; i++)
        {
            ActiveSkillSlotPanels[i].Initialize(currentPlayer.EquippedSkillsController.ActiveSkills[i], i, false);
        }
    }

    private void InitializePassiveSkillsSlotPanels()
    {
        int availablePassiveSkillCount;
        // Unlike the active count, this is not clamped to the panel array length.
        availablePassiveSkillCount = GetPassiveSkillsCount();

        for (int i = 0; i < availablePassiveSkillCount; i++)
        {
            PassiveSkillSlotPanels[i].Initialize(currentPlayer.EquippedSkillsController.PassivePlayerSkills[i], i, true);
        }

        for (int i = availablePassiveSkillCount; i < PassiveSkillSlotPanels.Length; i++)
        {
            PassiveSkillSlotPanels[i].Initialize(currentPlayer.EquippedSkillsController.PassivePlayerSkills[i], i, false);
        }
    }

    public int GetCurrentAvailableActivateSkillCount()
    {
        int currentLevel;
        int avaialableSkillCount;

        currentLevel = PlayerPrefsConstants.GetCurrentLevel();

        // One active skill at start and one more every five levels, e.g. level 12 gives 12 / 5 + 1
        // = 3. GetActiveSkillsCount applies the panel-count cap.
        avaialableSkillCount = (currentLevel / skillAvailabilityDivider) + 1;

        CheckFirstTimeUnlockActiveSkill(avaialableSkillCount);

        return avaialableSkillCount;
    }

    private void CheckFirstTimeUnlockActiveSkill(int availableActiveSkillCount)
    {
        // Only a count above the stored one persists and notifies, so each increase shows the
        // notification once.
        if (PlayerPrefsConstants.GetCurrentAvailableActiveSkillCount() < availableActiveSkillCount)
        {
            PlayerPrefs.SetInt("Current Available Active Skill Count", availableActiveSkillCount);
            Notification.SetActive(true);
            ActiveSkillNotification.SetActive(true);
        }
    }

    private void CheckFirstTimeUnlockPassiveSkill(int availablePassiveSkillCount)
    {
        if (PlayerPrefsConstants.GetCurrentAvailablePassiveSkillCount() < availablePassiveSkillCount)
        {
            PlayerPrefs.SetInt("Current Avaialbe Passive Skill Count", availablePassiveSkillCount);
            Notification.SetActive(true);
            PassiveSkillNotification.SetActive(true);
        }
    }

    public int GetCurrentAvailablePassiveSkillCount()
    {
        int currentLevel;
        int avaialableSkillCount;

        currentLevel = PlayerPrefsConstants.GetCurrentLevel();

        // No passive skill below level 5, then one per five levels, e.g. level 12 gives 2 and
        // level 23 gives 4, which is clamped to 3.
        avaialableSkillCount = currentLevel / skillAvailabilityDivider;

        if (avaialableSkillCount > maxPassiveSkillsCount)
        {
            avaialableSkillCount = maxPassiveSkillsCount;
        }

        CheckFirstTimeUnlockPassiveSkill(avaialableSkillCount);

        return avaialableSkillCount;
    }

    private int GetActiveSkillsCount()
    {
        int activeSkillCount = GetCurrentAvailableActivateSkillCount();
        if (activeSkillCount > ActiveSkillSlotPanels.Length)
        {
            activeSkillCount = ActiveSkillSlotPanels.Length;
        }

        return activeSkillCount;
    }

    private int GetPassiveSkillsCount()
    {
        return GetCurrentAvailablePassiveSkillCount();
    }

    public void Reset()
    {
        Initialize();
    }

    /// <summary>
    /// Picks the slot number an equip writes to. For the active tag it returns 1 when slot 0 is
    /// equipped, so with both slots full a new skill replaces slot 1. Any other tag always gets 0.
    /// The string must match the panels' tag exactly, spaces included.
    /// </summary>
    public int GetAvailableSkillSlot(string equipmentTag)
    {
        int availableSkillSlot = 0;

        if (equipmentTag == " Equipped Player Active Skill ")
        {
            availableSkillSlot = EquippedActiveSkillSlots[0].Equipped ? 1 : 0;
        }


        return availableSkillSlot;
    }


}
