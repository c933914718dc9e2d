/*
 * Forwards EndEvent to the linked InGameEvent; subclasses decide when to call it.
 */
using UnityEngine;

public class InGameEventEnder : MonoBehaviour
{
    public InGameEvent InGameEvent;

    public void EndEvent()
    {
        InGameEvent.EndEvent();
    }
}
