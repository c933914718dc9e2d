/*
 * A DJ skill that damages and stuns every enemy whose collider is enabled, scaling both the damage
 * and the stun length by the power percentage.
 */
using UnityEngine;

public class ZkrillexDjSkill : DjSkill
{
	public float MaxDuration;

	public StunExternalEffect StunExternalEffect;

	public override void Effect(float percentage)
	{
		base.Effect(percentage);

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// The duration is set once on StunExternalEffect before the loop; for example, MaxDuration
		// 4 at 0.5 power gives 2 s.
		StunExternalEffect.CurrentDuration = MaxDuration * percentage;
		for (int i = 0; i < enemies.Length; i++)
		{
			Enemy currentEnemyComponent = enemies[i].GetComponent<Enemy>();
			// Enemies with a disabled collider get neither damage nor stun.
			if (currentEnemyComponent.Collider.enabled == false)
				continue;

			// No level scaling applies here: the damage is simply MaxValue × percentage.
			currentEnemyComponent.EnemyHitPoint.DjSkillDamage(MaxValue * percentage);
			currentEnemyComponent.ExternalEffectsController.AddDebuff(StunExternalEffect);
		}
	}
}
