/*
 * After Delay seconds, calls SetDie on every HitPoint found under Group.
 */
using System.Collections;
using UnityEngine;

public class SetDieEventAction : EventAction
{
    public GameObject Group;
    public float Delay;

    public override void EventEndingAction()
    {
        StartCoroutine(SetDieCoroutine());
    }

    private IEnumerator SetDieCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        // Passing true includes inactive children, and a HitPoint on Group itself is found too.
        var hitPoints = Group.GetComponentsInChildren<HitPoint>(true);

        for (int i = 0; i < hitPoints.Length; i++)
        {
            if (hitPoints[i] != null)
            {
                hitPoints[i].SetDie();
            }
        }
    }
}
