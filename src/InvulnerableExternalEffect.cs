/// <summary>
/// Buff during which the character takes no damage.
/// </summary>
public class InvulnerableExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.HitPoint.SetInvulnerable(true);
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.HitPoint.SetInvulnerable(false);
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
