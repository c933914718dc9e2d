/*
 * Player melee targeting. While auto-play conditions allow, it sweeps a growing circle for the
 * nearest on-screen target. It polls once per second while alive with no Target. While idle, it
 * can also take an overlapping target that is in range. An accepted target makes
 * PlayerMeleeMovement move into attack range of it. CheckIfAlreadyTargeted picks moving to range
 * or walking straight to the target, by whether that target is aiming back at this object.
 */
using System.Collections;
using UnityEngine;

public class PlayerMeleeTargetSetter : PlayerTargetSetter
{
    private const float radiusLimit = 100;
    private const float radiusIncrement = 1;

    private float currentRadius;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, currentRadius);
    }

    protected override void Start()
    {
        base.Start();

        StartCoroutine(GetTargetWhenNullCoroutine());
    }

    private IEnumerator GetTargetWhenNullCoroutine()
    {
        while (true)
        {
            if (Target == null && !BattleCharacter.HitPoint.IsDead)
            {
                GetNewTarget();
            }

            yield return new WaitForSeconds(1);
        }
    }

    public override void GetNewTarget()
    {
        if (CanAutoAttack())
        {
            return;
        }

        base.GetNewTarget();
        GetNearestTarget();
    }

    public override void InitializeHasTarget(TargetGetter target)
    {
        base.InitializeHasTarget(target);

        // Needs Movement to be a PlayerMeleeMovement; otherwise the cast is null and the call
        // throws.
        if (target != null)
        {
            (BattleCharacter.DefaultAction.Movement as PlayerMeleeMovement).MoveToTargetRangeCaller(Target);
        }
    }

    protected void CheckIfAlreadyTargeted()
    {
        TargetGetter currentTarget = Target.DefaultAction.TargetSetterComponent.GetCurrentTarget();
        // If the target's own setter is aiming at this object, move to attack range; otherwise
        // walk straight to it.
        if (currentTarget != null && currentTarget.gameObject == gameObject)
        {
            (BattleCharacter.DefaultAction.Movement as PlayerMeleeMovement).MoveToTargetRangeCaller(Target);
        }
        else
        {
            BattleCharacter.DefaultAction.Movement.MoveToTargetCaller(Target);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        LayerMask OtherHitLayer = BattleCharacter.DefaultAction.TargetLayerMask | (1 << other.gameObject.layer);
        // OR-ing in the other's layer bit leaves the mask unchanged only when that layer is
        // already in it. So other layers, and targets out of range, are ignored.
        if (BattleCharacter.DefaultAction.TargetLayerMask.value != OtherHitLayer.value 
            || !BattleCharacter.DefaultAction.Movement.InRange(other.transform.position))
        {
            return;
        }

        if (Target == null && BattleCharacter.DefaultAction.Movement.CurrentMovementState == Movement.MovementState.Idle)
        {
            TargetGetter targetGetter = other.GetComponent<TargetGetter>();
            if (targetGetter == null)
            {
                return;
            }
            InitializeHasTarget(targetGetter);
        }
    }

    private void GetNearestTarget()
    {
        StartCoroutine(RayCastSweep());
    }

    private IEnumerator RayCastSweep()
    {
        currentRadius = 1;
        RaycastHit2D hit;

        do
        {
            hit = Physics2D.CircleCast(transform.position, currentRadius, Vector2.zero, 0, BattleCharacter.DefaultAction.TargetLayerMask);
            currentRadius += radiusIncrement;
            // Each step waits one frame, so the circle grows by one unit per frame from radius 1.
            yield return null;
        }
        while (IsHitNotViable(hit));

        SetHasTarget(hit);
    }

    /// <summary>
    /// A hit that is off screen does not count, and the sweep keeps growing; with no hit it stops at
    /// the radius limit.
    /// </summary>
    private bool IsHitNotViable(RaycastHit2D hit)
    {
        bool withInScreen = false;
        if (hit.collider != null)
        {
            withInScreen = ScreenConstants.WithinScreen(hit.transform.position);
        }

        // With no hit, casts run at radii 1 to 99, since the radius reaches 100 right after the
        // cast at 99.
        return hit.collider == null && currentRadius < radiusLimit || hit.collider != null && !withInScreen;
    }

    private void SetHasTarget(RaycastHit2D hit)
    {
        // PlayerTargetSetter ignores null, so the miss and untargetable branches leave Target as
        // it was; the one-second poll retries while it stays null.
        if (hit.collider != null)
        {
            if (hit.collider.GetComponent<TargetGetter>().IsTargetable)
            {
                InitializeHasTarget(hit.collider.GetComponent<TargetGetter>());
            }
            else
            {
                InitializeHasTarget(null);
            }
        }
        else
        {
            InitializeHasTarget(null);
        }
    }
}
