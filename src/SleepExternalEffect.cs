/// <summary>
/// A stun that also ends as soon as the character takes damage.
/// </summary>
public class SleepExternalEffect : StunExternalEffect, IHitPointDamageListener
{
    public override void Effect()
    {
        base.Effect();

        ExternalEffectsController.BattleCharacter.HitPoint.AddHitPointDamageListener(this);
    }

    public void HitPointDamageEffect()
    {
        EndEffect();
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.HitPoint.RemoveHitPointDamageListener(this);

        base.EndEffect();
    }
}
