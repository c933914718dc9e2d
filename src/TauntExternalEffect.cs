/// <summary>
/// Debuff that keeps the character on the target it was given when taunted: it cannot look for a
/// new one until the effect ends.
/// </summary>
public class TauntExternalEffect : ExternalEffect
{
    private bool previousCanGetNewTarget;

    public override void Effect()
    {
        base.Effect();

        TargetSetter targetSetter = ExternalEffectsController.BattleCharacter.DefaultAction.TargetSetterComponent;
        previousCanGetNewTarget = targetSetter.CanGetNewTarget;
        targetSetter.CanGetNewTarget = false;
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.TargetSetterComponent.CanGetNewTarget = previousCanGetNewTarget;
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
