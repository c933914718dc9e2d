/*
 * For each pair, initializes the TargetSetter with its paired TargetGetter as the target.
 */
using UnityEngine;

public class TargetSetterEventEnding : EventAction
{
    public TargetSetterTarget[] TargetSetterTargets;

    public override void EventEndingAction()
    {
        for (int i = 0; i < TargetSetterTargets.Length; i++)
        {
            TargetSetterTarget targetSetterTarget = TargetSetterTargets[i];

            targetSetterTarget.TargetSetter.InitializeHasTarget(targetSetterTarget.Target);
        }
    }
}

/// <summary>
/// Inspector pair that links a target setter to the getter it is given.
/// </summary>
[System.Serializable]
public class TargetSetterTarget
{
    public TargetSetter TargetSetter;
    public TargetGetter Target;
}
