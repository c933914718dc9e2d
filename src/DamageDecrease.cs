/// <summary>
/// Debuff that lowers the multiplier on the character's attack damage by Value.
/// </summary>
public class DamageDecrease : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionValueMultiplier(-Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionValueMultiplier(Value);
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
