/*
 * Passes each added attack-rate percentage to the player's default action through AddActionSpeed.
 */
using UnityEngine;

public class AttackRateIncreaseEffectGetter : ItemEffectGetter
{
    protected override void Effect(float value)
    {
        base.Effect(value);
        PlayerCharacter.DefaultAction.AddActionSpeed(value);
    }
}
