/*
 * Calls CooldownCaller on every listed skill, in array order, when the ending runs.
 */
using UnityEngine;

public class CooldownEnablerEventAction : EventAction
{
    public Skill[] Skills;

    public override void EventEndingAction()
    {
        for (int i = 0; i < Skills.Length; i++)
        {
            Skills[i].CooldownCaller();
        }
    }
}
