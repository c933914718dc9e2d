/*
 * Shifts each listed object left by a fixed x offset, keeping its y and z.
 */
using UnityEngine;

public class GameObjectToCenterEventEnding : EventAction
{
    public GameObject[] GameObjectsToCenter;
    public override void EventEndingAction()
    {
        for (int i = 0; i < GameObjectsToCenter.Length; i++)
        {
            Vector3 gameObjectPosition = GameObjectsToCenter[i].transform.position;

            // The shift is relative, so running this twice moves the objects twice as far.
            GameObjectsToCenter[i].transform.position = new Vector3(gameObjectPosition.x - 110.095f, gameObjectPosition.y, gameObjectPosition.z);
        }
    }
}
