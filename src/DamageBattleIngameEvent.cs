/*
 * Battle event variant that starts the stage timer and spawning but never calls the base
 * InGameEvent trigger. A second coroutine starts the event action one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageBattleIngameEvent : BattleInGameEvent
{
    protected override IEnumerator TriggerEventCoroutine()
    {
        yield return new WaitForSeconds(eventDelay);

        (Architect as BattleArchitect).StageController.StartTimer();
        SpawnController.Initialize();

        StartCoroutine(DelayedEventStart());
    }

    private IEnumerator DelayedEventStart ()
    {
        yield return new WaitForSeconds(1f);
        StartEventAction();
    }
}
