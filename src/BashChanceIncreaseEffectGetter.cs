/*
 * Rolls whether the next attack is a bash, using the item's total effect percentage, and stores
 * the result.
 */
using UnityEngine;
public class BashChanceIncreaseEffectGetter : ItemEffectGetter {
	public bool IsNextAttackBash;

	public BashChanceIncreaseEffectGetter() {
	}

	protected override void Effect(float value) {
		base.Effect(value);
	}

	public void Roll() {
		float probability = 100f * TotalEffectPercentage;
		// Integer Random.Range excludes its max, so it picks 1 to 99; a total of 0.25 bashes on
		// rolls up to 25.
		IsNextAttackBash = Random.Range(1, 100) <= probability ? true : false;
	}
}
