/*
 * Widens the range movement's range by the fraction Value: range 6 with Value 0.5 becomes 9.
 */
using UnityEngine;

public class VocalistPassiveSkill3 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        RangeMovement vocalistMovement = (RangeMovement)BattleCharacter.DefaultAction.Movement;

        float originalRange = vocalistMovement.Range;
        float rangeIncrease = originalRange * Value;

        vocalistMovement.Range += rangeIncrease;
    }
}
