/*
 * Copies the OverrideTargetting flag into the vocalist default action, switching its targeting
 * override on or off.
 */
using UnityEngine;

public class OverrideVocalistDefaultActionTargettingEventAction : EventAction
{
    public VocalistDefaultAction VocalistDefaultAction;
    public bool OverrideTargetting;

    public override void EventEndingAction()
    {
        this.VocalistDefaultAction.OverrideTargetting = this.OverrideTargetting;
    }
}
