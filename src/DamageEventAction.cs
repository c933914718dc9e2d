/*
 * Damages each listed HitPoint by a fraction of its own max life, using Damage rather than a
 * silent variant.
 */
using UnityEngine;

public class DamageEventAction : EventAction
{
    public HitPointDamagePercentage[] HitPointDamagePercentages;

    public override void EventEndingAction()
    {
        for (int i = 0; i < HitPointDamagePercentages.Length; i++)
        {
            HitPoint hitPoint = HitPointDamagePercentages[i].HitPoint;
            float damagePercentage = HitPointDamagePercentages[i].DamagePercentage;
            // DamagePercentage is a fraction: 0.25 against a MaxLife of 200 deals 50.
            hitPoint.Damage(hitPoint.MaxLife * damagePercentage);
        }
    }
}

[System.Serializable]
public class HitPointDamagePercentage
{
    public HitPoint HitPoint;
    public float DamagePercentage;
}
