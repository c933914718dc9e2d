/*
 * Plays a dialogue sequence as an event. Triggering starts the dialogue with a callback that ends
 * the event once the dialogue completes, and makes the player system invulnerable meanwhile.
 * Ending lifts that invulnerability and re-enables auto play before the base end. Both battle
 * steps are skipped when the architect is not a BattleArchitect.
 */
using UnityEngine;

public class DialogueInGameEvent : InGameEvent
{
    public DialogueParagraph[] DialogueParagraphs;

    public override void TriggerEvent()
    {
        base.TriggerEvent();

        Architect.DialogueController.StartDialogue(DialogueParagraphs, () =>
        {
            EndEvent();
        });

        SetSystemInvulnerable(true);
    }

    public override void EndEvent()
    {
        SetSystemInvulnerable(false);

        BattleArchitect battleArchitect = global::Architect.Instance as BattleArchitect;

        if (battleArchitect != null)
        {
            battleArchitect.AutoPlayController.Enable(true);
        }
            
        base.EndEvent();
    }

    private void SetSystemInvulnerable (bool invulnerable)
    {
        if ((Architect as BattleArchitect) == null)
        {
            return;
        }

        (Architect as BattleArchitect).PlayerCharactersController.SetPlayerSystemInvulnerable(invulnerable);
    }
}
