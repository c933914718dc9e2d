/*
 * Snaps each Copier to the world position of its paired ToCopy object, entry by entry in array
 * order.
 */
using UnityEngine;

public class CopyPositionEventAction : EventAction
{
    public CopyPostion[] CopyPostions;

    public override void EventEndingAction()
    {
        for (int i = 0; i < CopyPostions.Length; i++)
        {
            // Later entries read positions that earlier entries may already have moved.
            this.CopyPostions[i].Copier.transform.position = this.CopyPostions[i].ToCopy.transform.position;
        }
    }
}

[System.Serializable]
public class CopyPostion
{
    public GameObject ToCopy;
    public GameObject Copier;
}
