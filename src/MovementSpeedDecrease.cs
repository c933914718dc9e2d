/// <summary>
/// Debuff that takes Value off the character's movement speed multiplier.
/// </summary>
public class MovementSpeedDecrease : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.Movement.AddSpeedMultiplier(-Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.Movement.AddSpeedMultiplier(Value);
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
