/*
 * Sets the global time scale; a value of 0 pauses scaled-time waits such as WaitForSeconds.
 */
using UnityEngine;

public class TimeScaleEvendEnding : EventAction
{
    public float TimeScale;

    public override void EventEndingAction()
    {
        Time.timeScale = this.TimeScale;
    }
}
