using UnityEngine;

/// <summary>
/// Melee band member: a range approach heads for the nearer side of the target, level with it,
/// rather than straight at it.
/// </summary>
public class PlayerMeleeMovement : Movement
{
    /// <summary>
    /// The distance of TargetGetter's melee slots beside the target.
    /// </summary>
    private const float sideOffsetX = 7f;

    protected override Vector2 GetApproachPosition(TargetGetter target)
    {
        Vector2 targetPosition = target.transform.position;
        float offsetX = transform.position.x < targetPosition.x ? -sideOffsetX : sideOffsetX;
        return new Vector2(targetPosition.x + offsetX, targetPosition.y);
    }
}
