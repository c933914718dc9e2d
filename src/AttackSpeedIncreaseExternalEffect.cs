/// <summary>
/// Buff that adds Value to the character's attack speed multiplier.
/// </summary>
public class AttackSpeedIncreaseExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionSpeed(Value);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.AddActionSpeed(-Value);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
