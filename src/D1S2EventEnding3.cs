/*
 * Calls SetMoving on the bassist's Movement component when the ending runs.
 */
using UnityEngine;

public class D1S2EventEnding3 : EventAction
{
    public Movement BassistMovementComponent;

    public override void EventEndingAction()
    {
        this.BassistMovementComponent.SetMoving();
    }
}
