/*
 * Sets every listed object's local scale to Scale; the Vector2 becomes a Vector3 with z set to 0.
 */
using UnityEngine;

public class ScalerEventAction : EventAction
{
    public Vector2 Scale;
    public GameObject[] GameObjectsToScale;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.GameObjectsToScale.Length; i++)
        {
            this.GameObjectsToScale[i].transform.localScale = this.Scale;
        }
    }
}
