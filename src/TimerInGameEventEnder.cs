/*
 * Ends the linked event Delay seconds after this component starts, counted in scaled time.
 */
using System.Collections;
using UnityEngine;

public class TimerInGameEventEnder : InGameEventEnder
{
    public float Delay;

    private void Start()
    {
        StartCoroutine(DelayedEnding());
    }

    private IEnumerator DelayedEnding()
    {
        yield return new WaitForSeconds(this.Delay);
        this.EndEvent();    
    }
}
