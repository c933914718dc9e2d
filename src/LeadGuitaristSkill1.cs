/*
 * The delayed effect puts the damage amplify effect into the default action's effect list and adds
 * the attack speed buff. EndEffect removes only the damage amplify entry; this class does not
 * remove the buff.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeadGuitaristSkill1 : PlayerSkill
{
    #region External Effect
    public AttackSpeedIncreaseExternalEffect AttackSpeedIncreaseExternalEffect;
    public DamageAmplifyExternalEffect DamageAmplifyExternalEffect;
    #endregion

    protected override void DelayedEffect()
    {
        base.DelayedEffect();

        BattleCharacter.DefaultAction.ExternalEffects.Add(DamageAmplifyExternalEffect);
        BattleCharacter.ExternalEffectsController.AddBuff(AttackSpeedIncreaseExternalEffect);
    }

    public override void EndEffect()
    {
        base.EndEffect();

        BattleCharacter.DefaultAction.ExternalEffects.Remove(DamageAmplifyExternalEffect);
    }

}
