/*
 * Lead guitarist targeting: takes its search radius from the character's RangeMovement and accepts
 * the first target-layer collider inside that circle.
 */
using UnityEngine;

public class LeadGuitaristTargetSetter : PlayerRangeTargetSetter
{
    private float range;

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, range);
    }

    // Use this for initialization
    private void Start()
    {
        // Needs Movement to be a RangeMovement; any other type makes the cast null and the next
        // line throws.
        RangeMovement rangeMovement = BattleCharacter.DefaultAction.Movement as RangeMovement;
        range = rangeMovement.Range;
    }

    public override void GetNewTarget()
    {
        if (CanAutoAttack())
        {
            return;
        }

        RaycastHit2D hit = Physics2D.CircleCast(transform.position, range, Vector2.zero, 0, BattleCharacter.DefaultAction.TargetLayerMask);

        if (hit.collider != null)
            InitializeHasTarget(hit.collider.GetComponent<TargetGetter>());
    }
}
