/*
 * Replaces the default melee slot offsets inherited from TargetGetter with two inspector arrays
 * once Start runs, left at index 0 and right at index 1. The gizmos draw those arrays around the
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomMeleeAttackerPositionTargetGetter : TargetGetter
{
    public Vector2[] CustomLeftMeleeAttackersPositionOffsets;
    public Vector2[] CustomRightMeleeAttackersPositionOffsets;

    protected override void OnDrawGizmos()
    {
        // Reads the inspector arrays directly, because MeleeAttackersPositionOffsets only holds
        // them after Start.
        for (int i = 0; i < CustomLeftMeleeAttackersPositionOffsets.Length; i++)
        {
            Gizmos.DrawIcon(GetOffSetPosition(CustomLeftMeleeAttackersPositionOffsets[i]), "Crosshair.png", true);
        }

        for (int i = 0; i < CustomRightMeleeAttackersPositionOffsets.Length; i++)
        {
            Gizmos.DrawIcon(GetOffSetPosition(CustomRightMeleeAttackersPositionOffsets[i]), "Crosshair.png", true);
        }
    }

    void Start()
    {
        MeleeAttackersPositionOffsets = new List<Vector2[]>();
        MeleeAttackersPositionOffsets.Add(CustomLeftMeleeAttackersPositionOffsets);
        MeleeAttackersPositionOffsets.Add(CustomRightMeleeAttackersPositionOffsets);
    }

    public Vector2 GetOffSetPosition(Vector2 offset)
    {
        // Example: an object at (10, 2) with offset (-5, 1) gives (5, 3).
        return new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);
    }
}
