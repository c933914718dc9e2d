/*
 * Runs one stage segment as a sequence of in-game events. Initialize starts the music if a clip is
 * set, runs each ending action, moves the player characters in and triggers the current event.
 * Each call to SetEventEnded stops the timer and pointer. It then triggers the next event, or
 * after the last one it reports to the stage controller that the segment has ended.
 * CurrentEventIndex is the shared cursor through InGameEvents.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSegment : MonoBehaviour
{
    public const float entranceDuration = 2f;
    public AudioClip BackgroundAudioClip;
    public BattleArchitect BattleArchitect;
    public InGameEvent[] InGameEvents;
    public Vector2[] PlayerStartPositions;
    public EventAction[] EventEndings;
    public Material BackgroundMaterial;
    public Material ExtensionMaterial;

    public int CurrentEventIndex;

    /// <summary>
    /// Each character is placed at this point before it moves to its start position.
    /// </summary>
    private readonly Vector2 playerTransitionStartPosition = new Vector2(-60, 0f);

    public virtual void Initialize()
    {
        InitializeBackgroundMusic();
        InitializeEventEndings(EventEndings);
        InitializeEntrance();
    }

    private void InitializeBackgroundMusic()
    {
        if (BackgroundAudioClip != null)
            BattleArchitect.BackgroundMusicController.ChangeBackgroundMusic(BackgroundAudioClip);
    }

    protected virtual void InitializeEntrance()
    {
        InitializeEntrance(BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters);
        // Fires the event at CurrentEventIndex right after the characters are sent to their start
        // positions.
        InGameEvents[CurrentEventIndex].TriggerEvent();
    }

    public virtual void SetEventEnded()
    {
        BattleArchitect.StageController.StopTimer();
        BattleArchitect.PointerController.Deactivate();
        EventEnding();
    }

    /// <summary>
    /// When it returns true, it also reports that the segment has ended. For example, with three
    /// events, indices 0 and 1 move on to the next event and index 2 ends the segment.
    /// </summary>
    protected virtual bool IsSegmentComplete()
    {
        if (CurrentEventIndex == InGameEvents.Length - 1)
        {
            SetStageSegmentEnded();
            return true;
        }
        return false;
    }

    public virtual void SetStageSegmentEnded()
    {
        BattleArchitect.StageController.SetStageSegmentEnded();
    }

    protected void EventEnding()
    {
        if (!IsSegmentComplete())
        {
            CurrentEventIndex++;
            InGameEvents[CurrentEventIndex].TriggerEvent();
        }
    }

    protected void InitializeEntrance(List<PlayerCharacter> currentPlayerCharacters)
    {
        // PlayerStartPositions needs one entry for each current character, matched by index.
        for (var i = 0; i < currentPlayerCharacters.Count; i++)
        {
            currentPlayerCharacters[i].transform.position = playerTransitionStartPosition;
            MoveCharacters(currentPlayerCharacters, i, currentPlayerCharacters.Count);
            currentPlayerCharacters[i].PlayerLane.CurrentLaneIndex = 1;
        }
        BattleArchitect.CameraController.ReturnCameraToDefaultPositionCaller(0f);
    }

    protected virtual void MoveCharacters(List<PlayerCharacter> currentPlayerCharacters, int i, int characterCount)
    {
        currentPlayerCharacters[i].DefaultAction.Movement.MoveToPositionCaller(PlayerStartPositions[i], entranceDuration);
    }

    private void InitializeEventEndings(EventAction[] eventEndings)
    {
        for (var i = 0; i < eventEndings.Length; i++)
        {
            eventEndings[i].EventEndingAction();
        }
    }
}
