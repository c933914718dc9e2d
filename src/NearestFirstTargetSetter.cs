/*
 * Enemy targeting that picks the nearest target by growing a circle cast one unit per frame around
 * the character until it hits something in the target layer.
 */
using System.Collections;
using UnityEngine;

public class NearestFirstTargetSetter : EnemyTargetSetter
{
    private const float radiusLimit = 100;
    private const float radiusIncrement = 1;

    private float currentRadius;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, currentRadius);
    }

    public override void GetNewTarget()
    {
        base.GetNewTarget();
        GetNearestTarget();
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
            // Radii run 1 to 99: after the cast at 99 the radius becomes 100 and the loop ends, so
            // a sweep lasts at most 99 frames.
            hit = Physics2D.CircleCast(transform.position, currentRadius, Vector2.zero, 0, BattleCharacter.DefaultAction.TargetLayerMask);
            currentRadius += radiusIncrement;
            yield return null;
        }
        while (hit.collider == null && currentRadius < radiusLimit);

        SetHasTarget(hit);
    }

    /// <summary>
    /// No hit, or an untargetable one, passes null, which clears Target. A new search starts at
    /// once if the cooldown has ended; otherwise the one-second poll retries.
    /// </summary>
    private void SetHasTarget(RaycastHit2D hit)
    {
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
