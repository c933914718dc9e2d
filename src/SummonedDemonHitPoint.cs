/*
 * Every Damage hit counts as 1 before HitPoint scaling; on death it grunts, disables targeting and
 * calls Charm.InstantiateDemonDelay.
 */
using UnityEngine;

public class SummonedDemonHitPoint : EnemyHitPoint
{
    public Charm Charm;

    public override void Damage(float value)
    {
        value = 1;
        base.Damage(value);
    }

    public override void SetDie()
    {
        PlayDeathGrunt();
        DisableTargeting();
        Charm.InstantiateDemonDelay();
    }
}
