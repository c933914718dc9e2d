/*
 * A boss hit point that ignores incoming amounts: every normal or skill hit deals exactly 1 and
 * sets IsHit, and every heal restores 0.3.
 */
using UnityEngine;

public class BossChainSoloHitPoint : EnemyHitPoint
{
    public bool IsHit;

    public override void Damage(float value)
    {
        IsHit = true;
		// Whatever the caller passes, for example 250, the base receives 1.
		value = 1;
		base.Damage(value);
    }

	public override void Heal(float value)
	{
		value = 0.3f;
		base.Heal(value);
	}

    public override void SkillDamage(float value)
    {
        IsHit = true;
		value = 1;
		base.SkillDamage(value);
	}
}
