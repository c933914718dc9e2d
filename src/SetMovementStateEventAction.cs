/*
 * Writes each entry's chosen MovementState directly into its Movement's current state, entry by
 * entry.
 */
using UnityEngine;

public class SetMovementStateEventAction : EventAction
{
    public MovementStateMovement[] MovementStateMovements;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.MovementStateMovements.Length; i++)
        {
            this.MovementStateMovements[i].Movement.CurrentMovementState = this.MovementStateMovements[i].MovementState;
        }
    }
}

/// <summary>
/// Inspector pair of a target Movement and the state to give it.
/// </summary>
[System.Serializable]
public class MovementStateMovement
{
    public Movement.MovementState MovementState;
    public Movement Movement;
}
