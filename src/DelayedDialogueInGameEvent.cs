/*
 * Postpones the whole dialogue trigger by Delay seconds. The dialogue start and the base
 * InGameEvent trigger both wait until the coroutine calls base.TriggerEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedDialogueInGameEvent : DialogueInGameEvent
{
    public float Delay;

    public override void TriggerEvent()
    {
        StartCoroutine(DelayedEventEffectCoroutine());
    }

    private IEnumerator DelayedEventEffectCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        base.TriggerEvent();
    }
}
