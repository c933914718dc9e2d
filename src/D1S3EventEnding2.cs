/*
 * Activates the referenced event ender GameObject when the ending runs.
 */
using UnityEngine;

public class D1S3EventEnding2 : EventAction
{
    public GameObject EventEnderLister;

    public override void EventEndingAction()
    {
        EventEnderLister.gameObject.SetActive(true);
    }
}
