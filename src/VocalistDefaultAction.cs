/*
 * Healer whose effect restores ActionValue to the current target with a heal animation instead of
 * dealing damage. Unless OverrideTargetting is set, an undamaged target is cleared before the base
 * range checks run.
 */
using UnityEngine;

public class VocalistDefaultAction : RangeDefautAction {
    public GameObject HealAnimation;

    public bool OverrideTargetting;

    public override void PerformAction()
    {
        Movement.SetSprite(TargetSetterComponent.GetCurrentTarget().transform.position);

        CheckAutoTarget();

        base.PerformAction();
    }

    void CheckAutoTarget()
    {
        if (!TargetSetterComponent.Target.BattleCharacter.HitPoint.IsDamaged() && !OverrideTargetting)
        {
            TargetSetterComponent.Target = null;
        }
    }

    protected override void ActionEffect()
    {
        ActivateActionPerformedListeners();
        TargetSetterComponent.GetCurrentTarget().BattleCharacter.HitPoint.Heal(ActionValue, HealAnimation);
    }

}
