/*
 * An event action carrying DefaultActionValue entries, with an empty ending action.
 */
using UnityEngine;

public class ChangeActionValueEventAction : EventAction 
{
    public DefaultActionValue[] DefaultActionValues;

    public override void EventEndingAction()
    {
    }
}
