/*
 * A ranged default action that spawns a projectile at InstantiationPosition as soon as an attack
 * starts. Later, when the base timing flow reaches ActionEffect, it gives the projectile its
 * thrower, target layer mask and damage, then throws it at the current target's position.
 */
using UnityEngine;

public class ArcedProjectileDefaultAction : RangeDefautAction
{
    public GameObject InstantiationPosition;
    public GameObject BulletPrefab;
    private GameObject bulletInstance;

    public override void PerformAction()
    {
        InstantiateBullet();
        base.PerformAction();
    }

    protected override void ActionEffect()
    {
        base.ActionEffect();

        Throwable bulletThrowable = bulletInstance.GetComponent<Throwable>();
        bulletThrowable.Thrower = TargetGetterComponent;
        bulletThrowable.TargetLayerMask = TargetLayerMask;
        bulletThrowable.Damage = ActionValue;
        bulletThrowable.ThrowCaller(TargetSetterComponent.GetCurrentTarget().transform.position);
    }

    public void InstantiateBullet()
    {
        bulletInstance = Instantiate(BulletPrefab, InstantiationPosition.transform.position, InstantiationPosition.transform.rotation);
        // Parenting makes the waiting projectile move with the spawn point.
        bulletInstance.transform.SetParent(InstantiationPosition.transform);
    }
}
