/// <summary>
/// Buff that cuts the damage the character takes by the fraction Value.
/// </summary>
public class DamageReductionExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.HitPoint.DamageReductionEffectGetter.AddValuePercentage(Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.HitPoint.DamageReductionEffectGetter.AddValuePercentage(-Value);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
