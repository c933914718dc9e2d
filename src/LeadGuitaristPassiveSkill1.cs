/*
 * On initialize, adds Value to the default action's action speed.
 */
using UnityEngine;

public class LeadGuitaristPassiveSkill1 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        BattleCharacter.DefaultAction.AddActionSpeed(Value);
    }
}
