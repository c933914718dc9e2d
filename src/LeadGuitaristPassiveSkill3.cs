/*
 * Raises the action value by the fraction Value: 40 with Value 0.25 becomes 50.
 */
using UnityEngine;

public class LeadGuitaristPassiveSkill3 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        float actionValueToAdd = BattleCharacter.DefaultAction.ActionValue * Value;

        BattleCharacter.DefaultAction.ActionValue += actionValueToAdd;
    }
}
