/*
 * Boss wave event. Triggering runs the base trigger and starts the stage timer. Ending runs the
 * base end, then increments the gauntlet wave count when the gauntlet is enabled.
 */
using UnityEngine;

public class BossInGameEvent : InGameEvent
{
    public Enemy Enemy;

    public override void TriggerEvent()
    {
        base.TriggerEvent();
        (global::Architect.Instance as BattleArchitect).StageController.StartTimer();
    }

    public override void EndEvent()
    {
        base.EndEvent();
        CheckIfGauntlet();
    }

    private void CheckIfGauntlet()
    {
        Gauntlet gauntlet = (global::Architect.Instance as BattleArchitect).Gauntlet;

        if (gauntlet.IsEnabled)
        {
            gauntlet.IncrementWaveCount();
        }
    }

}
