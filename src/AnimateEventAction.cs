/*
 * When the event ends, it fires each listed Animator trigger, then sets each listed Animator bool
 * parameter; the two serializable classes below hold the animator, parameter name and value for
 * each entry.
 */
using UnityEngine;

public class AnimateEventAction : EventAction
{

    public AnimatorStringTrigger[] AnimatorStringTriggers;
    public AnimatorBoolParameter[] AnimatorBoolParameters;

    public override void EventEndingAction()
    {

        for (int i = 0; i < AnimatorStringTriggers.Length; i++)
        {
            AnimatorStringTriggers[i].Animator.SetTrigger(AnimatorStringTriggers[i].Trigger);
        }


        for (int i = 0; i < AnimatorBoolParameters.Length; i++)
        {
            // Trigger is the bool value written to the BoolParamater parameter.
            AnimatorBoolParameters[i].Animator.SetBool(AnimatorBoolParameters[i].BoolParamater,AnimatorBoolParameters[i].Trigger);
        }
    }

}

[System.Serializable]
public class  AnimatorStringTrigger
{
    public Animator Animator;
    public string Trigger;
}

[System.Serializable]
public class AnimatorBoolParameter
{
    public Animator Animator;
    public string BoolParamater;
    public bool Trigger;
}
