/*
 * Sets the lead guitarist default action's crit chance to Chance and its crit multiplier to Value.
 */
using UnityEngine;

public class LeadGuitaristPassiveSkill2 : PassivePlayerSkill
{
    public float Chance;

    public override void Initialize()
    {
        base.Initialize();

        LeadGuitaristDefaultAction leadGuitaristDefaultAction = (LeadGuitaristDefaultAction)BattleCharacter.DefaultAction;
        leadGuitaristDefaultAction.CritChance = Chance;
        leadGuitaristDefaultAction.CritMultiplier = Value;
    }

}
