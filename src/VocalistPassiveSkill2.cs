/*
 * Sets the encore chance of each equipped active skill to Value as a percent, so Value 0.15 gives
 * 15. Every equipped skill must be a VocalistSkill for the cast to succeed.
 */
using System.Collections.Generic;
using UnityEngine;

public class VocalistPassiveSkill2 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        List<PlayerSkill> equippedActiveSkill = ((PlayerCharacter)BattleCharacter).EquippedSkillsController.EquippedActiveSkills;

        for (int i = 0; i < equippedActiveSkill.Count; i++)
        {
            ((VocalistSkill)equippedActiveSkill[i]).EncoreChance = Value * 100;
        }
    }
}
