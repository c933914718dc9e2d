/*
 * When the event ends, initializes each listed skill in array order.
 */
using UnityEngine;
using UnityEngine.Events;

public class SkillInitializerInGameEvent : EventAction
{
    public Skill[] SkillsToInitialize;

    public override void EventEndingAction()
    {
        for (int i = 0; i < SkillsToInitialize.Length; i++)
        {
            SkillsToInitialize[i].Initialize();
        }
    }
}
