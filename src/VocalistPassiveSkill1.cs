/*
 * On initialize, calls ExtraRegenCaller on the character's VocalistHitPoint.
 */
using UnityEngine;

public class VocalistPassiveSkill1 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        ((VocalistHitPoint)BattleCharacter.HitPoint).ExtraRegenCaller();
    }
}
