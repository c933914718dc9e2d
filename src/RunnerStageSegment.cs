/*
 * Sets up a runner segment. After base initialization it hides each current player's halo and
 * target indicators, turns off their clickers and destroys every object tagged Bullet. The
 * entrance moves each character to a fixed position, with x between -30 and -20, over 2 seconds.
 * Ending the segment turns the clickers back on after the base handling.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunnerStageSegment : StageSegment
{
    /// <summary>
    /// Indexed by character position, so the entrance supports at most four characters; a fifth
    /// index would be out of range.
    /// </summary>
    private readonly Vector2[] runnerSegmentEntrancePositions = new Vector2[]
    {
        new Vector2(-25f, -2f),
        new Vector2(-25f, -5f),
        new Vector2(-30f, -3.5f),
        new Vector2(-20f, -3.5f),
    };

    public override void Initialize()
    {
        base.Initialize();
        DisablePointers();
        DisableClicker();
        DestroyBullets();
    }

    private void DisablePointers()
    {
        for (int i = 0; i < BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharacter player = BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters[i];
            player.Indicator.SetHaloIndicatorActive(false);
            player.Indicator.SetTargetIndicatorActive(false);
        }
    }

    private void DestroyBullets()
    {
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        for (int i = 0; i < bullets.Length; i++)
        {
            Destroy(bullets[i]);
        }
    }

    private void DisableClicker()
    {
        for (int i = 0; i < BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharacter player = BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters[i];

            player.Clicker.enabled = false;
        }
    }

    public override void SetStageSegmentEnded()
    {
        base.SetStageSegmentEnded();

        for (int i = 0; i < BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharacter player = BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters[i];

            player.Clicker.enabled = true;
        }
    }

    protected override void MoveCharacters(List<PlayerCharacter> currentPlayerCharacters, int i, int characterCount)
    {
        // Unlike the battle segment, no skills are enabled when the last character moves.
        currentPlayerCharacters[i].DefaultAction.Movement.MoveToPositionCaller(runnerSegmentEntrancePositions[i], 2f);
    }
}
