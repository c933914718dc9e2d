/*
 * Each Damage call, even one blocked by HitPoint, sends the ZombieHypeManMovement to a random
 * position.
 */
using UnityEngine;

public class ZombieHypeManHitPoint : EnemyHitPoint
{
    public override void Damage(float value)
    {
        base.Damage(value);
        ((ZombieHypeManMovement)DefaultAction.Movement).GoToRandomPosition();
    }
}
