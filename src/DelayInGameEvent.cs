/*
 * Triggers through the base class, then ends itself automatically after Delay seconds via a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayInGameEvent : InGameEvent
{
    public float Delay;

    public override void TriggerEvent()
    {
        base.TriggerEvent();

        StartCoroutine(DelayCoroutine());
    }

    private IEnumerator DelayCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        EndEvent();
    }

}
