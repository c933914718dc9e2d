/*
 * Its TotalEffectPercentage is the share of MaxLife HitPoint heals each second.
 */
using UnityEngine;

public class HealthRegenerationIncreaseEffectGetter : ItemEffectGetter
{

}
