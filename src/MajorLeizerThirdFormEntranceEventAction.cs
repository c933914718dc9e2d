/*
 * Teleports through the referenced TeleportSkill to the inspector-set position when the ending
 * runs.
 */
using UnityEngine;

public class MajorLeizerThirdFormEntranceEventAction : EventAction
{
    public Vector2 position;
    public TeleportSkill TeleportSkill;

    public override void EventEndingAction()
    {
        TeleportSkill.TeleportToPosition(position);
    }
}
