/*
 * On initialize, adds Value as a percentage to the character's damage reduction.
 */
using UnityEngine;

public class DrummerPassiveSkill2 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        BattleCharacter.HitPoint.DamageReductionEffectGetter.AddValuePercentage(Value);
    }
}
