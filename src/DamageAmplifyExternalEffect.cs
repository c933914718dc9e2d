/// <summary>
/// Debuff, carried onto targets by projectiles, that makes the character take Value more damage:
/// 0.2 turns a hit of 100 into 120.
/// </summary>
public class DamageAmplifyExternalEffect : ExternalEffect
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.HitPoint.DamageAmplificationMultiplier += Value;
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.HitPoint.DamageAmplificationMultiplier -= Value;
        ExternalEffectsController.RemoveDebuff(name);

        base.EndEffect();
    }
}
