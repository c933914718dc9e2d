/*
 * Melee enemy that binds its target on every (StunHitCount + 1)th call to PerformAction. With
 * StunHitCount 2, HitCount goes 0, 1, 2, and the third call binds and resets it to 0. When its own
 * stun ends, it drops its current target.
 */
using UnityEngine;

public class ZombieRoadieDefaultAction : MeleeDefaultAction {

    public BindStunExternalEffect BindExternalEffect;
    public int StunHitCount;
    public int HitCount;

    public override void PerformAction()
    {
        base.PerformAction();

        if(HitCount == StunHitCount)
        {
            BattleCharacter.DefaultAction.TargetSetterComponent.Target.BattleCharacter.ExternalEffectsController.AddDebuff(BindExternalEffect);
            HitCount = 0;
        } else
        {
            HitCount++;
        }
    }

    public override void OnEndStun()
    {
        base.OnEndStun();

        BattleCharacter.DefaultAction.TargetSetterComponent.SetCurrentTarget(null);
    }
}
