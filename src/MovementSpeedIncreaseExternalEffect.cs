/// <summary>
/// Buff that adds Value to the character's movement speed multiplier.
/// </summary>
public class MovementSpeedIncreaseExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.Movement.AddSpeedMultiplier(Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.Movement.AddSpeedMultiplier(-Value);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
