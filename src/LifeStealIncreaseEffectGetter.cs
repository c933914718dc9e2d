/*
 * Item effect holding a life-steal particle prefab; Effect adds nothing to the base.
 */
using UnityEngine;

public class LifeStealIncreaseEffectGetter : ItemEffectGetter
{
    public GameObject LifeStealParticlePrefab;

    protected override void Effect(float value)
    {
        base.Effect(value);
    }
}
