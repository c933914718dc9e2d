using System.Collections;
using UnityEngine;

/// <summary>
/// Ranged mover: a target counts as in range within Range while the mover stands on screen, so it
/// stops that far from it, where the band can reach it.
/// </summary>
public class RangeMovement : Movement
{
    public float Range;
    public bool GotToFirstPosition;
    public bool RandomPosition;

    public override bool InRange(Vector2 targetPosition)
    {
        return Vector2.Distance(transform.position, targetPosition) <= Range
            && ScreenConstants.WithinScreen(transform.position);
    }

    /// <summary>
    /// Once it has reached its first position, a mover set to RandomPosition takes a new random
    /// spot instead of walking at the target.
    /// </summary>
    public override void MoveToTargetRangeCaller(TargetGetter target)
    {
        if (GotToFirstPosition && RandomPosition)
        {
            GoToRandomFullScreenPosition();
            return;
        }

        base.MoveToTargetRangeCaller(target);
    }

    public void GoToRandomFullScreenPosition()
    {
        StartMovementCoroutine(GoToRandomFullScreenPositionCoroutine());
    }

    /// <summary>
    /// After the random spot it follows its current target again, or asks for a new one.
    /// </summary>
    private IEnumerator GoToRandomFullScreenPositionCoroutine()
    {
        yield return MoveToPositionCoroutine(GetRandomPosition(true), true);

        MoveToTargetCaller(DefaultAction.TargetSetterComponent.GetCurrentTarget());
    }

    protected override void OnReachedPosition()
    {
        GotToFirstPosition = true;
    }
}
