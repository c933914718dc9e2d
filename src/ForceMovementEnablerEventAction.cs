/*
 * Puts the Movement straight into the Idle state and clears its disabled flag.
 */
using UnityEngine;

public class ForceMovementEnablerEventAction : EventAction
{
    public Movement Movement;

    public override void EventEndingAction()
    {
        this.Movement.CurrentMovementState = Movement.MovementState.Idle;
        this.Movement.isDisabled = false;
    }
}
