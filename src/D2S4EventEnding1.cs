/*
 * Runs the inherited move-to-position ending, then deactivates every listed groupie after Duration
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class D2S4EventEnding1 : MoveToPositionEventEnding
{
    public GameObject[] Groupies;
    public float Duration;

    public override void EventEndingAction()
    {
        base.EventEndingAction();
        StartCoroutine(DelayedDeactivation());
    }

    private IEnumerator DelayedDeactivation()
    {
        // WaitForSeconds counts scaled time, so a zero time scale holds the deactivation back.
        yield return new WaitForSeconds(this.Duration);

        for (int i = 0; i < this.Groupies.Length; i++)
        {
            Groupies[i].SetActive(false);
        }
    }
}
