/*
 * Holds an event's start and end action lists. TriggerEvent runs the start actions, and EndEvent
 * marks the stage segment ended and then runs every ending action in array order.
 */
using UnityEngine;

public class InGameEvent : MonoBehaviour
{
    public Architect Architect;
    public StageSegment StageSegment;
    public EventAction[] EventStartActions;
    public EventAction[] EventEndings;
    public virtual void TriggerEvent()
    {
        this.StartEventAction();
    }

    protected void StartEventAction()
    {
        // A null start list means the event has no start actions; EndEvent, by contrast, requires
        // EventEndings to be set.
        if (this.EventStartActions == null)
        {
            return;
        }
        for (int i = 0; i < this.EventStartActions.Length; i++)
        {
            this.EventStartActions[i].EventEndingAction();
        }
    }

    public virtual void EndEvent()
    {
        this.StageSegment.SetEventEnded();
        for (int i = 0; i < this.EventEndings.Length; i++)
        {
            this.EventEndings[i].EventEndingAction();
        }
    }
}
