/// <summary>
/// Debuff that raises the character's miss chance by Value percentage points.
/// </summary>
public class BlindExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.DefaultAction.MissChance += Value;
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.MissChance -= Value;
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
