/*
 * On initialize, adds Value to the character hit point's reflection percentage.
 */
using UnityEngine;

public class DrummerPassiveSkill3 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();
        ((CharacterHitPoint)BattleCharacter.HitPoint).ReflectionPercentage += Value;
    }
}
