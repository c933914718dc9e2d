/*
 * Runs the base dialogue event, then stops the stage timer. The Architect must be a
 * BattleArchitect for that second step.
 */
using UnityEngine;

public class BattleDialogueInGameEvent : DialogueInGameEvent
{
    public override void TriggerEvent()
    {
        base.TriggerEvent();
        (Architect as BattleArchitect).StageController.StopTimer();
    }
}
