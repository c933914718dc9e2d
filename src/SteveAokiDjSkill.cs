/*
 * Damages every Enemy-tagged object through its DJ skill damage path, with an amount based on the
 * power percentage and the current level. Subclasses replace the per-enemy step.
 */
using UnityEngine;

public class SteveAokiDjSkill : DjSkill
{
	public float BurnDamagePercentage;

	public override void Effect(float percentage)
	{
		base.Effect(percentage);

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			// Every tagged object is expected to carry an Enemy component.
			Enemy currentEnemyComponent = enemies[i].GetComponent<Enemy>();
			EnemyEffect(currentEnemyComponent, percentage);
        }
    }
	
	protected virtual void EnemyEffect(Enemy currentEnemyComponent, float percentage)
	{
		currentEnemyComponent.EnemyHitPoint.DjSkillDamage(GetDamage(percentage));
	}

	public float GetDamage(float percentage)
	{
		float defaultDamage = MaxValue * percentage;

		// For example, MaxValue 200, percentage 0.5, Increment 0.1 and level 3 give 100 + 100 ×
		// 0.1 × 3 = 130.
		return defaultDamage + defaultDamage * Increment * PlayerPrefsConstants.GetCurrentLevel();
	}
}
