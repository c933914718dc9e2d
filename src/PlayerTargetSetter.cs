/*
 * Player targeting base: holds the Clicker, turns off the old target's indicators when switching,
 * and accepts only non-null targets in the target layer.
 */
using UnityEngine;

public class PlayerTargetSetter : TargetSetter
{
    public Clicker Clicker;

    public void DeactivateTargetIndicator()
    {
        if (Target != null)
        {
            Target.BattleCharacter.Indicator.SetTargetIndicatorActive(false);
        }
    }

    public void DeactivateHaloIndicator()
    {
        if (Target != null)
        {
            Target.BattleCharacter.Indicator.SetHaloIndicatorActive(false);
        }
    }

    public override void InitializeHasTarget(TargetGetter target)
    {
        // Unlike TargetSetter, null is ignored and Target is kept, and no movement starts here.
        if (target == null)
        {
            return;
        }

        LayerMask otherHitLayer = BattleCharacter.DefaultAction.TargetLayerMask | (1 << target.gameObject.layer);
        if (BattleCharacter.DefaultAction.TargetLayerMask.value != otherHitLayer.value)
        {
            return;
        }

        // Indicators are reached through Target, so they must be turned off before Target is
        // replaced.
        DeactiveIndicators();
        Target = target;
    }

    private void DeactiveIndicators()
    {
        DeactivateTargetIndicator();
        DeactivateHaloIndicator();
    }

    public bool CanAutoAttack()
    {
        // Subclass searches return when this is true, so they run only while idle, with Clicker
        // enabled, auto-play on and Enabled, and input not DialogueOnly.
        return BattleCharacter.DefaultAction.Movement.CurrentMovementState != Movement.MovementState.Idle
            || !Clicker.enabled
            || BattleCharacter.BattleArchitect.AutoPlayController.CurrentAutoPlayState == AutoPlayController.State.off
            || BattleCharacter.BattleArchitect.InputController.CurrentState == InputController.State.DialogueOnly
            || !BattleCharacter.BattleArchitect.AutoPlayController.Enabled;
    }
}
