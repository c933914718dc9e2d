/*
 * Melee attack that turns toward the target, then damages it directly on the effect. A disabled
 * target collider skips the hit entirely. A pending bash stuns the target and deals plain Damage;
 * otherwise the hit goes through EvadableDamage.
 */
using UnityEngine;

public class MeleeDefaultAction : DefaultAction
{
    public StunExternalEffect StunExternalEffect;

    public override void PerformAction()
    {
        Movement.SetSprite(TargetSetterComponent.GetCurrentTarget().transform.position);

        base.PerformAction();
    }
    protected override void ActionEffect()
    {
        base.ActionEffect();
        ApplyDamage();
    }
    void ApplyDamage()
    {
        // When the target's collider is off, neither the stun nor the damage is applied.
        if (TargetSetterComponent.GetCurrentTarget().BattleCharacter.Collider.enabled == false)
        {
            return;
        }

        if (BashChanceIncreaseEffectGetter.IsNextAttackBash)
        {
            TargetSetterComponent.GetCurrentTarget().BattleCharacter.ExternalEffectsController.AddDebuff(StunExternalEffect);
            // The bash path passes TargetGetterComponent to Damage, where the evadable path passes
            // this GameObject.
            TargetSetterComponent.GetCurrentTarget().BattleCharacter.HitPoint.Damage(GetMultipliedActionValue(), TargetGetterComponent);
        }
        else
        {
            TargetSetterComponent.GetCurrentTarget().BattleCharacter.HitPoint.EvadableDamage(GetMultipliedActionValue(), gameObject);
        }
    }
}
