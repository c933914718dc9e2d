/*
 * Silently deals a fraction of max life as damage; DamagePercentage 0.3 with MaxLife 100 removes
 * 30.
 */
using UnityEngine;

public class D1S3EventEnding1 : EventAction
{
    public CharacterHitPoint CharacterHitPoint;
    public float DamagePercentage;

    public override void EventEndingAction()
    {
        this.CharacterHitPoint.SilentDamage(this.CharacterHitPoint.MaxLife * DamagePercentage);
    }
}
