using System.Collections;
using UnityEngine;

/// <summary>
/// Never moves. A target is only watched, to face it and to tell the default action whether it is
/// in range.
/// </summary>
public class StaticMovement : Movement
{
    protected override IEnumerator MoveToTargetCoroutine(TargetGetter target)
    {
        WaitForEndOfFrame delay = new WaitForEndOfFrame();
        while (target != null)
        {
            if (target.IsTargetable)
            {
                DefaultAction.WithinRange = InRange(target.transform.position);
                SetDirection(target.transform.position);
            }

            yield return delay;
        }
        DefaultAction.TargetSetterComponent.GetNewTarget();
    }

    /// <summary>
    /// Stays where it is even when the target is out of range.
    /// </summary>
    public override void MoveToTargetRangeCaller(TargetGetter target)
    {
    }
}
