/*
 * Sends each listed Movement to its end position, first enabling the movement and then passing the
 * shared Active flag; D2S4EventEnding1 builds on this.
 */
using UnityEngine;

public class MoveToPositionEventEnding : EventAction
{
    public MovementEndPosition[] MovementEndPositions;
    public bool Active = true;

    public override void EventEndingAction()
    {
        for (int i = 0; i < MovementEndPositions.Length; i++)
        {
            MovementEndPosition movementEndPosition = MovementEndPositions[i];

            // Unassigned Movement entries are skipped.
            if (movementEndPosition.Movement == null)
            {
                continue;
            }
            movementEndPosition.Movement.EnableMovement();
            movementEndPosition.Movement.MoveToPositionCaller(movementEndPosition.EndPosition, this.Active);
        }
    }
}

[System.Serializable]
public class MovementEndPosition
{
    public Movement Movement;
    public Vector2 EndPosition;
}
