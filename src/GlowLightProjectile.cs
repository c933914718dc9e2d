using UnityEngine;

/// <summary>
/// Glow light thrown straight at a player; like the thrown GlowLight it may blind whoever it hits.
/// </summary>
public class GlowLightProjectile : Projectile
{
    public int BlindChance;
    public BlindExternalEffect BlindExternalEffect;

    protected override void DamageTarget(TargetGetter target)
    {
        base.DamageTarget(target);

        if (WillBlind())
        {
            target.BattleCharacter.ExternalEffectsController.AddDebuff(BlindExternalEffect);
        }
    }

    /// <summary>
    /// Rolls 1 to 99, as GlowLight does: BlindChance 30 gives 30 in 99.
    /// </summary>
    public bool WillBlind()
    {
        return Random.Range(1, 100) <= BlindChance ? true : false;
    }
}
