/*
 * A burn skill that, after the base damage to every enemy, leaves a scorched-earth object that
 * keeps damaging enemies over time.
 */
using UnityEngine;

public class CharlotteDjSkill : SteveAokiDjSkill
{
    public CharlotteScorchedEarth CharlotteScorchedEarthPrefab;

	public override void Effect(float percentage)
	{
		base.Effect(percentage);

		InstantiateCharlotteScorched(percentage);
	}

	public void InstantiateCharlotteScorched(float percentage)
	{
		CharlotteScorchedEarth charlotteScorchedEarth = Instantiate(CharlotteScorchedEarthPrefab, Vector2.zero, Quaternion.identity);
		// The damage per second is the skill damage for this power times BurnDamagePercentage; for
		// example, damage 100 and BurnDamagePercentage 0.2 give 20 per second.
		charlotteScorchedEarth.DamagePerSecond = GetDamage(percentage) * BurnDamagePercentage;
	}
}
