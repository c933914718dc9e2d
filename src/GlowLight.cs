/*
 * A throwable that deals its normal damage and then may add the blind debuff to the hit character.
 */
using UnityEngine;

public class GlowLight : Throwable
{
    public int BlindChance;
    public BlindExternalEffect BlindExternalEffect;

    protected override void DamageTarget(HitPoint hitPoint)
    {
        base.DamageTarget(hitPoint);

        if (WillBlind())
        {
            hitPoint.DefaultAction.BattleCharacter.ExternalEffectsController.AddDebuff(BlindExternalEffect);
        }
    }

    public bool WillBlind()
    {
        // Integer Random.Range excludes 100, so the roll is 1 to 99: BlindChance 0 never blinds,
        // and 99 or more always does.
        return Random.Range(1, 100) <= BlindChance ? true : false;
    }
}
