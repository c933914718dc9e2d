using UnityEngine;

/// <summary>
/// Debuff that stops the character: it cannot act or move until the effect ends. Stuns under
/// different names can overlap; the character is freed only when the last of them ends.
/// </summary>
public class StunExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        BattleCharacter battleCharacter = ExternalEffectsController.BattleCharacter;
        DefaultAction defaultAction = battleCharacter.DefaultAction;

        battleCharacter.OnStun();
        defaultAction.OnStun();

        // An attack in its wind-up is cut off, so it does not land during the stun.
        if (defaultAction.IsPerformingAction)
        {
            defaultAction.StopPerformActionCoroutine();
            defaultAction.SetPerformingAction(false);
        }

        defaultAction.Disable();
        defaultAction.Movement.DisableMovement();
    }

    public override void EndEffect()
    {
        BattleCharacter battleCharacter = ExternalEffectsController.BattleCharacter;

        if (!IsAnotherStunActive())
        {
            // A character that died while stunned keeps the state its death left.
            if (!battleCharacter.HitPoint.IsDead)
            {
                battleCharacter.DefaultAction.Enabled();
                battleCharacter.DefaultAction.Movement.EnableMovement();
            }

            battleCharacter.OnEndStun();
            battleCharacter.DefaultAction.OnEndStun();
        }

        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }

    private bool IsAnotherStunActive()
    {
        foreach (ExternalEffect externalEffect in ExternalEffectsController.DebuffEffectByTag.Values)
        {
            if (externalEffect != this && externalEffect is StunExternalEffect)
            {
                return true;
            }
        }

        return false;
    }
}
