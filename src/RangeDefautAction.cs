/*
 * Base for ranged actions. With no target it ends without acting. Out of range it starts moving
 * toward the target and ends. Only when in range does the base attack run.
 */
using UnityEngine;

public class RangeDefautAction : DefaultAction {

    public override void PerformAction ()
    {
        if (TargetSetterComponent.GetCurrentTarget() == null)
        {
            SetPerformingAction(false);
            return;
        }

        WithinRange = Movement.InRange(TargetSetterComponent.GetCurrentTarget().transform.position);

        if (WithinRange == false)
        {
            Movement.MoveToTargetRangeCaller(TargetSetterComponent.GetCurrentTarget());
            SetPerformingAction(false);
            return;
        }

        base.PerformAction();
    }

    public override bool CanPerform()
    {
        return base.CanPerform();
    }

}
