/*
 * For each entry, sets the object's active state and then moves it to a fixed world position.
 */
using UnityEngine;

public class GameObjectPositionEventEnding : EventAction
{
    public GameObjectPosition[] GameObjectPositions;

    public override void EventEndingAction()
    {
        for (int i = 0; i < GameObjectPositions.Length; i++)
        {
            GameObjectPosition gameObjectPosition = GameObjectPositions[i];

            // An entry with Active false is hidden but still moved.
            gameObjectPosition.GameObjectToPosition.SetActive(gameObjectPosition.Active);
            // Assigning a Vector2 to position sets z to 0.
            gameObjectPosition.GameObjectToPosition.transform.position = gameObjectPosition.Position;
        }
    }
}

[System.Serializable]
public class GameObjectPosition
{
    public GameObject GameObjectToPosition;
    public Vector2 Position;
    public bool Active;
}
