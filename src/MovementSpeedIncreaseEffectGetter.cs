/*
 * Raises the default action's movement speed by a fraction of itself: speed 5 with value 0.2
 * becomes 6, and each further call compounds.
 */
using UnityEngine;

public class MovementSpeedIncreaseEffectGetter : ItemEffectGetter
{
    //============================================================================//
    protected override void Effect(float value)
    {
        base.Effect(value);

        float movementSpeedToAdd = PlayerCharacter.DefaultAction.Movement.Speed * value;
        PlayerCharacter.DefaultAction.Movement.Speed += movementSpeedToAdd;
    }

    //============================================================================//
}
