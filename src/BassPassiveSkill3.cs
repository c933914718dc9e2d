/*
 * Adds a damage-amplifying effect to the character's default action when this passive skill
 * initializes.
 */
using UnityEngine;

public class BassPassiveSkill3 : PassivePlayerSkill
{
    public DamageAmplifyExternalEffect DamageAmplifyExternalEffect;

    public override void Initialize()
    {
        base.Initialize();

        BattleCharacter.DefaultAction.ExternalEffects.Add(DamageAmplifyExternalEffect);
    }
}
