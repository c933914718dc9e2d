/*
 * Tutorial step that starts the stage timer and either shows a pointer moving between two
 * positions or hides it. It ends once AddEventEnderCount has been called MaxEventEnderCount times.
 */
using UnityEngine;

public class TutorialInGameEvent : InGameEvent
{
    public Vector2 PointerStartPosition;
    public Vector2 PointerEndPosition;
    public bool HasPointer;
    public bool HasObjectiveText;
    public int MaxEventEnderCount;

    public bool IsEnemy=true;

    private int currentEventEnderCount;

    public override void TriggerEvent()
    {
        base.TriggerEvent();

        ((BattleArchitect)Architect).StageController.StartTimer();

        InitializePointer();
    }
    private void InitializePointer()
    {
        if (HasPointer)
        {
            Architect.TutorialController.TutorialPointer.Initialize(PointerStartPosition, PointerEndPosition);
            
        }
        else
        {
            Architect.TutorialController.TutorialPointer.Deactivate();
        }
    }
    public override void EndEvent()
    {
        // The pointer is hidden after the base ending, whatever HasPointer was.
        base.EndEvent();
        Architect.TutorialController.TutorialPointer.Deactivate();
    }
    public void AddEventEnderCount()
    {
        currentEventEnderCount++;
        // Equality check: with a max of 3, the third call ends the event; a max of 0 never ends it
        // this way.
        if (MaxEventEnderCount == currentEventEnderCount)
        {
            EndEvent();
        }
    }
}
