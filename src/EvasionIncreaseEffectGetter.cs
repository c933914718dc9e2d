/*
 * Holds the evasion fraction and the prefab HitPoint spawns on a miss.
 */
using UnityEngine;

public class EvasionIncreaseEffectGetter : ItemEffectGetter
{
    public GameObject MissedEffectPrefab;
}
