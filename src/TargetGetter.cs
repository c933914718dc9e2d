/*
 * Component on a targetable character. It holds slots where melee attackers stand, seven units to
 * each side in three rows at heights 0, +3.5 and -3.5, and hands them out per side in turn. Slots
 * are addressed by Offset, which names the side array and the row, and are turned into world
 * positions. Center and body positions are also given.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetGetter : MonoBehaviour
{
    private const float meleeAttackersPositionOffsetX = 7;
    private const float meleeAttackerPositionOffsetY = 3.5f;

    private static readonly Vector2[] LeftMeleeAttackersPositionOffsets = new Vector2[3]
    {
        new Vector2(-1 * meleeAttackersPositionOffsetX, 0),
        new Vector2(-1 * meleeAttackersPositionOffsetX, meleeAttackerPositionOffsetY),
        new Vector2(-1 * meleeAttackersPositionOffsetX, -1 * meleeAttackerPositionOffsetY)
    };

    private static readonly Vector2[] RightMeleeAttackersPositionOffsets = new Vector2[3]
    {
        new Vector2(meleeAttackersPositionOffsetX, meleeAttackerPositionOffsetY),
        new Vector2(meleeAttackersPositionOffsetX, 0),
        new Vector2(meleeAttackersPositionOffsetX, -1 * meleeAttackerPositionOffsetY)
    };

    /// <summary>
    /// Index 0 holds the left slots and index 1 the right, matching Offset.OffsetPositionsIndex.
    /// </summary>
    protected List<Vector2[]> MeleeAttackersPositionOffsets;

    public bool IsTargetable;
    public BattleCharacter BattleCharacter;
    public DefaultAction DefaultAction;
    /// <summary>
    /// Count the slots handed out per side; nothing here lowers them.
    /// </summary>
    public int LeftMeleeAttackersCount;
    public int RightMeleeAttackersCount;

    public TargetGetter()
    {
        // Set in the constructor so the list exists in edit mode, where gizmos draw it before any
        // Start runs.
        List<Vector2[]> meleeAttackersPositionOffsets = new List<Vector2[]>();
        meleeAttackersPositionOffsets.Add(LeftMeleeAttackersPositionOffsets);
        meleeAttackersPositionOffsets.Add(RightMeleeAttackersPositionOffsets);
        MeleeAttackersPositionOffsets = meleeAttackersPositionOffsets;
        IsTargetable = true;
    }

    protected virtual void OnDrawGizmos()
    {
        for (int i = 0; i < MeleeAttackersPositionOffsets.Count; i++)
        {
            for (int k = 0; k < MeleeAttackersPositionOffsets[i].Length; k++)
            {
                Gizmos.DrawIcon(GetOffSetPosition(new Offset(k, i)), "Crosshair.png", true);
            }
        }
    }
  
    public Offset GetAddedTargetPositionOffset(GameObject attacker)
    {
        Offset offset;

        // An attacker with a smaller x is on the left; equal x counts as right.
        if(attacker.transform.position.x < transform.position.x)
        {
            // Round-robin: counts 0, 1, 2, 3 give rows 0, 1, 2, 0.
            offset = new Offset(LeftMeleeAttackersCount % LeftMeleeAttackersPositionOffsets.Length, 0);
            LeftMeleeAttackersCount++;
        }
        else
        {
            offset = new Offset(RightMeleeAttackersCount % RightMeleeAttackersPositionOffsets.Length, 1);
            RightMeleeAttackersCount++;
        }

        return offset;
    }

    public Offset GetLeftOffset()
    {
        Offset offset = new Offset(LeftMeleeAttackersCount % LeftMeleeAttackersPositionOffsets.Length, 0);
        LeftMeleeAttackersCount++;

        return offset;
    }

    public Offset GetRightOffset()
    {
        Offset offset = new Offset(RightMeleeAttackersCount % RightMeleeAttackersPositionOffsets.Length, 1);
        RightMeleeAttackersCount++;

        return offset;
    }

    public Vector2 GetOffSetPosition(Offset offset)
    {
        // Example: an object at (10, 0) with Offset(1, 0) gives (10 - 7, 0 + 3.5) = (3, 3.5).
        return new Vector2(transform.position.x + MeleeAttackersPositionOffsets[offset.OffsetPositionsIndex][offset.OffsetIndex].x, 
            transform.position.y + MeleeAttackersPositionOffsets[offset.OffsetPositionsIndex][offset.OffsetIndex].y);
    }

    public Vector2 GetCenterPosition()
    {
        // Example: y 0, collider offset y 2 and bounds height 6 give a center at height 5.
        return new Vector2(transform.position.x, transform.position.y + BattleCharacter.Collider.offset.y + (BattleCharacter.Collider.bounds.size.y / 2));
    }

    public Vector2 GetBodyPosition()
    {
        // Uses the last sprite renderer in the array; an empty array throws.
        return BattleCharacter.BattleSpriteRendererController.BattleSpriteRenderers[BattleCharacter.BattleSpriteRendererController.BattleSpriteRenderers.Length - 1].transform.position;
    }
}

/// <summary>
/// Pairs a row index with a side index into MeleeAttackersPositionOffsets.
/// </summary>
public class Offset
{
    public int OffsetIndex;
    public int OffsetPositionsIndex;

    public Offset(int offsetIndex, int offsetPositionsIndex)
    {
        OffsetIndex = offsetIndex;
        OffsetPositionsIndex = offsetPositionsIndex;
    }
}
