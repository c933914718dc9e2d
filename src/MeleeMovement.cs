/*
 * Moves a melee fighter beside its target each frame, keeping it on whichever side it is currently
 * standing.
 */
using System.Collections;
using UnityEngine;

public class MeleeMovement : Movement
{

    private Offset offset;

    protected override void LateUpdate()
    {
        base.LateUpdate();
    }

    protected override IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        // The offset is taken once and then only switched sides by CheckOffset.
        offset = target.GetAddedTargetPositionOffset(gameObject);

        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        // The loop ends when the target is destroyed; after that the mover asks for a new target.
        while (target != null)
        {
            if (target.IsTargetable)
            {
                CheckOffset(target);
                Vector2 targetPosition = target.GetOffSetPosition(offset);
                CheckRange(targetPosition, target.transform.position, target);
            }

            yield return delay;

        }
        DefaultAction.TargetSetterComponent.GetNewTarget();
    }

    private void CheckOffset(TargetGetter target)
    {
        // When mover x is 2, target x is 5 and index is 1, the mover is on the left, so the left
        // offset replaces it.
        if (gameObject.transform.position.x < target.transform.position.x && offset.OffsetPositionsIndex == 1)
        {
            offset = target.GetLeftOffset();
        }
        else if (gameObject.transform.position.x > target.transform.position.x && offset.OffsetPositionsIndex == 0)
        {
            offset = target.GetRightOffset();
        }
    }
}
