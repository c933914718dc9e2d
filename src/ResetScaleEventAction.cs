/*
 * Sets each listed object's local scale to Vector2.one, which gives the z axis a scale of 0.
 */
using UnityEngine;

public class ResetScaleEventAction : EventAction
{
    public GameObject[] GameObjects;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.GameObjects.Length; i++)
        {
            this.GameObjects[i].transform.localScale = Vector2.one;
        }
    }
}
