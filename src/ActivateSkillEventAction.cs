/*
 * Activates the assigned Skill after Delay seconds once the event's ending action fires. A
 * coroutine does the waiting, so the call returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateSkillEventAction : EventAction 
{
    public Skill Skill;

    public float Delay;

    public override void EventEndingAction()
    {
        StartCoroutine(ActivateSkillCoroutine());  
    }

    private IEnumerator ActivateSkillCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        Skill.Activate();
    }
}
