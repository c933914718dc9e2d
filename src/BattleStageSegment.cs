/*
 * Drives a battle stage segment. Initialize makes the player system invulnerable, hides the
 * character panels and turns off the clickers. The entrance then walks each current player
 * character to its start position over two seconds. When the last character's move is issued, a
 * coroutine waits the same two seconds, then turns the panels, clickers and power gauge back on
 * and triggers the current in-game event. Ending the segment turns auto-play off and reports this
 * segment to the stage controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleStageSegment : StageSegment
{
    /// <summary>
    /// This one value sets both the move duration and the skill-enable delay, so skills unlock as
    /// the characters arrive.
    /// </summary>
    private const float battleSegmentEntranceDuration = 2f;

    private void EnableSkills()
    {
        BattleArchitect.PlayerCharactersController.CharacterPanelsSetActive(true);
        BattleArchitect.PlayerCharactersController.EnablePlayerCharacterClickers(true);
        BattleArchitect.DjSkillController.SetPowerGuageActive(true);

        InGameEvents[CurrentEventIndex].TriggerEvent();
    }

    public override void Initialize()
    {
        base.Initialize();
        BattleArchitect.PlayerCharactersController.SetPlayerSystemInvulnerable(true);
        BattleArchitect.PlayerCharactersController.EnablePlayerCharacterClickers(false);
        BattleArchitect.PlayerCharactersController.CharacterPanelsSetActive(false);
        BattleArchitect.BattleBackgroundController.MiddleParallax.Reset();
    }

    protected override void InitializeEntrance()
    {
        InitializeEntrance(BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters);
        ((BattleArchitect)Architect.Instance).AutoPlayController.Enable(true);
        ((BattleArchitect)Architect.Instance).PlayerCharactersController.EnablePlayerCharacterDefaultActions();
    }

    protected override void MoveCharacters(List<PlayerCharacter> currentPlayerCharacters, int i, int characterCount)
    {
        currentPlayerCharacters[i].DefaultAction.Movement.
            MoveToPositionCaller(PlayerStartPositions[i], battleSegmentEntranceDuration);

        if (i == characterCount - 1)
        {
            StartCoroutine(EnableSkillsDelayCoroutine());
        }
    }

    private IEnumerator EnableSkillsDelayCoroutine()
    {
        yield return new WaitForSeconds(battleSegmentEntranceDuration);
        EnableSkills();
    }

    public override void SetStageSegmentEnded()
    {
        ((BattleArchitect)Architect.Instance).AutoPlayController.Enable(false);
        BattleArchitect.StageController.SetBattleInGameEventEnded(this);
    }
}
