/*
 * HitPoint subtracts its TotalEffectPercentage as a fraction of incoming damage.
 */
using UnityEngine;

public class DamageReductionEffectGetter : ItemEffectGetter
{

}
