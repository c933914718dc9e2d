/*
 * Loads a character's equipped skills from PlayerPrefs. Keys are made of the character name, a
 * suffix and a slot number, and each stored index picks an entry from ActiveSkills or
 * PassivePlayerSkills. Active slot 0 defaults to index 0, so a character with nothing saved still
 * has its first active skill. Active slot 1 and the passive slot default to -1, meaning empty.
 * Only the equipped passive is initialized, which is where passive bonuses are applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquippedSkillsController : Controller
{
    public PlayerCharacter PlayerCharacter;

    /// <summary>
    /// The spaces around the suffixes give keys such as "Bass Equipped Player Active Skill 0".
    /// </summary>
    public const string EquippedPlayerPassiveSkillSuffix = " Equipped Player Passive Skill ";
    public const string EquippedPlayerActiveSkillSuffix = " Equipped Player Active Skill ";

    public List<PlayerSkill> EquippedActiveSkills;
    public PassivePlayerSkill EquippedPassiveSkill;

    public PlayerSkill[] ActiveSkills;

    public PassivePlayerSkill[] PassivePlayerSkills;

    public override void Initialize()
    {
        InitializeActiveSkills();
        InitializePassiveSkills();
    }

    /// <summary>
    /// PlayerCharacter also calls it before its equipment, whose cooldown item effect shortens the
    /// listed skills.
    /// </summary>
    public void InitializeActiveSkills()
    {
        // A fresh list on each call keeps repeated initialization from adding the same skills
        // twice.
        EquippedActiveSkills = new List<PlayerSkill>();
        InitializeActiveSkill1();
        InitializeActiveSkill2();
    }

    private void InitializeActiveSkill1()
    {
        // Defaulting to 0 rather than -1 makes the first active skill equipped when nothing is
        // stored.
        int equippedActiveSkillIndex1 = PlayerPrefs.GetInt(PlayerCharacter.GetCurrentCharacterName() + EquippedPlayerActiveSkillSuffix + 0, 0);
        if (equippedActiveSkillIndex1 > -1)
        {
            EquippedActiveSkills.Add(ActiveSkills[equippedActiveSkillIndex1]);
        }
    }

    private void InitializeActiveSkill2()
    {
        int equippedActiveSkillIndex2 = PlayerPrefs.GetInt(PlayerCharacter.GetCurrentCharacterName() + EquippedPlayerActiveSkillSuffix + 1, -1);
        if (equippedActiveSkillIndex2 > -1)
        {
            EquippedActiveSkills.Add(ActiveSkills[equippedActiveSkillIndex2]);
        }
    }

    private void InitializePassiveSkills()
    {
        // This is cleared first so a previously equipped passive is not kept when none is stored
        // now.
        EquippedPassiveSkill = null;
        int equippedPassiveSkillIndex = PlayerPrefs.GetInt(PlayerCharacter.GetCurrentCharacterName() + EquippedPlayerPassiveSkillSuffix + 0, -1);
        if (equippedPassiveSkillIndex >= 0)
        {
            EquippedPassiveSkill = PassivePlayerSkills[equippedPassiveSkillIndex];
            // Only the equipped passive runs Initialize, so unequipped passives apply no bonus.
            EquippedPassiveSkill.Initialize();
        }
    }
}
