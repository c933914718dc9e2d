/*
 * Base for event steps; InGameEvent calls EventEndingAction for both its start and end lists.
 */
using UnityEngine;

public abstract class EventAction : MonoBehaviour
{
    public abstract void EventEndingAction();
}
