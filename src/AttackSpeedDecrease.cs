/// <summary>
/// Debuff that takes Value off the character's attack speed multiplier.
/// </summary>
public class AttackSpeedDecrease : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionSpeed(-Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionSpeed(Value);
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
