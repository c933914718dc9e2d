/// <summary>
/// Buff that raises the multiplier on the character's attack damage by Value.
/// </summary>
public class DamageMultiplierExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionValueMultiplier(Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionValueMultiplier(-Value);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
